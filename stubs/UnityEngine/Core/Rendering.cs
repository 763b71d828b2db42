// Stand-in for the Unity engine (UnityEngine): renderers, meshes, materials, shaders, fonts, particles and audio - they keep their settings and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			// An unknown name creates and caches a new Shader, so Find never returns null, unlike
			// Unity, which returns null for a shader it cannot find.
			if (!s_Shaders.TryGetValue(name, out Shader s)) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (var kv in source.m_Textures) m_Textures[kv.Key] = kv.Value;
			foreach (var kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
		public Texture GetTexture(string name) { return m_Textures.TryGetValue(name, out Texture t) ? t : null; }
		internal override Object CloneAsset() { return new Material(this); }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[1];
		[SerializeField] int m_SortingOrder;
		bool m_Instanced;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; m_Instanced = false; }
		}
		/// <summary>This renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!m_Instanced)
				{
					Material m = sharedMaterial;
					sharedMaterial = m != null ? new Material(m) { name = m.name + " (Instance)" } : new Material(Shader.Find("Standard"));
					m_Instanced = true;
				}
				return m_Materials[0];
			}
			set { sharedMaterial = value; m_Instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] List<Vector3> m_Positions = new List<Vector3>();
		public int positionCount
		{
			get { return m_Positions.Count; }
			set { while (m_Positions.Count < value) m_Positions.Add(Vector3.zero); if (m_Positions.Count > value) m_Positions.RemoveRange(value, m_Positions.Count - value); }
		}
		public void SetVertexCount(int count) { positionCount = count; }
		/// <summary>
		/// An index past positionCount throws ArgumentOutOfRangeException from the list, unlike
		/// Unity, which logs an error instead.
		/// </summary>
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
	}

	public class TrailRenderer : Renderer { }

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		/// <summary>A mesh of this filter's own (made when there is none).</summary>
		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		int[] m_Triangles = new int[0];
		Color[] m_Colors = new Color[0];
		Vector2[] m_Uv = new Vector2[0];

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = (Color[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = (Vector2[])value.Clone(); } }
		public Bounds bounds { get; set; }
		public void SetColors(List<Color> inColors) { m_Colors = inColors.ToArray(); }
		public void MarkDynamic() { }
		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
			foreach (Vector3 v in m_Vertices)
			{
				lo = new Vector3(Mathf.Min(lo.x, v.x), Mathf.Min(lo.y, v.y), Mathf.Min(lo.z, v.z));
				hi = new Vector3(Mathf.Max(hi.x, v.x), Mathf.Max(hi.y, v.y), Mathf.Max(hi.z, v.z));
			}
			bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
		}
		internal override Object CloneAsset() { var m = (Mesh)base.CloneAsset(); m.m_Vertices = vertices; m.m_Triangles = triangles; m.m_Colors = colors; m.m_Uv = uv; return m; }
	}

	/// <summary>Glyph record; vert/uv/flipped are the legacy fields the game reads.</summary>
	public struct CharacterInfo
	{
		public int index;
		public Rect uv;
		public Rect vert;
		public bool flipped;
	}

	/// <summary>No glyphs are rasterized here: a font has a blank texture and knows no characters.</summary>
	public class Font : Object
	{
		Material m_Material;
		public Material material
		{
			get { if (m_Material == null) { m_Material = new Material(Shader.Find("UI/Default")); m_Material.mainTexture = new Texture2D(2, 2); } return m_Material; }
			set { m_Material = value; }
		}
		/// <summary>
		/// The result is always false and the info holds only the index, unlike Unity, which fills
		/// uv and vert for characters already in the font texture.
		/// </summary>
		public bool GetCharacterInfo(char ch, out CharacterInfo info) { info = new CharacterInfo { index = ch }; return false; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		[SerializeField] float m_EmissionRate = 10f;
		[SerializeField] int m_MaxParticles = 1000;
		public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = value; } }
		public int maxParticles { get { return m_MaxParticles; } set { m_MaxParticles = value; } }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Legacy particles: emit says whether it emits; Emit() bursts once (nothing is drawn).</summary>
	public class ParticleEmitter : Component
	{
		[SerializeField] bool m_Emit = true;
		public bool emit { get { return m_Emit; } set { m_Emit = value; } }
		public void Emit() { }
	}
}
