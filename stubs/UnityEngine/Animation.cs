// Stand-in for UnityEngine's Animator, legacy Animation and AnimationCurve: they hold their state and report it (no clip data: a clip lasts its length, 1 s when blank).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public struct AnimatorStateInfo
	{
		internal string name; internal float time, len;
		public bool IsName(string name) => this.name == name || (this.name != null && name != null && name.EndsWith("." + this.name));
		public float normalizedTime => len > 0 ? time / len : 0f;
		public float length => len;
		public int shortNameHash => Animator.StringToHash(name ?? "");
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly HashSet<string> triggers = new HashSet<string>();
		string state = ""; float stateStart;
		[field: SerializeField] public float speed { get; set; } = 1f;
		[field: SerializeField] public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
		public static int StringToHash(string name) { unchecked { int h = 0; foreach (char c in name) h = h * 31 + c; return h; } }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; stateStart = Time.time - normalizedTime; triggers.Clear(); }
		public void Rebind() { state = ""; triggers.Clear(); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = state, time = (Time.time - stateStart) * speed, len = 1f };
	}

	public sealed class AnimationState
	{
		internal bool playing; float start, stoppedTime;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float length => clip != null ? clip.length : 1f;
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public bool enabled { get => playing; set => playing = value; }
		public float weight { get; set; } = 1f;
		public float time { get => playing ? (Time.time - start) * speed : stoppedTime; set { stoppedTime = value; start = Time.time - value / (speed == 0 ? 1 : speed); } }
		public float normalizedTime { get => length > 0 ? time / length : 0f; set => time = value * length; }
		internal bool Running => playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length);
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[field: SerializeField] public AnimationClip clip { get; set; }
		[field: SerializeField] public WrapMode wrapMode { get; set; }
		[field: SerializeField] public bool playAutomatically { get; set; } = true;
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode, clip = clip != null && clip.name == name ? clip : null };
				return s;
			}
		}
		public bool isPlaying { get { foreach (var s in states.Values) if (s.Running) return true; return false; } }
		public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.Running;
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
		public void Stop(string name) { if (states.TryGetValue(name, out var s)) Stop(s); }
		static void Stop(AnimationState s) { s.playing = false; s.time = 0; }
		public void Rewind() { foreach (var s in states.Values) s.time = 0; }
		public void Sample() { }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }
		public AnimationCurve() : this(new Keyframe[0]) { }
		public int length => keys.Length;
		public Keyframe this[int index] => keys[index];
		public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
		public int AddKey(Keyframe key) { var l = new List<Keyframe>(keys) { key }; keys = new AnimationCurve(l.ToArray()).keys; return Array.IndexOf(keys, key); }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) => Linear(timeStart, valueStart, timeEnd, valueEnd);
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
