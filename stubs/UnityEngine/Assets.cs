// Stand-in for UnityEngine's asset types (audio clips, materials, shaders, textures, sprites, meshes, asset bundles): blank placeholders that hold what is set.
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Assets here are blank placeholders that hold what is set on them, with no pixel, sound or
	/// mesh data behind them.
	/// </summary>
	public enum HideFlags { None = 0, DontSave = 52 }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class AudioClip : Object { }
	public class Shader : Object { }

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; renderQueue = source.renderQueue; name = source.name; }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 2000;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// This does nothing, whereas Unity copies pixels from the active render target into the
		/// texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		// A PNG of the texture: blank (transparent) pixels, as nothing is rendered here.
		public byte[] EncodeToPNG()
		{
			var z = new MemoryStream();
			using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true))
				for (int y = 0; y < height; y++) { zs.WriteByte(0); zs.Write(new byte[width * 4]); }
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
	}

	public class Mesh : Object
	{
		public HideFlags hideFlags { get; set; }
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
	}

	public class AssetBundle : Object
	{
		// Bundles are Unity's binary format: a missing file gives null, an existing one a bundle whose assets can't be read.
		public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;
		public T LoadAsset<T>(string name) where T : Object => null;
	}
}
