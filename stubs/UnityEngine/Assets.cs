// Stand-in for UnityEngine's asset types (audio clips, materials, shaders, textures, sprites, meshes, asset bundles): blank placeholders that hold what is set.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin => x; public float yMin => y; public float xMax => x + width; public float yMax => y + height;
		public Vector2 position => new Vector2(x, y);
		public Vector2 size => new Vector2(width, height);
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 p) => p.x >= x && p.x < xMax && p.y >= y && p.y < yMax;
		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}

	public class AudioClip : Object
	{
		public float length => 0f;
	}

	public class Shader : Object
	{
		public bool isSupported => true;
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; renderQueue = source.renderQueue; mainTexture = source.mainTexture; props = new Dictionary<string, object>(source.props); name = source.name; }
		public Shader shader { get; set; }
		public HideFlags hideFlags { get; set; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 2000;
		public Texture mainTexture { get; set; }
		public void SetFloat(string name, float value) => props[name] = value;
		public float GetFloat(string name) => props.TryGetValue(name, out var v) && v is float f ? f : 0f;
		public void SetInt(string name, int value) => props[name] = (float)value;
		public void SetColor(string name, Color value) { if (name == "_Color") color = value; else props[name] = value; }
		public Color GetColor(string name) => name == "_Color" ? color : props.TryGetValue(name, out var v) && v is Color c ? c : default;
		public void SetVector(string name, Vector4 value) => props[name] = value;
		public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; else props[name] = value; }
		public bool HasProperty(string name) => name == "_Color" || name == "_MainTex" || props.ContainsKey(name);
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color32[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color32[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
		public void Apply() { }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : default(Color);
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--) { raw.WriteByte(0); for (int x = 0; x < width; x++) { var c = pixels[y * width + x]; raw.Write(new[] { c.r, c.g, c.b, c.a }); } }
			var z = new MemoryStream();
			using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream(); png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var hdr = new byte[13]; BE(hdr, 0, width); BE(hdr, 4, height); hdr[8] = 8; hdr[9] = 6;
			Chunk(png, "IHDR", hdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BE(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[data.Length + 12]; BE(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < b.Length - 4; i++) { crc ^= b[i]; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
			BE(b, b.Length - 4, (int)~crc); s.Write(b);
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) => new RenderTexture(width, height, depthBuffer);
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; }
	}

	public class Mesh : Object
	{
		public HideFlags hideFlags { get; set; }
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = uv2 = new Vector2[0]; }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
	}

	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;
		public T LoadAsset<T>(string name) where T : Object => null;
		public Object LoadAsset(string name) => null;
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
