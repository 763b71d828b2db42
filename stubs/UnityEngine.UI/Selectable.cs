// Stand-in for Unity's UI module (UnityEngine.UI / EventSystems / Events): Selectable and the controls (Button, Toggle, Slider, Scrollbar, InputField) with their events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// There is no fadeDuration or selectedColor in this stub's ColorBlock; Unity's ColorBlock has
	/// both.
	/// </summary>
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier;

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color(1f, 1f, 1f, 1f), highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
					pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
					colorMultiplier = 1f
				};
			}
		}
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		[SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField] bool m_Interactable = true;
		protected bool isPointerDown;

		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		/// <summary>
		/// This only reads the field, unlike Unity, which also returns false when a parent
		/// CanvasGroup blocks interaction.
		/// </summary>
		public virtual bool IsInteractable() { return m_Interactable; }

		public virtual void OnPointerDown(PointerEventData eventData) { isPointerDown = true; }
		public virtual void OnPointerUp(PointerEventData eventData) { isPointerDown = false; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// Any pointer button clicks here, unlike Unity's Button, which reacts only to the left
			// button.
			if (IsActive() && IsInteractable()) m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;

		// Setting a new value fires onValueChanged.
		public bool isOn
		{
			get { return m_IsOn; }
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(m_IsOn); }
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// As with Button, no button check is made, unlike Unity's Toggle, which ignores all
			// but the left button; there is no ToggleGroup either.
			if (IsActive() && IsInteractable()) isOn = !isOn;
		}
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public float minValue { get { return m_MinValue; } set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value); } }

		// Clamped to minValue..maxValue (rounded with wholeNumbers); a change fires onValueChanged.
		public virtual float value { get { return m_Value; } set { Set(value); } }

		void Set(float input)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			m_OnValueChanged.Invoke(v);
		}

		// A press jumps the value to the pointer's place along the slider's rect (left = min, right = max).
		public override void OnPointerDown(PointerEventData eventData)
		{
			base.OnPointerDown(eventData);
			if (!IsActive() || !IsInteractable()) return;
			var corners = new Vector3[4];
			((RectTransform)transform).GetWorldCorners(corners);
			float width = corners[2].x - corners[0].x;
			// The pointer's x is measured against the slider's own world corners, with no camera
			// conversion and no direction, unlike Unity, which maps it through the event camera
			// into the handle or fill area.
			if (width > 0) value = Mathf.Lerp(m_MinValue, m_MaxValue, (eventData.position.x - corners[0].x) / width);
		}
	}

	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }

		[SerializeField] float m_Value;
		[SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();

		public ScrollEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		// Kept within 0..1; a change fires onValueChanged.
		public float value
		{
			get { return m_Value; }
			set { float v = Mathf.Clamp01(value); if (m_Value == v) return; m_Value = v; m_OnValueChanged.Invoke(v); }
		}
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = string.Empty;

		/// <summary>
		/// Setting text here raises no event, unlike Unity's InputField, which invokes
		/// onValueChanged when the text changes.
		/// </summary>
		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}
}
