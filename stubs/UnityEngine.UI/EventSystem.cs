// Stand-in for Unity's UI module (UnityEngine.UI / EventSystems / Events): pointer and drag handler interfaces, UIBehaviour, the EventSystem that raycasts a host pointer into the UI and sends the events, and the EventTrigger that a scene binds to them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public Vector2 pressPosition;
		public Vector2 delta;
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static GameObject s_Pressed;       // object that received the press (down handler, else click handler)
		static GameObject s_Dragged;       // the drag handler under the press, and whether it has begun dragging
		static bool s_Dragging;
		static Vector2 s_PressPosition, s_LastPosition;

		// Called by the host on each frame that a finger is down (Engine.Tap, Engine.Drag): down, moved, up. A move
		// drags the first drag handler from the pressed object up; a drag that is not the pressed object's own
		// takes the press from it (pointer up, no click).
		public static void ProcessPointer(Vector2 screenPos, bool down, bool up)
		{
			GameObject over = RaycastTop(screenPos);
			var data = new PointerEventData { position = screenPos, pressPosition = s_PressPosition, delta = screenPos - s_LastPosition };
			s_LastPosition = screenPos;
			if (down)
			{
				data.pressPosition = s_PressPosition = screenPos;
				data.delta = Vector2.zero;
				s_Pressed = ExecuteHierarchy<IPointerDownHandler>(over, h => h.OnPointerDown(data));
				if (s_Pressed == null) s_Pressed = GetHandler<IPointerClickHandler>(over);
				s_Dragged = GetHandler<IDragHandler>(over);
				s_Dragging = false;
			}
			else if (s_Dragged != null && data.delta != Vector2.zero)
			{
				if (!s_Dragging)
				{
					s_Dragging = true;
					Execute<IBeginDragHandler>(s_Dragged, h => h.OnBeginDrag(data));
					if (s_Pressed != s_Dragged)
					{
						Execute<IPointerUpHandler>(s_Pressed, h => h.OnPointerUp(data));
						s_Pressed = null;
					}
				}
				Execute<IDragHandler>(s_Dragged, h => h.OnDrag(data));
			}
			if (up)
			{
				if (s_Dragging) Execute<IEndDragHandler>(s_Dragged, h => h.OnEndDrag(data));
				s_Dragged = null;
				GameObject pressed = s_Pressed;
				s_Pressed = null;
				if (pressed == null) return;
				Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
				if (GetHandler<IPointerClickHandler>(over) == pressed)
					Execute<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
			}
		}

		// The top-most drawn, active UI element under the point: a Graphic with raycastTarget or a Selectable,
		// whose rect contains the point and which every ICanvasRaycastFilter on it and its ancestors lets through.
		static GameObject RaycastTop(Vector2 sp)
		{
			var candidates = new List<UIBehaviour>();
			foreach (Graphic g in Object.FindObjectsOfType<Graphic>())
				if (g.raycastTarget) candidates.Add(g);
			candidates.AddRange(Object.FindObjectsOfType<Selectable>());
			GameObject best = null;
			List<int> bestKey = null;
			foreach (UIBehaviour c in candidates)
			{
				if (c == null || !c.IsActive() || !(c.transform is RectTransform rt) || !Contains(rt, sp) || !PassesFilters(c.transform, sp)) continue;
				List<int> key = UIDrawOrder.Key(c.transform);
				if (bestKey == null || UIDrawOrder.Compare(key, bestKey) > 0) { best = c.gameObject; bestKey = key; }
			}
			return best;
		}

		internal static bool Contains(RectTransform rt, Vector2 sp)
		{
			var corners = new Vector3[4];
			rt.GetWorldCorners(corners);
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach (Vector3 v in corners)
			{
				minX = Math.Min(minX, v.x); maxX = Math.Max(maxX, v.x);
				minY = Math.Min(minY, v.y); maxY = Math.Max(maxY, v.y);
			}
			return sp.x >= minX && sp.x < maxX && sp.y >= minY && sp.y < maxY;
		}

		static bool PassesFilters(Transform t, Vector2 sp)
		{
			for (; t != null; t = t.parent)
				foreach (Component c in t.GetComponents<Component>())
					if (c is ICanvasRaycastFilter f && !f.IsRaycastLocationValid(sp, null)) return false;
			return true;
		}

		// Handlers: components implementing T that are enabled on an active object (non-Behaviours count when present).
		static List<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
		{
			var list = new List<T>();
			if (go == null || !go.activeInHierarchy) return list;
			foreach (Component c in go.GetComponents<Component>())
				if (c is T h && (!(c is Behaviour b) || b.enabled)) list.Add(h);
			return list;
		}

		static bool Execute<T>(GameObject go, Action<T> send) where T : class, IEventSystemHandler
		{
			List<T> handlers = Handlers<T>(go);
			foreach (T h in handlers) send(h);
			return handlers.Count > 0;
		}

		// The first object from go up through its ancestors that has a T handler.
		static GameObject GetHandler<T>(GameObject go) where T : class, IEventSystemHandler
		{
			for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
				if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
			return null;
		}

		static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> send) where T : class, IEventSystemHandler
		{
			GameObject target = GetHandler<T>(go);
			if (target != null) Execute(target, send);
			return target;
		}
	}

	public enum EventTriggerType { PointerDown, PointerUp, Drag, EndDrag }

	// The scene's bindings of an object's pointer and drag events: each entry's callback runs on its event.
	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		void Raise(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in triggers)
				if (entry.eventID == id) entry.callback.Invoke(eventData);
		}

		public virtual void OnPointerDown(PointerEventData eventData) { Raise(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp(PointerEventData eventData) { Raise(EventTriggerType.PointerUp, eventData); }
		public virtual void OnDrag(PointerEventData eventData) { Raise(EventTriggerType.Drag, eventData); }
		public virtual void OnEndDrag(PointerEventData eventData) { Raise(EventTriggerType.EndDrag, eventData); }
	}
}
