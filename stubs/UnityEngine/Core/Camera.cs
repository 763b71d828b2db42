// Stand-in for the Unity engine (UnityEngine): Camera - real projections from its transform (perspective or orthographic); Render draws nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] bool m_Orthographic;
		[SerializeField] float m_OrthographicSize = 5f, m_FieldOfView = 60f, m_Near = 0.3f;
		[SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		[SerializeField] RenderTexture m_TargetTexture;

		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		/// <summary>Viewport rect, 0..1 of the target.</summary>
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
		public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

		public Rect pixelRect
		{
			get
			{
				float w = m_TargetTexture != null ? m_TargetTexture.width : Screen.width, h = m_TargetTexture != null ? m_TargetTexture.height : Screen.height;
				return new Rect(m_Rect.x * w, m_Rect.y * h, m_Rect.width * w, m_Rect.height * h);
			}
		}
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		public float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		/// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Component c in Engine.s_Components)
					if (c is Camera cam && cam.m_EnableSent && !cam.m_Destroyed)
					{
						if (cam.CompareTag("MainCamera")) return cam;
						if (first == null) first = cam;
					}
				return first;
			}
		}

		public void Render() { }

		// View space: x right, y up, z forward, in world units; screen x/y in pixels, z = distance along forward.
		float HalfHeight(float z) { return m_Orthographic ? m_OrthographicSize : z * Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hh = HalfHeight(v.z), hw = hh * aspect;
			Rect r = pixelRect;
			return new Vector3(r.x + (v.x / hw + 1f) * 0.5f * r.width, r.y + (v.y / hh + 1f) * 0.5f * r.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			float hh = HalfHeight(position.z), hw = hh * aspect;
			var v = new Vector3(((position.x - r.x) / r.width * 2f - 1f) * hw, ((position.y - r.y) / r.height * 2f - 1f) * hh, position.z);
			return transform.position + transform.rotation * v;
		}

		/// <summary>From the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, m_Near));
			Vector3 dir = m_Orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, dir);
		}
	}
}
