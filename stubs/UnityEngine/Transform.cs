// Stand-in for UnityEngine.Transform: position, rotation and scale in the parent-child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp = Vector3.zero, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 position { get => parentT == null ? lp : parentT.TransformPoint(lp); set => lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		public Quaternion rotation { get => parentT == null ? lr : parentT.rotation * lr; set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		/// <summary>
		/// Multiplies the scales up the chain component by component and ignores rotation; Unity
		/// derives lossyScale from the world matrix, so a rotated parent with non-uniform scale
		/// gives other values there.
		/// </summary>
		public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				var o = InverseTransformPoint(Vector3.zero);
				Vector4 C(Vector3 e) { var c = InverseTransformPoint(e) - o; return new Vector4(c.x, c.y, c.z, 0); }
				return new Matrix4x4(C(Vector3.right), C(Vector3.up), C(Vector3.forward), new Vector4(o.x, o.y, o.z, 1));
			}
		}

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}
		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
		/// <summary>
		/// Does nothing on a root here; in Unity a root object moves to the top of its scene's root
		/// objects.
		/// </summary>
		public void SetAsFirstSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Insert(0, this); } }
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT) || (!ReferenceEquals(p, null) && p.IsChildOf(this))) return;
			Vector3 wp = position, sc = lossyScale; Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			var oldRoot = root.go;
			parentT?.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this); else go.dontDestroy = oldRoot.dontDestroy;
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				var ps = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
			}
			if (was != go.activeInHierarchy) Player.ActivationChanged(go, !was);
		}

		// Finds a child by name or path ("a/b"); placeholder rule 4 makes a missing one on a placeholder object.
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				Transform found = null;
				foreach (var ch in t.children) if (ch.go.name == part && !ch.go.destroyed) { found = ch; break; }
				if (found == null)
				{
					if (!t.go.placeholder || t.go.destroyed) return null;
					found = Player.NewChild(t, part);
				}
				t = found;
			}
			return t;
		}
	}

	public class UnityException : Exception { public UnityException(string message) : base(message) { } }
}
