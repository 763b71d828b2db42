// Stand-in for Unity's UI module (UnityEngine.UI / EventSystems / Events): Canvas, CanvasRenderer (draw depth), ICanvasRaycastFilter, UIVertex and the UI draw order.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
	}

	public class CanvasRenderer : Component
	{
		// Draw order under the root canvas: the number of active CanvasRenderers drawn before this one
		// (depth-first, parents before children, earlier siblings first); -1 when not drawn.
		public int absoluteDepth
		{
			get
			{
				Canvas canvas = UIDrawOrder.RootCanvas(transform);
				if (canvas == null || !gameObject.activeInHierarchy) return -1;
				int n = 0;
				return Walk(canvas.transform, ref n) ? n : -1;
			}
		}

		bool Walk(Transform t, ref int n)
		{
			if (!t.gameObject.activeSelf) return false;
			if (t == transform) return true;
			if (t.GetComponent<CanvasRenderer>() != null) n++;
			for (int i = 0; i < t.childCount; i++)
				if (Walk(t.GetChild(i), ref n)) return true;
			return false;
		}
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Color32 color;
		public Vector2 uv0;

		public static readonly UIVertex simpleVert = new UIVertex { position = Vector3.zero, normal = Vector3.back, color = new Color32(255, 255, 255, 255), uv0 = Vector2.zero };
	}

	// Which UI element is drawn on top of which: higher root Canvas.sortingOrder first, then depth-first
	// hierarchy order (later roots, later siblings and children over their parents).
	internal static class UIDrawOrder
	{
		public static Canvas RootCanvas(Transform t)
		{
			Canvas found = null;
			for (; t != null; t = t.parent)
			{
				Canvas c = t.GetComponent<Canvas>();
				if (c != null) found = c;
			}
			return found;
		}

		// Sort key: root canvas sorting order, then the sibling-index path from the root (roots in scene order).
		public static List<int> Key(Transform t)
		{
			Canvas canvas = RootCanvas(t);
			var path = new List<int>();
			for (; t != null; t = t.parent) path.Insert(0, t.GetSiblingIndex());
			path.Insert(0, canvas != null ? canvas.sortingOrder : 0);
			return path;
		}

		public static int Compare(List<int> a, List<int> b)
		{
			for (int i = 0; i < a.Count && i < b.Count; i++)
				if (a[i] != b[i]) return a[i].CompareTo(b[i]);
			return a.Count.CompareTo(b.Count);
		}
	}
}
