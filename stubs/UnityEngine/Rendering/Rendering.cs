// Stand-in for Unity's UnityEngine rendering types (Renderer, SpriteRenderer, Sprite, Texture, Material, Mesh ...); the engine's renderer is not rebuilt: these keep the state the scripts set so code runs and tests can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Draws nothing; keeps whether it is enabled and its material, and answers world bounds.</summary>
	public partial class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material m_SharedMaterial;
		private bool m_MaterialIsInstance;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		/// <summary>The material shared with other renderers (as assigned).</summary>
		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; m_MaterialIsInstance = false; }
		}

		/// <summary>As in Unity, the first read makes this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!m_MaterialIsInstance)
				{
					m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material();
					m_MaterialIsInstance = true;
				}
				return m_SharedMaterial;
			}
			set { m_SharedMaterial = value; m_MaterialIsInstance = true; }
		}

		/// <summary>World-space box of what is drawn; a renderer with nothing to draw answers a zero-size box at its position.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local;
				if (!TryGetLocalBounds(out local))
					return new Bounds(transform.position, Vector3.zero);
				return TransformBounds(transform, local);
			}
		}

		internal virtual bool TryGetLocalBounds(out Bounds local)
		{
			local = default(Bounds);
			return false;
		}

		/// <summary>The world box holding the eight corners of a local box placed by the transform.</summary>
		internal static Bounds TransformBounds(Transform t, Bounds local)
		{
			Vector3 c = local.center, e = local.extents;
			Bounds result = new Bounds(t.TransformPoint(c), Vector3.zero);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3(
					c.x + ((i & 1) == 0 ? -e.x : e.x),
					c.y + ((i & 2) == 0 ? -e.y : e.y),
					c.z + ((i & 4) == 0 ? -e.z : e.z));
				result.Encapsulate(t.TransformPoint(corner));
			}
			return result;
		}
	}

	/// <summary>Keeps its sprite, colour and sorting order; its bounds are the sprite's bounds placed by the transform.</summary>
	public partial class SpriteRenderer : Renderer
	{
		private Color m_Color = new Color(1f, 1f, 1f, 1f);

		public Sprite sprite { get; set; }
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public int sortingOrder { get; set; }

		internal override bool TryGetLocalBounds(out Bounds local)
		{
			if (sprite == null)
			{
				local = default(Bounds);
				return false;
			}
			local = sprite.bounds;
			return true;
		}
	}

	public partial class MeshRenderer : Renderer
	{
		internal override bool TryGetLocalBounds(out Bounds local)
		{
			MeshFilter filter = GetComponent<MeshFilter>();
			if (filter == null || filter.sharedMesh == null)
			{
				local = default(Bounds);
				return false;
			}
			local = filter.sharedMesh.bounds;
			return true;
		}
	}

	/// <summary>Keeps the points of the line.</summary>
	public partial class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[2];

		public int positionCount
		{
			get { return m_Positions.Length; }
			set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
		}

		public void SetPosition(int index, Vector3 position)
		{
			m_Positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return m_Positions[index];
		}
	}

	public sealed partial class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	/// <summary>Keeps the mesh arrays the scripts build; the arrays are copied in and out as Unity does.</summary>
	public sealed partial class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private Vector3[] m_Normals = new Vector3[0];
		private Vector4[] m_Tangents = new Vector4[0];
		private Vector2[] m_Uv = new Vector2[0];
		private Vector2[] m_Uv2 = new Vector2[0];
		private Color32[] m_Colors32 = new Color32[0];
		private int[] m_Triangles = new int[0];

		public Mesh() { }

		public Vector3[] vertices { get { return Copy(m_Vertices); } set { m_Vertices = Copy(value); RecalculateBounds(); } }
		public Vector3[] normals { get { return Copy(m_Normals); } set { m_Normals = Copy(value); } }
		public Vector4[] tangents { get { return Copy(m_Tangents); } set { m_Tangents = Copy(value); } }
		public Vector2[] uv { get { return Copy(m_Uv); } set { m_Uv = Copy(value); } }
		public Vector2[] uv2 { get { return Copy(m_Uv2); } set { m_Uv2 = Copy(value); } }
		public Color32[] colors32 { get { return Copy(m_Colors32); } set { m_Colors32 = Copy(value); } }

		/// <summary>Setting triangles checks that each index names a vertex, as Unity does (it logs and keeps the old ones otherwise).</summary>
		public int[] triangles
		{
			get { return Copy(m_Triangles); }
			set
			{
				int[] tris = Copy(value);
				foreach (int index in tris)
				{
					if (index < 0 || index >= m_Vertices.Length)
					{
						Debug.LogError("Mesh.triangles is out of bounds: an index refers to a vertex that does not exist.");
						return;
					}
				}
				m_Triangles = tris;
			}
		}

		public Bounds bounds { get; set; }

		/// <summary>The box around all vertices.</summary>
		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			for (int i = 1; i < m_Vertices.Length; i++)
				b.Encapsulate(m_Vertices[i]);
			bounds = b;
		}

		private static T[] Copy<T>(T[] source)
		{
			return source == null ? new T[0] : (T[])source.Clone();
		}
	}

	/// <summary>Keeps colour and the named float and texture properties the scripts set.</summary>
	public partial class Material : Object
	{
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		private readonly Dictionary<string, Vector2> m_TextureOffsets = new Dictionary<string, Vector2>();

		internal Material() { }

		/// <summary>A copy of another material with all its properties.</summary>
		public Material(Material source)
		{
			if (source == null)
				return;
			name = source.name;
			foreach (KeyValuePair<string, float> pair in source.m_Floats) m_Floats[pair.Key] = pair.Value;
			foreach (KeyValuePair<string, Texture> pair in source.m_Textures) m_Textures[pair.Key] = pair.Value;
			foreach (KeyValuePair<string, Color> pair in source.m_Colors) m_Colors[pair.Key] = pair.Value;
			foreach (KeyValuePair<string, Vector4> pair in source.m_Vectors) m_Vectors[pair.Key] = pair.Value;
			foreach (KeyValuePair<string, Vector2> pair in source.m_TextureOffsets) m_TextureOffsets[pair.Key] = pair.Value;
		}

		/// <summary>The "_Color" property (white until set).</summary>
		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
		public Texture GetTexture(string name) { Texture t; return m_Textures.TryGetValue(name, out t) ? t : null; }
		public void SetColor(string name, Color value) { m_Colors[name] = value; }
		public Color GetColor(string name) { Color c; return m_Colors.TryGetValue(name, out c) ? c : new Color(1f, 1f, 1f, 1f); }
		public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }
		public Vector4 GetVector(string name) { Vector4 v; return m_Vectors.TryGetValue(name, out v) ? v : new Vector4(0f, 0f, 0f, 0f); }
		public void SetTextureOffset(string name, Vector2 value) { m_TextureOffsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return m_TextureOffsets.TryGetValue(name, out v) ? v : new Vector2(0f, 0f); }
	}

	public partial class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }

	/// <summary>
	/// Keeps its size and format. LoadImage reads the size from a PNG, JPEG or GIF header (pixels are not decoded);
	/// ReadPixels has no screen to read from, so the pixels stay blank.
	/// </summary>
	public sealed partial class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			format = textureFormat;
		}

		public TextureFormat format { get; private set; }

		/// <summary>Replaces the texture's size with that of the encoded image; false (texture unchanged) when the data is no image.</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageHeader.TryReadSize(data, out w, out h))
				return false;
			width = w;
			height = h;
			return true;
		}

		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }
	}

	public sealed partial class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		public int depth { get; set; }
	}

	/// <summary>
	/// A region of a texture with a pivot; its bounds (in world units at scale 1) are the rect divided by
	/// pixelsPerUnit, placed so that the pivot sits at the origin.
	/// </summary>
	public sealed partial class Sprite : Object
	{
		private Sprite() { }

		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>Pivot in pixels from the rect's lower-left corner.</summary>
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public Bounds bounds
		{
			get
			{
				float ppu = pixelsPerUnit == 0f ? 1f : pixelsPerUnit;
				Vector3 size = new Vector3(rect.width / ppu, rect.height / ppu, 0f);
				Vector3 center = new Vector3((rect.width / 2f - pivot.x) / ppu, (rect.height / 2f - pivot.y) / ppu, 0f);
				return new Bounds(center, size);
			}
		}

		/// <summary>pivot is normalized (0..1 of the rect), as in Unity.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			if (texture == null)
				throw new ArgumentNullException("texture");
			Sprite sprite = new Sprite();
			sprite.texture = texture;
			sprite.rect = rect;
			sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			sprite.pixelsPerUnit = pixelsPerUnit;
			return sprite;
		}
	}

	/// <summary>Reads the pixel size from the header of a PNG, GIF or JPEG file.</summary>
	internal static class ImageHeader
	{
		public static bool TryReadSize(byte[] data, out int width, out int height)
		{
			width = height = 0;
			if (data == null || data.Length < 10)
				return false;

			// PNG: signature, then the IHDR chunk holding big-endian width and height.
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return width > 0 && height > 0;
			}

			// GIF: "GIF8", then little-endian width and height.
			if (data[0] == 'G' && data[1] == 'I' && data[2] == 'F' && data[3] == '8')
			{
				width = data[6] | (data[7] << 8);
				height = data[8] | (data[9] << 8);
				return width > 0 && height > 0;
			}

			// JPEG: walk the segments up to a start-of-frame marker.
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < data.Length)
				{
					if (data[i] != 0xFF) { i++; continue; }
					byte marker = data[i + 1];
					if (marker == 0xFF) { i++; continue; }
					if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
					int length = (data[i + 2] << 8) | data[i + 3];
					bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
					if (startOfFrame)
					{
						height = (data[i + 5] << 8) | data[i + 6];
						width = (data[i + 7] << 8) | data[i + 8];
						return width > 0 && height > 0;
					}
					i += 2 + length;
				}
			}
			return false;
		}
	}
}
