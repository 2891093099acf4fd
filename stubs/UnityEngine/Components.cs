// Stand-in for UnityEngine's engine components (audio, camera, renderers, particles, colliders, 2D physics, layers); they hold what the code sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// These engine components hold what the code sets on them, and nothing is rendered, heard or
	/// simulated.
	/// </summary>
	public class AudioSource : Behaviour
	{
		bool playing;
		[field: SerializeField] public AudioClip clip { get; set; }
		[field: SerializeField] public float volume { get; set; } = 1f;
		[field: SerializeField] public bool mute { get; set; }
		[field: SerializeField] public bool loop { get; set; }
		[field: SerializeField] public bool playOnAwake { get; set; } = true;
		public bool isPlaying => playing && clip != null;
		/// <summary>
		/// No clip ever ends here, so isPlaying stays true until Stop is called, even for a clip
		/// that does not loop. PlayOneShot makes no sound and changes nothing.
		/// </summary>
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	// An orthographic camera over a Screen.width x Screen.height screen, looking along +z from its position.
	public class Camera : Behaviour
	{
		[field: SerializeField] public float orthographicSize { get; set; } = 5f;
		[field: SerializeField] public int cullingMask { get; set; } = -1;
		float aspect => (float)Screen.width / Screen.height;
		public Vector3 WorldToViewportPoint(Vector3 p) { var c = transform.position; return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { var c = transform.position; return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
	}

	public class Renderer : Component
	{
		Material mat;
		[field: SerializeField] public bool enabled { get; set; } = true;
		[field: SerializeField] public int sortingLayerID { get; set; }
		[field: SerializeField] public Material sharedMaterial { get; set; }
		// As in Unity, `material` gives this renderer its own copy of the shared material on first use.
		public Material material { get { if (mat == null) sharedMaterial = mat = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null); return mat; } set { sharedMaterial = mat = value; } }
		public Material[] materials { get => new[] { material }; set { material = value != null && value.Length > 0 ? value[0] : null; } }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		[field: SerializeField] public bool flipX { get; set; }
	}

	public class ParticleSystem : Component
	{
		bool playing, emitting = true;
		public float time { get; set; }
		public struct EmissionModule
		{
			internal ParticleSystem ps;
			public bool enabled { get => ps.emitting; set => ps.emitting = value; }
		}
		public EmissionModule emission => new EmissionModule { ps = this };
		IEnumerable<ParticleSystem> All(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		public void Play(bool withChildren = true) { foreach (var p in All(withChildren)) p.playing = true; }
		public void Stop(bool withChildren = true) { foreach (var p in All(withChildren)) p.playing = false; }
		/// <summary>
		/// Only the time is advanced here; no particles are simulated. For example, Simulate(2)
		/// after an earlier Simulate(1, restart: false) sets time to 2, because restart defaults to
		/// true.
		/// </summary>
		public void Simulate(float t, bool withChildren = true, bool restart = true) { foreach (var p in All(withChildren)) p.time = (restart ? 0 : p.time) + t; }
	}

	public struct Particle
	{
		public Vector3 position;
		public Color color;
		public float size, energy;
	}

	// The legacy emitter: `particles` hands out a copy; changes take effect only when a copy is assigned back.
	public class ParticleEmitter : Component
	{
		Particle[] store = new Particle[0];
		public Particle[] particles { get => (Particle[])store.Clone(); set => store = value == null ? new Particle[0] : (Particle[])value.Clone(); }
		public void Emit(int count)
		{
			var l = new List<Particle>(store);
			for (int i = 0; i < count; i++) l.Add(new Particle { position = transform.position, color = Color.white, size = 1f, energy = 1f });
			store = l.ToArray();
		}
	}

	public class Collider : Component { [field: SerializeField] public bool enabled { get; set; } = true; }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { [field: SerializeField] public Vector2 size { get; set; } = Vector2.one; }

	// No physics scene exists here, so nothing is ever hit.
	public static class Physics2D
	{
		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = -5) => null;
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		public int value { get; set; }
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
	}

	public struct SortingLayer
	{
		static readonly string[] names = { "Default", "SingleBattle", "Skill" };
		/// <summary>
		/// An ID here is the name's position in a fixed list, so an unknown name gives 0, the
		/// Default position. Unity instead gives each sorting layer its own unique number.
		/// </summary>
		public static int NameToID(string name) => Math.Max(0, Array.IndexOf(names, name));
	}
}
