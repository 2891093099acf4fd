// Stand-in for the Unity player: the frame loop and life cycle, scene building, the phone's clock, and the start's commands (wait, click, type, back, tap, pause, screen, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Component> batch;
		internal static string activeScene = "";
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
		static Dictionary<string, string[]> scenes = new Dictionary<string, string[]>();
		static Dictionary<string, Type> types;
		static bool quitDone;
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// ---- the API of the start and the tests ----
		public static void Load(Dictionary<string, string[]> sceneLists, string firstScene)
		{
			scenes = sceneLists ?? new Dictionary<string, string[]>();
			StartClock();
			if (scenes.ContainsKey(firstScene)) LoadNow(firstScene);
			else Debug.LogError("Scene '" + firstScene + "' is not in the scene lists");
		}

		/// <summary>
		/// A frame here sends Start, Update and LateUpdate and steps coroutines; unlike Unity it
		/// never calls FixedUpdate, OnGUI or any physics or rendering message.
		/// </summary>
		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			var list = behaviours.ToArray();
			foreach (var b in list) if (!b.started && Runs(b)) { b.started = true; Call(b, b.msgs.Start); }
			foreach (var b in list) if (b.update != null && b.started && Runs(b)) Invoke(b.update);
			RunCoroutines(false);
			foreach (var b in list) if (b.lateUpdate != null && b.started && Runs(b)) Invoke(b.lateUpdate);
			RunCoroutines(true);
			for (int i = 0; i < destroys.Count; i++)
				if (destroys[i].Value <= Time.t + 1e-6) { var o = destroys[i].Key; destroys.RemoveAt(i--); DestroyNow(o); }
			if (loads.Count > 0)
			{
				var l = loads[0];
				if (l.Value == null || (l.Value.progress >= 0.9f && l.Value.allowSceneActivation)) { loads.RemoveAt(0); LoadNow(l.Key); l.Value?.Finish(); }
				else l.Value.progress = 0.9f;
			}
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		public static void Wait(float seconds)
		{
			double acc = 0;
			while (acc < seconds - 1e-6 && !Application.quitRequested)
			{
				Frame();
				acc += Time.timeScale == 0 ? Time.unscaledDeltaTime : Time.deltaTime;
			}
		}

		public static bool Command(string line, TextWriter output)
		{
			if (quitDone) return false;
			line = (line ?? "").Trim();
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			switch (cmd)
			{
				case "": break;
				case "wait":
					if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var s)) Wait(s);
					else output.WriteLine("wait: not a number: " + rest);
					break;
				case "click": Click(rest, output); break;
				case "type": TypeText(rest, output); break;
				case "back": Input.backPending = true; Frame(); break;
				case "tap": Input.tapPending = true; Frame(); break;
				case "pause":
					if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var away)) Pause(away);
					else output.WriteLine("pause: not a number: " + rest);
					break;
				case "screen": output.Write(Screen()); break;
				case "quit": Quit(); return false;
				default: output.WriteLine("unknown command: " + cmd); break;
			}
			output.Flush();
			if (Application.quitRequested) { Quit(); return false; }
			return true;
		}

		public static string Screen()
		{
			var sb = new StringBuilder();
			foreach (var go in objects.ToArray())
			{
				if (!go.activeInHierarchy || !IsWindow(go)) continue;
				sb.Append('[').Append(go.name).Append("]\n");
				Labels(go.transform, go.transform, sb, new HashSet<GameObject>());
			}
			return sb.ToString();
		}

		public static void Run(Dictionary<string, string[]> sceneLists, string firstScene, TextReader input, TextWriter output)
		{
			Load(sceneLists, firstScene);
			string line;
			while (!Application.quitRequested && (line = input.ReadLine()) != null)
				if (!Command(line, output)) break;
			Quit();
			output.Flush();
		}

		public static void Reset()
		{
			batch = null;
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parentT == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroys.Clear(); loads.Clear(); Resources.cache.Clear();
			scenes = new Dictionary<string, string[]>();
			activeScene = "";
			quitDone = false;
			Application.quitRequested = false;
			Time.Reset();
			Input.Reset();
		}

		// ---- life cycle ----
		internal sealed class Messages { public MethodInfo Awake, OnEnable, OnDisable, Start, Update, LateUpdate, OnDestroy, OnApplicationQuit, OnApplicationPause; }
		static readonly Dictionary<Type, Messages> msgCache = new Dictionary<Type, Messages>();

		static MethodInfo Msg(Type type, string name, params Type[] args)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethod(name, Any | BindingFlags.DeclaredOnly, null, args, null);
				if (m != null) return m;
			}
			return null;
		}
		static Action Bind(MonoBehaviour b, MethodInfo m) =>
			m == null ? null : m.ReturnType == typeof(void) ? (Action)Delegate.CreateDelegate(typeof(Action), b, m) : () => m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

		internal static Component Add(GameObject go, Type t, bool fill)
		{
			if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Transform))
			{
				Debug.LogError("AddComponent: can't add a component of type " + t);
				return null;
			}
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = go;
			go.comps.Add(c);
			if (c is MonoBehaviour b)
			{
				if (!msgCache.TryGetValue(t, out var m))
					msgCache[t] = m = new Messages
					{
						Awake = Msg(t, "Awake"), OnEnable = Msg(t, "OnEnable"), OnDisable = Msg(t, "OnDisable"), Start = Msg(t, "Start"), Update = Msg(t, "Update"),
						LateUpdate = Msg(t, "LateUpdate"), OnDestroy = Msg(t, "OnDestroy"), OnApplicationQuit = Msg(t, "OnApplicationQuit"),
						OnApplicationPause = Msg(t, "OnApplicationPause", typeof(bool))
					};
				b.msgs = m;
				b.update = Bind(b, m.Update);
				b.lateUpdate = Bind(b, m.LateUpdate);
				behaviours.Add(b);
			}
			batch?.Add(c);
			if (fill) Object.Fill(c);
			if (batch == null) Wake(c);
			return c;
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour b) || b.destroyed || b.awoken || !b.go.activeInHierarchy) return;
			b.awoken = true;
			Call(b, b.msgs.Awake);
			Enable(b);
		}
		static void Enable(MonoBehaviour b)
		{
			if (b.destroyed || !b.enabledFlag || b.enabledState || !b.go.activeInHierarchy) return;
			b.enabledState = true;
			Call(b, b.msgs.OnEnable);
		}
		static void Disable(MonoBehaviour b)
		{
			if (!b.enabledState) return;
			b.enabledState = false;
			Call(b, b.msgs.OnDisable);
		}
		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabledFlag && b.awoken && b.go.activeInHierarchy;

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (!b.awoken || !b.go.activeInHierarchy) return;
			if (b.enabledFlag) Enable(b); else Disable(b);
		}

		internal static void ActivationChanged(GameObject root, bool now)
		{
			if (now && batch != null) return;
			var list = new List<GameObject>();
			Subtree(root.transform, list, true);
			foreach (var go in list)
				foreach (var c in go.comps.ToArray())
				{
					if (!(c is MonoBehaviour b) || b.destroyed) continue;
					if (now) { if (!b.awoken) Wake(b); else Enable(b); }
					else { Disable(b); StopCoroutines(b); }
				}
		}
		static void Subtree(Transform t, List<GameObject> into, bool activeOnly)
		{
			into.Add(t.go);
			foreach (var ch in t.children) if (!activeOnly || ch.go.activeSelfFlag) Subtree(ch, into, activeOnly);
		}

		static void Call(MonoBehaviour b, MethodInfo m, params object[] args)
		{
			if (m == null) return;
			try
			{
				var r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (r is IEnumerator e && m.Name == "Start") StartCoroutine(b, e, null);
			}
			catch (Exception ex) { Debug.LogException(ex); }
		}
		static void Invoke(Action a)
		{
			try { a(); } catch (Exception ex) { Debug.LogException(ex); }
		}

		// ---- destroying ----
		internal static void ScheduleDestroy(Object obj, float t) => destroys.Add(new KeyValuePair<Object, double>(obj, Time.t + t));

		internal static void DestroyNow(Object o)
		{
			if (Object.Dead(o) || o.dying) return;
			o.dying = true;
			if (o is GameObject go)
			{
				var list = new List<GameObject>();
				Subtree(go.transform, list, false);
				foreach (var g in list) { g.dying = true; foreach (var c in g.comps) c.dying = true; }
				var all = list.SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>().ToArray();
				foreach (var b in all) if (!b.destroyed) Disable(b);
				foreach (var b in all) if (!b.destroyed && b.awoken) Call(b, b.msgs.OnDestroy);
				foreach (var g in list) { foreach (var c in g.comps) Kill(c); g.destroyed = true; }
				go.transform.parentT?.children.Remove(go.transform);
			}
			else if (o is Component c)
			{
				if (c is Transform) { o.dying = false; Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				if (c is MonoBehaviour b) { Disable(b); if (b.awoken) Call(b, b.msgs.OnDestroy); }
				Kill(c);
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b) StopCoroutines(b);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string method)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (b.destroyed || !b.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = b, root = routine, method = method };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour b)
		{
			foreach (var co in coroutines) if (co.owner == b) co.done = true;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				var e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { co.done = true; Debug.LogException(ex); return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); if (co.stack.Count == 0) co.done = true; continue; }
				var y = e.Current;
				if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
				co.wait = y;
				co.readyFrame = y is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
				if (y is WaitForSeconds w) co.until = Time.t + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (Time.frameCount < co.readyFrame) return false;
			switch (co.wait)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds _: return !endOfFrame && Time.t + 1e-5 >= co.until;
				case Coroutine c: return !endOfFrame && c.done;
				case AsyncOperation a: return !endOfFrame && a.isDone;
				default: return !endOfFrame;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co, endOfFrame)) Step(co);
			}
		}

		// ---- scenes and placeholder objects ----
		internal static void RequestScene(string name, AsyncOperation op)
		{
			if (!scenes.ContainsKey(name)) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			else loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
		}

		// Destroys every object not kept with DontDestroyOnLoad, then builds the scene: one placeholder object a class, all made, then all awoken.
		static void LoadNow(string name)
		{
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.transform.parentT == null && !g.asset && !g.dontDestroy) DestroyNow(g);
			activeScene = name;
			batch = new List<Component>();
			foreach (var line in scenes[name])
			{
				// "Parent/Class": the class's object sits under a placeholder parent, as in the scene.
				// "Class.field=Value": a serialized field the scene sets (an enum by name, a plain value, or a list of objects listed before, by path, comma-separated).
				// "Class+Other": one object holding both (the field, if any, is the last one's).
				int eq = line.IndexOf('=');
				var entry = eq < 0 ? line : line.Substring(0, line.LastIndexOf('.', eq));
				int slash = entry.LastIndexOf('/');
				var classes = entry.Substring(slash + 1).Split('+');
				var ts = classes.Select(FindType).ToArray();
				if (ts.Contains(null)) continue;
				var t = ts[ts.Length - 1];
				if (!ts.All(Object.Creatable)) { Debug.LogWarning("Scene " + name + ": " + entry + " is not a component class; skipped"); continue; }
				var go = NewObject(classes[0], false);
				if (slash > 0) go.transform.SetParent(SceneParent(entry.Substring(0, slash)), false);
				Component c = null;
				foreach (var ct in ts) c = Add(go, ct, true);
				if (eq < 0) continue;
				var f = t.GetField(line.Substring(entry.Length + 1, eq - entry.Length - 1));
				var v = line.Substring(eq + 1);
				f.SetValue(c, f.FieldType == typeof(List<GameObject>) ? v.Split(',').Select(p => SceneParent(p).gameObject).ToList()
					: f.FieldType.IsEnum ? Enum.Parse(f.FieldType, v) : System.Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture));
			}
			var made = batch;
			batch = null;
			foreach (var c in made) Wake(c);
		}

		// A parent path whose first part names an object already made in this scene is a path inside that object
		// (as a window's grid holds its slots); any other is a new placeholder parent.
		static Transform SceneParent(string path)
		{
			int s = path.IndexOf('/');
			var root = batch.Select(c => c.gameObject).FirstOrDefault(g => g.name == (s < 0 ? path : path.Substring(0, s)) && g.transform.parentT == null);
			if (root == null) return NewObject(path, false).transform;
			return s < 0 ? root.transform : root.transform.Find(path.Substring(s + 1));
		}
		internal static GameObject NewObject(string name, bool asset) => new GameObject(name) { placeholder = true, asset = asset };
		internal static Transform NewChild(Transform parent, string name)
		{
			var go = new GameObject(name) { placeholder = true };
			go.transform.SetParent(parent, false);
			return go.transform;
		}

		// Component classes by simple name, from the game and the stand-ins (the game's first).
		internal static Type FindType(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				try { Assembly.Load("Game"); } catch (Exception) { }
				var stubs = typeof(Player).Assembly;
				var asms = AppDomain.CurrentDomain.GetAssemblies().Where(a => a != stubs && a.GetReferencedAssemblies().Any(n => n.Name == stubs.GetName().Name)).Concat(new[] { stubs });
				foreach (var a in asms)
				{
					Type[] ts;
					try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
					foreach (var t in ts) if (typeof(Component).IsAssignableFrom(t) && !types.ContainsKey(t.Name)) types[t.Name] = t;
				}
			}
			if (types.TryGetValue(name, out var r)) return r;
			Debug.LogWarning("Unknown class " + name + ": skipped");
			return null;
		}

		static void Quit()
		{
			if (quitDone) return;
			quitDone = true;
			// Only OnApplicationQuit is sent; Unity also then disables and destroys every object,
			// calling their OnDisable and OnDestroy, which this does not.
			foreach (var b in behaviours.ToArray()) if (!b.destroyed && b.awoken) Call(b, b.msgs.OnApplicationQuit);
			SaveClock();
		}

		// The phone goes to the background: OnApplicationPause(true), S seconds of real time with no frame, OnApplicationPause(false).
		static void Pause(float seconds)
		{
			// Unity also sends OnApplicationFocus when the app loses and regains focus; here only
			// OnApplicationPause is called.
			foreach (var b in behaviours.ToArray()) if (!b.destroyed && b.awoken) Call(b, b.msgs.OnApplicationPause, true);
			Time.away += seconds;
			SaveClock();
			foreach (var b in behaviours.ToArray()) if (!b.destroyed && b.awoken) Call(b, b.msgs.OnApplicationPause, false);
		}

		// ---- the phone's clock ----
		// The frames run faster than the wall clock (`wait 600` is ten minutes of game), so the game's time, taken from the
		// server at login and run on with the frames, gets ahead of it. The phone keeps that lead across starts in a file under
		// persistentDataPath, written when the game quits or goes to the background (`pause` adds its seconds), and its
		// requests carry the wall clock plus the lead as their Date, which the server's time follows: so the time between two
		// starts is what the game sees.
		static double leadAtStart, rtAtStart;
		static DateTime wallAtStart = DateTime.Now;
		static string ClockFile => Path.Combine(Application.persistentDataPath, "clock.txt");
		internal static DateTime Now => DateTime.Now.AddSeconds(leadAtStart + Time.away);
		static void StartClock()
		{
			leadAtStart = 0;
			if (File.Exists(ClockFile)) double.TryParse(File.ReadAllText(ClockFile), NumberStyles.Float, CultureInfo.InvariantCulture, out leadAtStart);
			rtAtStart = Time.ut + Time.away;
			wallAtStart = DateTime.Now;
		}
		static void SaveClock()
		{
			double lead = leadAtStart + (Time.ut + Time.away - rtAtStart) - (DateTime.Now - wallAtStart).TotalSeconds;
			File.WriteAllText(ClockFile, lead.ToString("R", CultureInfo.InvariantCulture));
		}

		// ---- commands ----
		// The active instance of the class: the one its static `ins` holds when that one is active, else the newest.
		// One of several alike objects, as a tap picks it: "Name/Type", one whose own object or an ancestor bears that name
		// ("A/B/Type": those names in that order down its line); "Type#N", the Nth of them in the hierarchy's order.
		static MonoBehaviour Active(string typeName)
		{
			var names = typeName.Split('/');
			typeName = names[names.Length - 1];
			int place = 0, hash = typeName.IndexOf('#');
			if (hash > 0 && !int.TryParse(typeName.Substring(hash + 1), out place)) return null;
			if (hash > 0) typeName = typeName.Substring(0, hash);
			var found = behaviours.Where(b => !b.destroyed && b.go.activeInHierarchy && Named(b.GetType(), typeName) && Under(b.transform, names))
				.OrderByDescending(b => b.id).ToList();
			if (hash > 0) return found.OrderBy(b => b, Comparer<MonoBehaviour>.Create(ByPlace)).ElementAtOrDefault(place - 1);
			foreach (var b in found)
				foreach (var n in new[] { "ins", "Ins", "<ins>k__BackingField", "<Ins>k__BackingField" })
				{
					var f = b.GetType().GetField(n, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
					if (f != null && f.GetValue(null) is MonoBehaviour i && found.Contains(i)) return i;
				}
			return found.FirstOrDefault();
		}
		static bool Named(Type t, string n) { for (; t != null; t = t.BaseType) if (t.Name == n) return true; return false; }
		static bool Under(Transform t, string[] names)
		{
			int i = names.Length - 2;
			for (; t != null && i >= 0; t = t.parentT) if (t.go.name == names[i]) i--;
			return i < 0;
		}
		static int ByPlace(MonoBehaviour a, MonoBehaviour b)
		{
			List<int> x = Place(a.transform), y = Place(b.transform);
			for (int i = 0; i < x.Count && i < y.Count; i++) if (x[i] != y[i]) return x[i].CompareTo(y[i]);
			return x.Count.CompareTo(y.Count);
		}
		static List<int> Place(Transform t)
		{
			var key = new List<int>();
			for (; t.parentT != null; t = t.parentT) key.Insert(0, t.parentT.children.IndexOf(t));
			key.Insert(0, objects.IndexOf(t.go));
			return key;
		}

		// An argument of a component type: that component on the instance's child of that name (the control the prefab hands to
		// the handler); on a placeholder, rule 4 makes a missing one.
		static Component Holding(MonoBehaviour inst, string name, Type t)
		{
			var ch = Descendant(inst.transform, name) ?? inst.transform.Find(name);
			return ch == null ? null : ch.gameObject.GetComponent(t);
		}
		static Transform Descendant(Transform t, string name)
		{
			foreach (var ch in t.children)
			{
				if (ch.go.name == name && !ch.go.destroyed) return ch;
				var d = Descendant(ch, name);
				if (d != null) return d;
			}
			return null;
		}

		static void Click(string rest, TextWriter output)
		{
			var parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int dot = parts.Length == 0 ? -1 : parts[0].LastIndexOf('.');
			if (dot <= 0) { output.WriteLine("click: expected Type.Method [args]"); return; }
			string typeName = parts[0].Substring(0, dot), method = parts[0].Substring(dot + 1);
			var args = parts.Skip(1).ToArray();
			var inst = Active(typeName);
			if (inst == null) { output.WriteLine("click: no active " + typeName); return; }
			foreach (var m in inst.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(x => x.Name == method && x.GetParameters().Length == args.Length))
			{
				var ps = m.GetParameters();
				var vals = new object[args.Length];
				bool ok = true;
				for (int i = 0; i < args.Length && ok; i++)
					ok = typeof(Component).IsAssignableFrom(ps[i].ParameterType) ? (vals[i] = Holding(inst, args[i], ps[i].ParameterType)) != null
						: Convert(args[i], ps[i].ParameterType, out vals[i]);
				if (!ok) continue;
				try { m.Invoke(inst, BindingFlags.DoNotWrapExceptions, null, vals, null); } catch (Exception ex) { Debug.LogException(ex); }
				return;
			}
			output.WriteLine("click: " + typeName + " has no public method " + method + " taking " + args.Length + " argument(s) like these");
		}

		static bool Convert(string s, Type t, out object v)
		{
			v = null;
			try
			{
				if (t == typeof(string)) v = s;
				else if (t.IsEnum) v = Enum.Parse(t, s, true);
				else if (t == typeof(bool)) v = s == "1" || (s != "0" && bool.Parse(s));
				else v = System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
				return true;
			}
			catch (Exception) { return false; }
		}

		static void TypeText(string rest, TextWriter output)
		{
			int sp = rest.IndexOf(' ');
			string target = sp < 0 ? rest : rest.Substring(0, sp), text = sp < 0 ? "" : rest.Substring(sp + 1);
			int dot = target.LastIndexOf('.');
			if (dot <= 0) { output.WriteLine("type: expected Type.field text"); return; }
			string typeName = target.Substring(0, dot), field = target.Substring(dot + 1);
			var inst = Active(typeName);
			if (inst == null) { output.WriteLine("type: no active " + typeName); return; }
			object holder = null;
			for (var t = inst.GetType(); holder == null && t != null; t = t.BaseType)
				holder = t.GetField(field, Any | BindingFlags.DeclaredOnly)?.GetValue(inst) ?? t.GetProperty(field, Any | BindingFlags.DeclaredOnly)?.GetValue(inst);
			if (holder == null && FindType("UIInput") is Type input) holder = Holding(inst, field, input); // a child's UIInput
			if (holder == null) { output.WriteLine("type: " + typeName + " has no " + field); return; }
			var p = holder.GetType().GetProperty("value");
			var f = holder.GetType().GetField("value");
			try
			{
				if (p != null && p.CanWrite) p.SetValue(holder, text);
				else if (f != null) f.SetValue(holder, text);
				else output.WriteLine("type: " + typeName + "." + field + " has no value");
			}
			catch (Exception ex) { Debug.LogException(ex is TargetInvocationException ? ex.InnerException : ex); }
		}

		static bool IsWindow(GameObject go)
		{
			foreach (var c in go.comps)
			{
				if (!(c is MonoBehaviour) || c.destroyed || c.GetType().Assembly == typeof(Player).Assembly) continue;
				var n = c.GetType().Name;
				if (n.StartsWith("Ui") || n.StartsWith("UI") || n.EndsWith("Panel")) return true;
			}
			return false;
		}

		// Each label's text, and each mark that is on: the object in a script's GameObject field named as one ("notice", "mark": a
		// notice dot, a new or on-field mark).
		static void Labels(Transform t, Transform win, StringBuilder sb, HashSet<GameObject> marks)
		{
			if (t != win && (!t.go.activeSelfFlag || IsWindow(t.go))) return;
			foreach (var c in t.go.comps)
			{
				if (c.destroyed || !(c is Behaviour lb) || !lb.enabledFlag) continue;
				foreach (var f in MarkFields(c.GetType()))
					if (f.GetValue(c) is GameObject m && m.activeInHierarchy && marks.Add(m)) sb.Append("  ").Append(PathIn(m.transform, win)).Append(": (mark)\n");
				if (!Named(c.GetType(), "UILabel")) continue;
				var text = (c.GetType().GetProperty("text")?.GetValue(c) ?? c.GetType().GetField("text")?.GetValue(c)) as string;
				if (string.IsNullOrEmpty(text)) continue;
				sb.Append("  ").Append(PathIn(t, win)).Append(": ").Append(text.Replace("\n", "\\n")).Append('\n');
			}
			foreach (var ch in t.children) Labels(ch, win, sb, marks);
		}
		static string PathIn(Transform t, Transform win)
		{
			var path = new List<string>();
			for (var x = t; x != win; x = x.parentT) { if (x == null) return t.go.name; path.Insert(0, x.go.name); }
			return path.Count == 0 ? "." : string.Join("/", path);
		}
		static readonly Dictionary<Type, FieldInfo[]> markFields = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] MarkFields(Type t)
		{
			if (!markFields.TryGetValue(t, out var r)) markFields[t] = r = Object.SerializedFields(t).Where(IsMark).ToArray();
			return r;
		}
		internal static bool IsMark(FieldInfo f) => f.FieldType == typeof(GameObject)
			&& (f.Name.IndexOf("notice", StringComparison.OrdinalIgnoreCase) >= 0 || f.Name.IndexOf("mark", StringComparison.OrdinalIgnoreCase) >= 0);
	}
}
