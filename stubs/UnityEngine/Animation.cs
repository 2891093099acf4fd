// Stand-in for UnityEngine's Animator, legacy Animation and AnimationCurve: they hold their state and report it (no clip data here: a blank clip lasts 1 s;
// an Animator's controller holds the blank clips listed in Resources/animator/clips.txt).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Animation state is kept without ever playing a clip. SetTrigger only records the name, and
	/// no state machine moves the Animator on. An Animation state with no clip lasts 1 s. The
	/// indexer creates a state for any name it is given, and Play always returns true, whereas
	/// Unity gives null and false for an animation that does not exist.
	/// </summary>
	public enum WrapMode { Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class RuntimeAnimatorController : Object
	{
		static AnimationClip[] placeholder;
		public AnimationClip[] animationClips { get; set; } = Placeholder();

		// The clips that the scripts look up by name, one "<name> <length s>" a line (blank art, nominal lengths).
		static AnimationClip[] Placeholder()
		{
			if (placeholder != null) return placeholder;
			var clips = new List<AnimationClip>();
			var asset = Resources.Load<TextAsset>("animator/clips");
			foreach (var raw in asset == null ? new string[0] : asset.text.Split('\n'))
			{
				var p = raw.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (p.Length == 2 && p[0][0] != '#') clips.Add(new AnimationClip { name = p[0], length = float.Parse(p[1], CultureInfo.InvariantCulture) });
			}
			return placeholder = clips.ToArray();
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name; internal float time;
		public bool IsName(string name) => this.name == name;
	}

	// Holds the state that Play names and the triggers set (no state machine runs here); a state lasts 1 s.
	public class Animator : Behaviour
	{
		readonly HashSet<string> triggers = new HashSet<string>();
		string state = ""; float stateStart;
		[field: SerializeField] public float speed { get; set; } = 1f;
		[field: SerializeField] public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
		public void SetTrigger(string name) { triggers.Add(name); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = state, time = (Time.time - stateStart) * speed };
	}

	public sealed class AnimationState
	{
		internal bool playing; float start, stoppedTime;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float length => clip != null ? clip.length : 1f;
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float time { get => playing ? (Time.time - start) * speed : stoppedTime; set { stoppedTime = value; start = Time.time - value / (speed == 0 ? 1 : speed); } }
		public float normalizedTime { get => length > 0 ? time / length : 0f; set => time = value * length; }
		internal bool Running => playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length);
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[field: SerializeField] public AnimationClip clip { get; set; }
		[field: SerializeField] public WrapMode wrapMode { get; set; }
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode, clip = clip != null && clip.name == name ? clip : null };
				return s;
			}
		}
		public bool isPlaying { get { foreach (var s in states.Values) if (s.Running) return true; return false; } }
		public bool Play() => Play(PlayMode.StopSameLayer);
		public bool Play(PlayMode mode) => Play(clip != null ? clip.name : "", mode);
		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
		public bool Play(string animation, PlayMode mode)
		{
			Stop();
			var s = this[animation ?? ""]; s.playing = true; s.time = 0;
			return true;
		}
		public void Stop() { foreach (var s in states.Values) Stop(s); }
		static void Stop(AnimationState s) { s.playing = false; s.time = 0; }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }
		public AnimationCurve() : this(new Keyframe[0]) { }
		/// <summary>
		/// Keys are joined by straight lines and their tangents are ignored, unlike Unity's curved
		/// evaluation. For example, with keys (0, 0) and (2, 10), Evaluate(1) gives 5.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					var a = keys[i - 1]; var b = keys[i]; float span = b.time - a.time;
					return span <= 0 ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
				}
			return keys[keys.Length - 1].value;
		}
	}
}
