// Stand-in for the Spine runtime's skeleton data (SkeletonData, Animation, EventData, Event, Skeleton, Bone), read from the one placeholder file.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Spine
{
	public class EventData
	{
		public string Name { get; }
		public int Int { get; set; }
		public float Float { get; set; }
		public string String { get; set; }
		public EventData(string name) { Name = name; }
		public override string ToString() => Name;
	}

	public class Event
	{
		public readonly EventData data;
		public EventData Data => data;
		public float Time { get; }
		public int Int { get; set; }
		public float Float { get; set; }
		public string String { get; set; }
		public Event(float time, EventData data) { Time = time; this.data = data; Int = data.Int; Float = data.Float; String = data.String; }
		public override string ToString() => data.Name;
	}

	public class Animation
	{
		internal readonly List<KeyValuePair<float, EventData>> events = new List<KeyValuePair<float, EventData>>();
		public string Name { get; }
		public float Duration { get; set; }
		public Animation(string name, float duration) { Name = name; Duration = duration; }
		public override string ToString() => Name;
	}

	public class BoneData
	{
		public string Name { get; }
		public float X, Y;
		public BoneData(string name) { Name = name; }
	}

	public class SkeletonData
	{
		static SkeletonData placeholder;
		readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
		public List<BoneData> Bones { get; } = new List<BoneData>();

		/// <summary>The data every blank skeleton uses: Resources/spine/skeleton.txt.</summary>
		public static SkeletonData Placeholder
		{
			get
			{
				if (placeholder != null) return placeholder;
				var data = new SkeletonData();
				var asset = Resources.Load<TextAsset>("spine/skeleton");
				if (asset == null) Debug.LogWarning("Spine: placeholder skeleton data spine/skeleton not found");
				else data.Parse(asset.text);
				return placeholder = data;
			}
		}

		void Parse(string text)
		{
			var inv = CultureInfo.InvariantCulture;
			foreach (var raw in text.Split('\n'))
			{
				var line = raw.Trim();
				if (line.Length == 0 || line[0] == '#') continue;
				var p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (p[0] == "bone")
					Bones.Add(new BoneData(p[1]) { X = p.Length > 2 ? float.Parse(p[2], inv) : 0, Y = p.Length > 3 ? float.Parse(p[3], inv) : 0 });
				else if (p[0] == "anim")
				{
					var anim = new Animation(p[1], float.Parse(p[2], inv));
					for (int i = 3; i < p.Length; i++)
					{
						int at = p[i].IndexOf('@');
						anim.events.Add(new KeyValuePair<float, EventData>(float.Parse(p[i].Substring(at + 1), inv), new EventData(p[i].Substring(0, at))));
					}
					anim.events.Sort((a, b) => a.Key.CompareTo(b.Key));
					animations[anim.Name] = anim;
				}
			}
		}

		/// <summary>Unknown names are warned about once and play as an empty 1 s animation.</summary>
		public Animation FindAnimation(string name)
		{
			if (animations.TryGetValue(name, out var anim)) return anim;
			Debug.LogWarning("Spine: animation not found in the placeholder skeleton data: " + name);
			// Spine's FindAnimation returns null for an unknown name; this stub caches a
			// placeholder so the warning shows once per name.
			return animations[name] = new Animation(name, 1f);
		}
	}

	public class Bone
	{
		public BoneData Data { get; }
		public float x, y;
		public Bone(BoneData data) { Data = data; x = data.X; y = data.Y; }
		public override string ToString() => Data.Name;
	}

	public class Skeleton
	{
		public SkeletonData Data { get; }
		public List<Bone> Bones { get; } = new List<Bone>();
		public float R { get; set; } = 1;
		public float G { get; set; } = 1;
		public float B { get; set; } = 1;
		public float A { get; set; } = 1;

		public Skeleton(SkeletonData data)
		{
			Data = data;
			foreach (var b in data.Bones) Bones.Add(new Bone(b));
		}

		public Bone FindBone(string boneName) => Bones.Find(b => b.Data.Name == boneName);
	}
}
