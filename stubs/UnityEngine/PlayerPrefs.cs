// Stand-in for UnityEngine.PlayerPrefs: key/value settings kept in one file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> i = new(); public Dictionary<string, float> f = new(); public Dictionary<string, string> s = new(); }
		static readonly object gate = new object();
		static Store store;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
		static Store S
		{
			get
			{
				string path = FilePath;
				if (store == null || loadedFrom != path)
				{
					store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
					loadedFrom = path;
				}
				return store;
			}
		}
		static void Write()
		{
			string tmp = loadedFrom + ".tmp";
			File.WriteAllText(tmp, JsonConvert.SerializeObject(store));
			File.Move(tmp, loadedFrom, true);
		}
		/// <summary>
		/// Each set rewrites the whole file at once in this stub, while Unity keeps changes in
		/// memory until Save is called or the application quits.
		/// </summary>
		static void Set<T>(Dictionary<string, T> d, string key, T v) { var s = S; s.i.Remove(key); s.f.Remove(key); s.s.Remove(key); d[key] = v; Write(); }
		public static void SetInt(string key, int value) { lock (gate) Set(S.i, key, value); }
		public static void SetFloat(string key, float value) { lock (gate) Set(S.f, key, value); }
		public static void SetString(string key, string value) { lock (gate) Set(S.s, key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { lock (gate) return S.i.TryGetValue(key, out var v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { lock (gate) return S.f.TryGetValue(key, out var v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { lock (gate) return S.s.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void Save() { lock (gate) { _ = S; Write(); } }
	}
}
