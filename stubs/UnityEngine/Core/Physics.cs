// Stand-in for the Unity engine (UnityEngine): colliders, LayerMask, and Physics/Physics2D raycasts against the box colliders placed in the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	/// <summary>A box of the given size around center, in the object's own space (rotated and scaled with it).</summary>
	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center, m_Size = Vector3.one;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
	}

	public class Collider2D : Behaviour
	{
		[SerializeField] Vector2 m_Offset;
		public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }
	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = Vector2.one;
		public Vector2 size { get { return m_Size; } set { m_Size = value; } }
	}

	[Serializable]
	public struct LayerMask
	{
		[SerializeField] int m_Mask;
		static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

		/// <summary>Unity's built-in layers; any other name the game uses gets the next user layer (8 up), as if the
		/// project's settings defined it.</summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = s_Names.IndexOf(layerName);
			if (i >= 0) return i;
			if (s_Names.Count >= 32) return -1;
			s_Names.Add(layerName);
			return s_Names.Count - 1;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		/// <summary>The nearest active BoxCollider the ray enters within maxDistance (rays starting inside a box miss it).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool hit = false;
			foreach (Component c in Engine.s_Components)
			{
				if (!(c is BoxCollider box) || !box.enabled || !Hittable(box, layerMask)) continue;
				Transform t = box.transform;
				Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
				if (!Slab(o, d, box.center - box.size * 0.5f, box.center + box.size * 0.5f, 3, out float enter, out int axis) || enter <= 0f || enter > best) continue;
				best = enter;
				hit = true;
				var n = new Vector3(); 
				if (axis == 0) n.x = -Mathf.Sign(d.x); else if (axis == 1) n.y = -Mathf.Sign(d.y); else n.z = -Mathf.Sign(d.z);
				hitInfo = new RaycastHit { point = ray.GetPoint(enter), distance = enter, normal = t.TransformDirection(n).normalized, collider = box };
			}
			return hit;
		}

		internal static bool Hittable(Component c, int layerMask)
		{
			return !c.m_Destroyed && (layerMask & (1 << c.gameObject.layer)) != 0 && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset;
		}

		/// <summary>Ray (o + s*d) against the box lo..hi on the first n axes: where it enters (negative if o is inside)
		/// and on which axis.</summary>
		internal static bool Slab(Vector3 o, Vector3 d, Vector3 lo, Vector3 hi, int n, out float enter, out int axis)
		{
			enter = float.NegativeInfinity;
			axis = -1;
			float exit = float.PositiveInfinity;
			for (int i = 0; i < n; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float a = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, b = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
				if (Math.Abs(di) < 1e-9f)
				{
					if (oi < a || oi > b) return false;
					continue;
				}
				float t1 = (a - oi) / di, t2 = (b - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > enter) { enter = t1; axis = i; }
				exit = Math.Min(exit, t2);
			}
			return enter <= exit && exit >= 0f;
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		/// <summary>The nearest active BoxCollider2D along the ray in the x/y plane; a ray starting inside a box hits it
		/// at distance 0 (so a zero direction tests the point).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var result = new RaycastHit2D();
			float best = float.PositiveInfinity;
			Vector2 dir = direction.normalized;
			foreach (Component c in Engine.s_Components)
			{
				if (!(c is BoxCollider2D box) || !box.isActiveAndEnabled || !Physics.Hittable(box, layerMask)) continue;
				Transform t = box.transform;
				float z = t.position.z;
				Vector3 o = t.InverseTransformPoint(new Vector3(origin.x, origin.y, z));
				Vector3 d = t.InverseTransformPoint(new Vector3(origin.x + dir.x, origin.y + dir.y, z)) - o;
				Vector3 half = box.size * 0.5f;
				if (!Physics.Slab(o, d, (Vector3)box.offset - half, (Vector3)box.offset + half, 2, out float enter, out int axis)) continue;
				enter = Math.Max(enter, 0f);
				if (enter > distance || enter >= best) continue;
				best = enter;
				result = new RaycastHit2D { point = origin + dir * enter, distance = enter, normal = -dir, collider = box };
			}
			return result;
		}
	}
}
