// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, local/world position, rotation, scale), RectTransform and RectTransformUtility.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[SerializeField] internal Vector3 m_LocalPosition;
		[SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		internal virtual Vector3 LocalPos { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

		public Vector3 localPosition { get { return LocalPos; } set { LocalPos = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = Quaternion.Normalize(value); } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent == null ? LocalPos : m_Parent.TransformPoint(LocalPos); }
			set { LocalPos = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Here the scales multiply axis by axis and rotation is ignored. Unity derives lossyScale
		/// from the world rotation-and-scale matrix, so the results differ for a rotated child
		/// under a non-uniformly scaled parent. Example: a child turned 90° about z, with local
		/// scale (2,1,1), under a parent scaled (1,3,1) gives (2,3,1) here and (6,1,1) in Unity.
		/// SetParent's scale keeping depends on this too.
		/// </summary>
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_LocalRotation * Vector3.Scale(m_LocalScale, p) + LocalPos;
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(m_LocalRotation) * ((m_Parent == null ? p : m_Parent.InverseTransformPoint(p)) - LocalPos);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) { Rotate(Quaternion.Euler(eulers), relativeTo); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) { Rotate(Quaternion.AngleAxis(angle, axis), relativeTo); }
		void Rotate(Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		// ---- hierarchy ----
		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		/// <summary>A descendant by path of names ("a/b"), inactive ones included.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				t = t.m_Children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_Parent)) return;
			for (Transform a = p; a != null; a = a.m_Parent)
				if (a == this) { Debug.LogError("Cannot make " + name + " a child of itself"); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			if (worldPositionStays)
			{
				rotation = wr;
				position = wp;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			Engine.SyncTree(gameObject);
		}

		List<Transform> Siblings()
		{
			if (m_Parent != null) return m_Parent.m_Children;
			var roots = new List<Transform>();
			foreach (GameObject go in Engine.s_Objects) if (go.m_Transform.m_Parent == null && !go.m_Destroyed) roots.Add(go.m_Transform);
			return roots;
		}
		public int GetSiblingIndex() { return Siblings().IndexOf(this); }
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void SetSiblingIndex(int index)
		{
			List<Transform> list = Siblings();
			list.Remove(this);
			index = Mathf.Clamp(index, 0, list.Count);
			if (m_Parent != null) { list.Insert(index, this); return; }
			// Roots keep their order in the engine's object list.
			List<GameObject> all = Engine.s_Objects;
			all.Remove(gameObject);
			all.Insert(index < list.Count ? all.IndexOf(list[index].gameObject) : all.Count, gameObject);
		}
	}

	/// <summary>
	/// A UI rectangle. anchoredPosition is the pivot's offset from the anchor reference point (anchors blended by
	/// the pivot, in the parent's rect); localPosition follows from it.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		[SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
		[SerializeField] Vector2 m_AnchoredPosition, m_SizeDelta = new Vector2(100f, 100f), m_Pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
		public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
		public Vector2 anchoredPosition { get { return m_AnchoredPosition; } set { m_AnchoredPosition = value; } }
		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_LocalPosition.z); }
			set { m_AnchoredPosition = value; m_LocalPosition.z = value.z; }
		}
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
		public Vector2 offsetMin
		{
			get { return m_AnchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
			set { Vector2 d = value - offsetMin; m_SizeDelta -= d; m_AnchoredPosition += Vector2.Scale(d, Vector2.one - m_Pivot); }
		}
		public Vector2 offsetMax
		{
			get { return m_AnchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
			set { Vector2 d = value - offsetMax; m_SizeDelta += d; m_AnchoredPosition += Vector2.Scale(d, m_Pivot); }
		}

		Rect ParentRect { get { return m_Parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f); } }

		public Rect rect
		{
			get
			{
				Rect pr = ParentRect;
				Vector2 size = m_SizeDelta + Vector2.Scale(pr.size, m_AnchorMax - m_AnchorMin);
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}

		Vector2 AnchorReference()
		{
			Rect pr = ParentRect;
			Vector2 n = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
			return new Vector2(pr.x + pr.width * n.x, pr.y + pr.height * n.y);
		}

		internal override Vector3 LocalPos
		{
			get { Vector2 r = AnchorReference(); return new Vector3(r.x + m_AnchoredPosition.x, r.y + m_AnchoredPosition.y, m_LocalPosition.z); }
			set { Vector2 r = AnchorReference(); m_AnchoredPosition = new Vector2(value.x - r.x, value.y - r.y); m_LocalPosition.z = value.z; }
		}

		/// <summary>Bottom-left, top-left, top-right, bottom-right, in world space.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
			fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
			fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
			fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
		}

		/// <summary>AddComponent&lt;RectTransform&gt;: the GameObject's Transform becomes a RectTransform in place.</summary>
		internal static RectTransform Replace(GameObject go)
		{
			if (go.m_Transform is RectTransform existing) return existing;
			Transform old = go.m_Transform;
			var rt = new RectTransform { m_GameObject = go, m_Parent = old.m_Parent, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale };
			go.m_Components[go.m_Components.IndexOf(old)] = rt;
			go.m_Transform = rt;
			if (rt.m_Parent != null) rt.m_Parent.m_Children[rt.m_Parent.m_Children.IndexOf(old)] = rt;
			rt.m_Children.AddRange(old.m_Children);
			foreach (Transform c in rt.m_Children) c.m_Parent = rt;
			rt.LocalPos = old.m_LocalPosition;
			old.m_Destroyed = true;
			return rt;
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>Where the screen point's ray meets the rect's plane, in the rect's local space. With no camera
		/// the canvas is screen space: world x/y = screen pixels.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Ray ray = cam == null ? new Ray(new Vector3(screenPoint.x, screenPoint.y, -10000f), Vector3.forward) : cam.ScreenPointToRay(screenPoint);
			Vector3 n = rect.rotation * Vector3.back;
			float den = Vector3.Dot(ray.direction, n);
			if (Mathf.Abs(den) < 1e-6f) return false;
			// Unlike Unity, this still returns true when the rectangle's plane lies behind the ray
			// origin (t below zero). Unity tests the ray against the plane with Plane.Raycast,
			// which fails in that case.
			float t = Vector3.Dot(rect.position - ray.origin, n) / den;
			localPoint = rect.InverseTransformPoint(ray.GetPoint(t));
			return true;
		}
	}
}
