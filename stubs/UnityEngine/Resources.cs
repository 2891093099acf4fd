// Stand-in for UnityEngine.Resources and TextAsset: text from Resources/<path>.txt, placeholder prefabs, blank art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text => new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
		public override string ToString() => text;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string root;

		// The game's 002_Spine/Resources, copied next to the program (or next to the game assembly when a test runs it).
		internal static string Root
		{
			get
			{
				if (root != null) return root;
				var dirs = new List<string> { AppContext.BaseDirectory };
				var game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Game");
				if (game != null && game.Location != "") dirs.Add(Path.GetDirectoryName(game.Location));
				foreach (var d in dirs)
					if (Directory.Exists(Path.Combine(d, "Resources"))) return root = Path.Combine(d, "Resources");
				return Path.Combine(AppContext.BaseDirectory, "Resources");
			}
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			var type = systemTypeInstance;
			string key = type.FullName + "|" + path;
			if (cache.TryGetValue(key, out var hit) && hit) return hit;
			var file = Path.Combine(Root, path);
			var name = Path.GetFileName(path);
			Object r = null;
			if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
				r = new TextAsset(File.ReadAllBytes(file + ".txt")) { name = name };
			else if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
			{
				// A prefab with no file becomes a new empty object here, while Unity's
				// Resources.Load returns null for a path that holds no asset.
				var go = File.Exists(file + ".prefab") ? LoadPrefab(file + ".prefab", name) : Player.NewObject(name, true);
				r = type == typeof(GameObject) || type == typeof(Object) ? (Object)go : go.GetComponent(type);
			}
			else if (!type.IsAbstract && type != typeof(TextAsset) && typeof(Object).IsAssignableFrom(type))
				r = Blank(type, name);
			if (r) cache[key] = r;
			return r;
		}

		/// <summary>
		/// This finishes at once and unloads nothing, while Unity frees unused assets
		/// asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }

		// A blank asset: the type's simplest constructor with default arguments.
		static Object Blank(Type type, string name)
		{
			var ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(c => c.GetParameters().Length).FirstOrDefault();
			if (ctor == null) return null;
			var o = (Object)ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
			o.name = name;
			return o;
		}

		// A prefab that a scene object's serialized GameObject field holds: Resources/Fields/<Class>.<field>.prefab, where written.
		internal static GameObject FieldPrefab(string key)
		{
			var file = Path.Combine(Root, "Fields", key + ".prefab");
			return File.Exists(file) ? LoadPrefab(file, key.Substring(key.IndexOf('.') + 1)) : null;
		}

		// A placeholder prefab file: one line an object, "<path>: [position=x,y,z] <Class> [field=value (an enum by name)] <Class> ...", path "." the root, "a/b" a child path.
		static GameObject LoadPrefab(string file, string name)
		{
			var rootGo = Player.NewObject(name, true);
			var added = new List<Component>();
			foreach (var raw in File.ReadAllLines(file, Encoding.UTF8))
			{
				var line = raw.Trim();
				int colon = line.IndexOf(':');
				if (line.Length == 0 || line.StartsWith("#") || colon < 0) continue;
				var path = line.Substring(0, colon).Trim();
				var t = rootGo.transform;
				if (path != "." && path != "")
					foreach (var part in path.Split('/'))
						t = t.children.FirstOrDefault(c => c.gameObject.name == part) ?? Player.NewChild(t, part);
				Component last = null;
				foreach (var cls in line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
				{
					if (cls.StartsWith("position=")) { var v = cls.Substring(9).Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); t.localPosition = new Vector3(v[0], v[1], v[2]); continue; }
					int eq = cls.IndexOf('='); // "field=value": an inspector value of the component before it
					var f = eq > 0 && last != null ? last.GetType().GetField(cls.Substring(0, eq), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
					if (f != null) { var v = cls.Substring(eq + 1); f.SetValue(last, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, v) : Convert.ChangeType(v, f.FieldType, System.Globalization.CultureInfo.InvariantCulture)); continue; }
					var ct = Player.FindType(cls);
					if (ct == null) continue;
					var c = Player.Add(t.gameObject, ct, false);
					if (c != null) { added.Add(c); last = c; }
				}
			}
			foreach (var c in added) Object.Fill(c);
			return rootGo;
		}
	}
}
