// Stand-in for InControl (Gallant Games): no controller is attached here, so the active device is one at rest; the touch controls are plain components.
using System;
using UnityEngine;

namespace InControl
{
	public class OneAxisInputControl
	{
		public bool IsPressed { get; private set; }
		public bool WasPressed { get; private set; }
		public bool WasReleased { get; private set; }
	}

	public class InputControl : OneAxisInputControl { }

	public class TwoAxisInputControl
	{
		public float X { get; private set; }
		public float Y { get; private set; }
	}

	public class InputDevice
	{
		public InputControl Action1 { get; } = new InputControl();
		public InputControl Action2 { get; } = new InputControl();
		public InputControl Action3 { get; } = new InputControl();
		public TwoAxisInputControl Direction { get; } = new TwoAxisInputControl();
		public bool MenuWasPressed { get; private set; }
	}

	public class InputManager
	{
		static readonly InputDevice device = new InputDevice();

		/// <summary>
		/// This is always the same device, and its controls never change because nothing here
		/// updates them; InControl switches to whichever device was used last.
		/// </summary>
		public static InputDevice ActiveDevice { get { return device; } }
	}

	[Serializable]
	public class TouchSprite
	{
		[SerializeField] Sprite idleSprite, busySprite;

		public Sprite IdleSprite { get { return idleSprite; } set { idleSprite = value; } }
		public Sprite BusySprite { get { return busySprite; } set { busySprite = value; } }
	}

	public abstract class TouchControl : MonoBehaviour
	{
		[SerializeField] Vector2 offset;

		public Vector2 Offset { get { return offset; } set { offset = value; } }
	}

	public class TouchButtonControl : TouchControl
	{
		public TouchSprite button = new TouchSprite();
	}

	public class TouchStickControl : TouchControl
	{
		public bool snapToInitialTouch = true;
		public float knobRange = 1f;
	}
}
