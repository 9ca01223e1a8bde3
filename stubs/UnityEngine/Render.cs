// Stand-in for the Unity engine (not rebuilt): render, audio and particle data only. Nothing is drawn
// and no sound plays; the cameras map screen and world, textures are pixel arrays, GUI draws are recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine.Rendering
{
	public enum ReflectionProbeUsage { Off }
	public enum ShadowCastingMode { Off }
}

namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public Color backgroundColor { get; set; } = Color.black;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); }
		}

		/// <summary>
		/// Treats every camera as orthographic; Unity uses the perspective projection for a
		/// perspective camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * w, c.y + (p.y / Screen.height * 2f - 1f) * h, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / w + 1f) / 2f * Screen.width, ((p.y - c.y) / h + 1f) / 2f * Screen.height, p.z - c.z);
		}
	}

	public partial class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; }
	}

	public partial class Renderer : Component
	{
		Material _material;
		bool ownMaterial;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public bool receiveShadows { get; set; } = true;
		public bool useLightProbes { get; set; }
		public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; }
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; }
		public Material sharedMaterial { get { return _material; } set { _material = value; ownMaterial = false; } }
		/// <summary>Gives the renderer its own copy of its material on first use, as Unity does.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial) { _material = _material == null ? new Material() : new Material(_material); ownMaterial = true; }
				return _material;
			}
			set { _material = value; ownMaterial = true; }
		}
	}

	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public partial class MeshRenderer : Renderer { }

	public partial class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
	}

	public partial class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public partial class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
	}

	public partial class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGB24 = 3 }

	public partial class Texture2D : Texture
	{
		internal Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		/// <summary>
		/// The format and mipmap flag are ignored and pixels are always kept as Color values,
		/// whereas Unity stores them in the format asked for.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		/// <summary>
		/// Does nothing here, as no GPU copy exists; in Unity this uploads the changed pixels.
		/// </summary>
		public void Apply() { }

		/// <summary>Copies the frame: nothing is drawn, so it is the main camera's background colour.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Camera cam = Camera.main;
			Color bg = cam != null ? cam.backgroundColor : Color.black;
			bg.a = 1f;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, bg);
		}

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) { Color32 c = pixels[y * width + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13];
			Big(ihdr, 0, (uint)width); Big(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Big(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			Big(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			uint crc = 0xFFFFFFFF;
			foreach (byte b in head.Skip(4).Concat(data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			var tail = new byte[4];
			Big(tail, 0, ~crc);
			s.Write(head); s.Write(data); s.Write(tail);
		}
	}

	public partial class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// Only the name is kept; the rect, pivot and pixels per unit are dropped, unlike
			// Unity.
			return new Sprite { name = texture != null ? texture.name : "sprite" };
		}
	}

	public static partial class GUI
	{
		/// <summary>The textures drawn in this frame's OnGUI, in order.</summary>
		public static List<KeyValuePair<Rect, Texture>> draws = new List<KeyValuePair<Rect, Texture>>();
		public static void DrawTexture(Rect position, Texture image) { draws.Add(new KeyValuePair<Rect, Texture>(position, image)); }
	}

	public partial class WWW
	{
		public string url { get; private set; }
		public WWW(string url) { this.url = url; }
		/// <summary>A local file is not decoded (no image codec here): a blank texture stands for it.</summary>
		public Texture2D texture { get { return new Texture2D(2, 2) { name = url }; } }
	}

	public partial class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays nothing: isPlaying is true for the clip's length (real time, faster at a higher pitch).</summary>
	public partial class AudioSource : Behaviour
	{
		float endTime = -1f;
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1f;
		public float volume { get; set; } = 1f;
		public int playCount { get; private set; }
		public void Play()
		{
			playCount++;
			float len = clip == null ? 0f : clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch));
			endTime = Time.realtimeSinceStartup + len;
		}
		public bool isPlaying { get { return Time.realtimeSinceStartup < endTime; } }
	}

	public partial class ParticleSystem : Component
	{
		public Color startColor { get; set; } = Color.white;
		/// <summary>
		/// Emits nothing, where Unity would start the particle system.
		/// </summary>
		public void Play() { }
	}
}
