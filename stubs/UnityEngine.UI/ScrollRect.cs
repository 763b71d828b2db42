// Stand-in for Unity's UI module (UnityEngine.UI / EventSystems / Events): ScrollRect (a drag or the normalized position moves the content), Mask (clips raycasts) and GridLayoutGroup (lays out children).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
	{
		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true;
		public bool vertical = true;
		public bool inertia = true;
		public Vector2 velocity;
		public Scrollbar verticalScrollbar;
		Vector2 m_ContentStartPosition;

		public void StopMovement() { velocity = Vector2.zero; }

		public virtual void OnBeginDrag(PointerEventData eventData) { if (content != null) m_ContentStartPosition = content.anchoredPosition; }

		// The content follows the pointer from where it was pressed, in the directions the view scrolls; the vertical
		// scrollbar shows where it has come to.
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (content == null) return;
			Vector2 moved = eventData.position - eventData.pressPosition;
			content.anchoredPosition = m_ContentStartPosition + new Vector2(horizontal ? moved.x : 0f, vertical ? moved.y : 0f);
			if (vertical && verticalScrollbar != null) verticalScrollbar.value = verticalNormalizedPosition;
		}

		// 0 = content's left edge at the view's left edge, 1 = content's right edge at the view's right edge.
		public float horizontalNormalizedPosition
		{
			get { return NormalizedPosition(0); }
			set
			{
				float viewMin, viewSize, contentMin, contentSize;
				if (!Bounds(0, out viewMin, out viewSize, out contentMin, out contentSize)) return;
				float dx = viewMin - value * (contentSize - viewSize) - contentMin;
				if (Mathf.Abs(dx) > 0.01f) content.position = content.position + new Vector3(dx, 0f, 0f);
				velocity = Vector2.zero;
			}
		}

		// 0 = content's bottom edge at the view's bottom edge, 1 = content's top edge at the view's top edge.
		public float verticalNormalizedPosition { get { return NormalizedPosition(1); } }

		float NormalizedPosition(int axis)
		{
			float viewMin, viewSize, contentMin, contentSize;
			if (!Bounds(axis, out viewMin, out viewSize, out contentMin, out contentSize)) return 0f;
			float hidden = contentSize - viewSize;
			if (hidden <= 0f) return viewMin > contentMin ? 1f : 0f;
			return (viewMin - contentMin) / hidden;
		}

		// Extents of the view and the content in world space along an axis (0 = x, 1 = y).
		bool Bounds(int axis, out float viewMin, out float viewSize, out float contentMin, out float contentSize)
		{
			viewMin = viewSize = contentMin = contentSize = 0f;
			RectTransform view = viewport != null ? viewport : transform as RectTransform;
			if (content == null || view == null) return false;
			var c = new Vector3[4];
			view.GetWorldCorners(c);
			viewMin = Along(c[0], axis); viewSize = Along(c[2], axis) - viewMin;
			content.GetWorldCorners(c);
			contentMin = Along(c[0], axis); contentSize = Along(c[2], axis) - contentMin;
			return true;
		}

		static float Along(Vector3 v, int axis) { return axis == 0 ? v.x : v.y; }
	}

	public class Mask : UIBehaviour, ICanvasRaycastFilter
	{
		// Children are only hit inside the mask's rect.
		public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
		{
			return !IsActive() || EventSystem.Contains((RectTransform)transform, sp);
		}
	}

	// Places the active children in cells of cellSize, left to right then top to bottom from the
	// upper-left corner, as many per row as fit the width; every frame while enabled.
	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing = Vector2.zero;

		protected virtual void LateUpdate()
		{
			RectTransform self = transform as RectTransform;
			if (self == null) return;
			float stepX = cellSize.x + spacing.x, stepY = cellSize.y + spacing.y;
			int columns = stepX > 0f ? System.Math.Max(1, (int)System.Math.Floor((self.rect.width + spacing.x + 0.001f) / stepX)) : 1;
			int n = 0;
			for (int i = 0; i < transform.childCount; i++)
			{
				RectTransform child = transform.GetChild(i) as RectTransform;
				if (child == null || !child.gameObject.activeSelf) continue;
				child.anchorMin = child.anchorMax = new Vector2(0f, 1f);
				child.sizeDelta = cellSize;
				child.anchoredPosition = new Vector2((n % columns) * stepX + cellSize.x * child.pivot.x,
					-((n / columns) * stepY + cellSize.y * (1f - child.pivot.y)));
				n++;
			}
		}
	}
}
