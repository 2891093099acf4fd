// Stand-in for UnityEngine.GameObject: a node of the hierarchy holding components and its active state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A GameObject holds its Transform at comps[0] and registers itself in Player.objects when
	/// built. A placeholder object can make a component it is missing, unlike Unity, where a
	/// missing component gives null.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelfFlag = true, placeholder, asset, dontDestroy;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			comps.Add(new Transform { go = this });
			Player.objects.Add(this);
		}

		public Transform transform => (Transform)comps[0];
		public GameObject gameObject => this;
		public int layer { get; set; }
		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				var t = transform;
				// A root object flagged as an asset counts as inactive, even when every object up
				// the chain is active.
				for (; ; t = t.parentT) { if (!t.go.activeSelfFlag) return false; if (t.parentT == null) return !t.go.asset; }
			}
		}
		public void SetActive(bool value)
		{
			if (activeSelfFlag == value || destroyed) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) Player.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) => Player.Add(this, componentType, false);

		internal Component Get(Type t)
		{
			foreach (var c in comps) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		// Placeholder rule 4: a placeholder object asked for a concrete component class it lacks gets a blank one.
		Component GetOrMake(Type t) => Get(t) ?? (placeholder && !destroyed && Creatable(t) ? Player.Add(this, t, true) : null);

		public Component GetComponent(Type type) => GetOrMake(type);
		public T GetComponent<T>() => (T)(object)GetOrMake(typeof(T));
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var found = Collect<T>(transform, includeInactive, true);
			if (found.Count > 0) return found[0];
			return (T)(object)(placeholder && !destroyed && Creatable(typeof(T)) ? Player.Add(Player.NewChild(transform, typeof(T).Name).gameObject, typeof(T), true) : null);
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(transform, includeInactive, false).ToArray();
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parentT) { var c = t.go.Get(typeof(T)); if (c != null) return (T)(object)c; }
			return default(T);
		}

		static List<T> Collect<T>(Transform t, bool includeInactive, bool first, List<T> into = null)
		{
			into = into ?? new List<T>();
			if (!includeInactive && !t.go.activeInHierarchy) return into;
			foreach (var c in t.go.comps) if (c is T x && !c.destroyed) { into.Add(x); if (first) return into; }
			foreach (var ch in t.children.ToArray()) { Collect(ch, includeInactive, first, into); if (first && into.Count > 0) break; }
			return into;
		}
	}
}
