// Stand-in for UnityEngine's engine components (audio, camera, renderers, particles, colliders, 2D physics, layers); they hold what the code sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;
		[field: SerializeField] public AudioClip clip { get; set; }
		[field: SerializeField] public float volume { get; set; } = 1f;
		[field: SerializeField] public float pitch { get; set; } = 1f;
		[field: SerializeField] public bool mute { get; set; }
		[field: SerializeField] public bool loop { get; set; }
		[field: SerializeField] public bool playOnAwake { get; set; } = true;
		public bool isPlaying => playing && clip != null;
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Camera : Behaviour
	{
		[field: SerializeField] public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; } = true;
		[field: SerializeField] public int cullingMask { get; set; } = -1;
		[field: SerializeField] public float depth { get; set; }
		[field: SerializeField] public Color backgroundColor { get; set; }
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public Vector3 WorldToViewportPoint(Vector3 p) { var c = transform.position; return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { var c = transform.position; return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
	}

	public class Renderer : Component
	{
		Material mat;
		[field: SerializeField] public bool enabled { get; set; } = true;
		[field: SerializeField] public int sortingLayerID { get; set; }
		[field: SerializeField] public int sortingOrder { get; set; }
		public string sortingLayerName { get => SortingLayer.IDToName(sortingLayerID); set => sortingLayerID = SortingLayer.NameToID(value); }
		[field: SerializeField] public Material sharedMaterial { get; set; }
		public Material material { get { if (mat == null) { mat = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null); sharedMaterial = mat; } return mat; } set { mat = value; sharedMaterial = value; } }
		public Material[] materials { get => new[] { material }; set { material = value != null && value.Length > 0 ? value[0] : null; } }
		public Material[] sharedMaterials { get => new[] { sharedMaterial }; set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; } }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		[field: SerializeField] public Sprite sprite { get; set; }
		[field: SerializeField] public Color color { get; set; } = Color.white;
		[field: SerializeField] public bool flipX { get; set; }
		[field: SerializeField] public bool flipY { get; set; }
	}

	public class ParticleSystem : Component
	{
		bool playing, emitting = true;
		public bool isPlaying => playing;
		public bool isStopped => !playing;
		public bool isEmitting => playing && emitting;
		public float time { get; set; }
		public struct EmissionModule
		{
			internal ParticleSystem ps;
			public bool enabled { get => ps.emitting; set => ps.emitting = value; }
		}
		public struct MainModule
		{
			internal ParticleSystem ps;
			public float duration => 1f;
			public bool loop { get => ps.loop; set => ps.loop = value; }
			public float simulationSpeed { get => ps.simulationSpeed; set => ps.simulationSpeed = value; }
		}
		bool loop; float simulationSpeed = 1f;
		public EmissionModule emission => new EmissionModule { ps = this };
		public MainModule main => new MainModule { ps = this };
		IEnumerable<ParticleSystem> All(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		public void Play() => Play(true);
		public void Play(bool withChildren) { foreach (var p in All(withChildren)) p.playing = true; }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { foreach (var p in All(withChildren)) p.playing = false; }
		public void Pause(bool withChildren = true) { foreach (var p in All(withChildren)) p.playing = false; }
		public void Clear(bool withChildren = true) { foreach (var p in All(withChildren)) p.time = 0; }
		public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
		{
			foreach (var p in All(withChildren)) { p.time = (restart ? 0 : p.time) + t * p.simulationSpeed; }
		}
	}

	public struct Particle
	{
		public Vector3 position, velocity;
		public Color color;
		public float size, rotation, angularVelocity, energy, startEnergy;
	}

	public class ParticleEmitter : Component
	{
		Particle[] store = new Particle[0];
		public bool emit { get; set; } = true;
		public int particleCount => store.Length;
		public Particle[] particles { get => (Particle[])store.Clone(); set => store = value == null ? new Particle[0] : (Particle[])value.Clone(); }
		public void Emit(int count)
		{
			var l = new List<Particle>(store);
			for (int i = 0; i < count; i++) l.Add(new Particle { position = transform.position, color = Color.white, size = 1f, energy = 1f, startEnergy = 1f });
			store = l.ToArray();
		}
		public void ClearParticles() { store = new Particle[0]; }
	}

	public class Collider : Component { [field: SerializeField] public bool enabled { get; set; } = true; }
	public class Collider2D : Behaviour { [field: SerializeField] public Vector2 offset { get; set; } }
	public class BoxCollider2D : Collider2D { [field: SerializeField] public Vector2 size { get; set; } = Vector2.one; }

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;
		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers) => null;
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) => null;
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		public int value { get; set; }
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] ?? "" : "";
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public struct SortingLayer
	{
		static readonly string[] names = { "Default", "SingleBattle", "Skill" };
		public static int NameToID(string name) { int i = Array.IndexOf(names, name); return i < 0 ? 0 : i; }
		public static string IDToName(int id) => id >= 0 && id < names.Length ? names[id] : null;
		public static int GetLayerValueFromName(string name) => NameToID(name);
	}
}
