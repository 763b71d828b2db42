// Stand-in for Unity's UI module (UnityEngine.UI / EventSystems / Events): Graphic and its mesh rebuild (OnPopulateMesh, then mesh modifiers), VertexHelper, BaseMeshEffect.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		static Texture2D s_White;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;
		bool m_VertsDirty = true;
		readonly VertexHelper m_Mesh = new VertexHelper();

		protected static Texture2D s_WhiteTexture
		{
			get
			{
				if (s_White == null)
				{
					s_White = new Texture2D(1, 1);
					s_White.SetPixel(0, 0, Color.white);
					s_White.Apply();
				}
				return s_White;
			}
		}

		public virtual Color color { get { return m_Color; } set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public virtual Texture mainTexture { get { return s_WhiteTexture; } }

		public virtual void SetVerticesDirty() { m_VertsDirty = true; }
		public virtual void SetMaterialDirty() { } // nothing is drawn, so there is no material to rebuild
		public virtual void SetNativeSize() { }

		// The rebuild Unity does before drawing a canvas: run when the vertices are dirty.
		protected virtual void LateUpdate()
		{
			if (!m_VertsDirty || rectTransform == null) return;
			m_VertsDirty = false;
			m_Mesh.Clear();
			OnPopulateMesh(m_Mesh);
			foreach (Component c in GetComponents<Component>())
				if (c is IMeshModifier m && (!(c is Behaviour b) || b.enabled)) m.ModifyMesh(m_Mesh);
		}

		// Default mesh: one quad over the rect, in the element's local space, tinted by color.
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			Rect r = rectTransform.rect;
			vh.Clear();
			AddQuad(vh, r.xMin, r.yMin, r.xMax, r.yMax, color);
		}

		internal static void AddQuad(VertexHelper vh, float x0, float y0, float x1, float y1, Color32 c)
		{
			int start = vh.currentVertCount;
			vh.AddVert(new Vector3(x0, y0), c, new Vector2(0, 0));
			vh.AddVert(new Vector3(x0, y1), c, new Vector2(0, 1));
			vh.AddVert(new Vector3(x1, y1), c, new Vector2(1, 1));
			vh.AddVert(new Vector3(x1, y0), c, new Vector2(1, 0));
			vh.AddTriangle(start, start + 1, start + 2);
			vh.AddTriangle(start + 2, start + 3, start);
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public interface IMeshModifier
	{
		void ModifyMesh(Mesh mesh);
		void ModifyMesh(VertexHelper verts);
	}

	[ExecuteInEditMode]
	public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
	{
		// Legacy Mesh path; the Graphic rebuild here uses the VertexHelper path only.
		public virtual void ModifyMesh(Mesh mesh) { }
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class VertexHelper
	{
		readonly List<UIVertex> m_Verts = new List<UIVertex>();
		readonly List<int> m_Indices = new List<int>();

		public int currentVertCount { get { return m_Verts.Count; } }

		public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }

		public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
		{
			UIVertex v = UIVertex.simpleVert;
			v.position = position; v.color = color; v.uv0 = uv0;
			m_Verts.Add(v);
		}

		public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }

		public void AddUIVertexQuad(UIVertex[] verts)
		{
			int start = m_Verts.Count;
			for (int i = 0; i < 4; i++) m_Verts.Add(verts[i]);
			AddTriangle(start, start + 1, start + 2);
			AddTriangle(start + 2, start + 3, start);
		}

		// Appends a plain triangle list: every three vertices form a triangle.
		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			int start = m_Verts.Count;
			m_Verts.AddRange(verts);
			for (int i = 0; i < verts.Count; i++) m_Indices.Add(start + i);
		}

		// The mesh as a triangle list (one vertex per index).
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in m_Indices) stream.Add(m_Verts[i]);
		}
	}
}
