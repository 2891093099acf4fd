// Stand-in for UnityEngine.Object: base of engine objects; a destroyed object equals null; Destroy, Instantiate, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed, dying;
		string objName = "";

		public virtual string name { get => objName; set => objName = value; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (Dead(a) && Dead(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object other) => other == null ? destroyed : ReferenceEquals(this, other);
		public override int GetHashCode() => id;

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!Dead(obj)) Player.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!Dead(obj)) Player.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			if (go.transform.parent == null) go.dontDestroy = true;
			else Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		/// <summary>
		/// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() gives an empty
		/// array here, while Unity returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().Where(c => !c.destroyed).ToArray();

		public static Object Instantiate(Object original) => Clone(original, null, false, false, default, default);
		public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, true, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static Object Clone(Object original, Transform parent, bool worldStays, bool hasPos, Vector3 pos, Quaternion rot)
		{
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// An object that is neither a GameObject nor a component is copied member by
				// member, so its lists and other reference fields stay shared with the original,
				// whereas Unity's Instantiate copies it through serialization and the clone gets
				// its own values.
				var o = (Object)memberwiseClone.Invoke(original, null);
				o.id = ++nextId;
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			var saved = Player.batch;
			Player.batch = new List<Component>();
			GameObject copy;
			try
			{
				copy = CopyTree(src, map);
				foreach (var pair in map)
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map, 0);
			}
			finally { var b = Player.batch; Player.batch = saved; saved = b; }
			copy.name = src.name + "(Clone)";
			Transform t = copy.transform, st = src.transform;
			if (hasPos) { t.position = pos; t.rotation = rot; }
			else if (parent == null || worldStays) { t.position = st.position; t.rotation = st.rotation; }
			if (parent != null) t.SetParent(parent, hasPos || worldStays);
			foreach (var c in saved) Player.Wake(c);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { placeholder = src.placeholder };
			go.activeSelfFlag = src.activeSelfFlag;
			Transform s = src.transform, d = go.transform;
			d.lp = s.lp; d.lr = s.lr; d.ls = s.ls;
			map[src] = go; map[s] = d;
			foreach (var c in src.comps.ToArray())
				if (!(c is Transform) && !c.destroyed)
				{
					var n = Player.Add(go, c.GetType(), false);
					if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
					map[c] = n;
				}
			foreach (var child in s.children.ToArray())
			{
				if (child.gameObject.destroyed) continue;
				var cc = CopyTree(child.gameObject, map);
				cc.transform.SetParent(d, false);
			}
			return go;
		}

		// Serialized fields as Unity's serializer sees them: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var r)) return r;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, true))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static bool Serializable(Type t, bool allowContainer)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowContainer && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
			if (IsList(t)) return allowContainer && Serializable(t.GetGenericArguments()[0], false);
			if (t.IsInterface || t.IsAbstract || t.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return t.IsSerializable || (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"));
		}
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static bool IsPlainClass(Type t) => t.IsClass && t != typeof(string) && !t.IsArray && !IsList(t) && !typeof(Object).IsAssignableFrom(t);

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in SerializedFields(type)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
					return na;
				case IList l when IsList(v.GetType()):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) nl.Add(CopyValue(e, map, depth));
					return nl;
			}
			var t = v.GetType();
			if (!IsPlainClass(t) || depth > 7 || t.Assembly == typeof(Object).Assembly) return v;
			var copy = memberwiseClone.Invoke(v, null);
			CopyFields(v, copy, t, map, depth + 1);
			return copy;
		}

		// Placeholder rule 3: what Unity's loader gives a component from a scene or prefab, before its Awake.
		static readonly HashSet<Type> filling = new HashSet<Type>();
		internal static void Fill(Component c)
		{
			var type = c.GetType();
			if (filling.Count > 8 || !filling.Add(type)) return;
			try
			{
				foreach (var f in SerializedFields(type))
				{
					var v = f.GetValue(c);
					// From here on, a field the data leaves null or empty is filled with made
					// objects (rows, prefab copies, blank children or new components), where
					// Unity's loader leaves an unassigned object reference null and an empty list
					// empty.
					if ((v == null || v is IList e && e.Count == 0) && Rows(c, f) is IList rows) { f.SetValue(c, rows); continue; }
					if (v != null) { FillInner(v, 0); continue; }
					var ft = f.FieldType;
					if (ft == typeof(GameObject)) f.SetValue(c, Resources.FieldPrefab(type.Name + "." + f.Name) ?? Blank(c, f.Name, Player.IsMark(f)));
					else if (ft == typeof(Transform))
					{
						var fp = Resources.FieldPrefab(type.Name + "." + f.Name); // a part the scene lays out under it (the hero book's position tabs)
						var ch = fp ? Instantiate(fp, c.transform) : Child(c, f.Name).gameObject;
						ch.name = f.Name;
						f.SetValue(c, ch.transform);
					}
					else if (ft == typeof(Transform[]) || ft.Name == "UISprite[]" || ft.Name == "UILabel[]") f.SetValue(c, Slots(c, f.Name, ft.GetElementType()));
					else if (ft == typeof(GameObject[]) && Resources.FieldPrefab(type.Name + "." + f.Name) is GameObject items)
						f.SetValue(c, items.transform.children.Select(x => x.gameObject).ToArray()); // the scene's array: the prefab's children, in order
					else if (Creatable(ft))
					{
						var fp = Resources.FieldPrefab(type.Name + "." + f.Name); // a component the scene set up, with its inspector values
						var ch = fp ? Instantiate(fp, c.transform) : Child(c, f.Name).gameObject;
						ch.name = f.Name;
						f.SetValue(c, ch.Get(ft) ?? Player.Add(ch, ft, true));
					}
					else if (ft.IsAbstract && typeof(Component).IsAssignableFrom(ft) && Resources.FieldPrefab(type.Name + "." + f.Name) is GameObject pf)
						f.SetValue(c, pf.GetComponent(ft)); // a prefab of a concrete class under the field's base class (a skill's bullet)
					else f.SetValue(c, NewValue(ft, 0));
				}
			}
			finally { filling.Remove(type); }
		}

		// An array or list of the game's own components, on a prefab file's object: the ones the file puts below it, in order (a window's rows or tabs);
		// on a scene object: the ones below its Fields/<Class>.<field>.prefab, instantiated under it (a list's rows that the scene holds).
		static IList Rows(Component c, FieldInfo f)
		{
			var ft = f.FieldType;
			var et = ft.IsArray ? ft.GetElementType() : IsList(ft) ? ft.GetGenericArguments()[0] : null;
			var r = c.transform;
			while (r.parentT != null) r = r.parentT;
			if (et == null || !Creatable(et) || et.Assembly == typeof(Object).Assembly) return null;
			var from = c.transform;
			if (!r.go.asset)
			{
				var fp = Resources.FieldPrefab(c.GetType().Name + "." + f.Name);
				if (fp == null) return null;
				from = Instantiate(fp, c.transform).transform;
				from.name = f.Name;
			}
			var found = Below(from).Where(et.IsInstanceOfType).ToArray();
			if (found.Length == 0) return null;
			var rows = ft.IsArray ? Array.CreateInstance(et, found.Length) : (IList)Activator.CreateInstance(ft);
			for (int i = 0; i < found.Length; i++) if (ft.IsArray) rows[i] = found[i]; else rows.Add(found[i]);
			return rows;
		}
		static IEnumerable<Component> Below(Transform t) => t.children.SelectMany(ch => ch.go.comps.Concat(Below(ch)));

		// An array of Transforms, sprites or labels that the scene lays out as slots (a field's lines, a row's hero faces, a number's digits): five blanks, "field/0".."field/4".
		static Array Slots(Component c, string name, Type et)
		{
			var holder = Child(c, name);
			var at = Resources.FieldPrefab(c.GetType().Name + "." + name); // where the scene puts them (HeroPlayManager's lines)
			if (at != null) holder.localPosition = at.transform.localPosition;
			var a = Array.CreateInstance(et, 5);
			for (int i = 0; i < 5; i++)
			{
				var ch = Player.NewChild(holder, i.ToString());
				a.SetValue(et == typeof(Transform) ? ch : ch.gameObject.Get(et) ?? Player.Add(ch.gameObject, et, true), i);
			}
			return a;
		}

		static object NewValue(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (IsList(t)) return Activator.CreateInstance(t);
			if (depth < 8 && IsPlainClass(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				var o = Activator.CreateInstance(t, true);
				FillInner(o, depth);
				return o;
			}
			return null;
		}

		static void FillInner(object o, int depth)
		{
			var t = o.GetType();
			if (depth > 7 || !IsPlainClass(t) || t.Assembly == typeof(Object).Assembly) return;
			foreach (var f in SerializedFields(t))
			{
				var v = f.GetValue(o);
				if (v == null) { if (!typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(o, NewValue(f.FieldType, depth + 1)); }
				else FillInner(v, depth + 1);
			}
		}

		internal static bool Creatable(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
			&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);

		// A blank child for a GameObject field; a mark's (a notice dot, a new mark) starts hidden, as a prefab keeps it until the code shows it.
		static GameObject Blank(Component c, string name, bool mark)
		{
			int had = c.transform.children.Count;
			var go = Child(c, name).gameObject;
			if (mark && c.transform.children.Count > had) go.activeSelfFlag = false;
			return go;
		}

		static Transform Child(Component c, string name)
		{
			var tn = c.transform;
			foreach (var ch in tn.children) if (ch.gameObject.name == name) return ch;
			var r = tn;
			while (r.parentT != null) r = r.parentT;
			if (r.go.asset && Deep(tn, name) is Transform d) return d; // a prefab file's object named after the field inside a plain group (a label in its group)
			return Player.NewChild(tn, name);
		}

		static Transform Deep(Transform t, string name)
		{
			foreach (var ch in t.children) { if (ch.go.name == name) return ch; var d = ch.go.comps.Count == 1 ? Deep(ch, name) : null; if (d != null) return d; }
			return null;
		}
	}
}
