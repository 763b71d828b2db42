/*
 * Lets the user move, rotate and resize a picture and resize a circle outline with mouse or touch.
 * Update clamps the picture's position first, runs a two-finger pinch on the scale, and sends
 * single-pointer phases to ProcessInput. ProcessInput raycasts, records start values on Began and
 * applies drag, rotation or outline scaling on Moved. Public Enable/Disable methods switch the
 * modes on and off. Input stops once stopDragging is set, and while
 * SaveCore.IsFinishedPersonalizing is true.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FacePersonalization
{
	public class ScreenTouchController : MonoBehaviour
	{
		private enum InputPhase
		{
			Began,
			Moved,
			Ended
		}

		private static ScreenTouchController instance = null;
		public static ScreenTouchController Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Widens the limits in the outline scaling methods: a size has to pass the maximum plus
		/// this, or drop below the minimum minus this, before it snaps to the maximum or the
		/// minimum.
		/// </summary>
		public float scaleMultiplier = 1f;
		public float perspectiveZoomSpeed = 0.5f;
		/// <summary>
		/// Multiplies pixels of finger-spread change into scale change in the pinch zoom in Update.
		/// </summary>
		public float orthoZoomSpeed = 0.5f;

		public CMPTextTweenController cmpTextTweenController;

		/// <summary>
		/// Raycast masks. A press whose ray hits anything on layermaskUI does not start a drag, so
		/// presses on handles can scale without moving the picture.
		/// </summary>
		public LayerMask layermask;
		public LayerMask layermaskUI;

		// Touch input
		private Touch touch;

		// Pictures hit
		private RaycastHit2D pictureHit;
		private RaycastHit2D uiHit;

		// Starting point of Dragging
		private Vector2 initialInputPosition;
		/// <summary>
		/// Pointer and picture positions at the press. Drag adds the pointer's total travel since
		/// the press to these, rather than per-frame deltas, so small errors don't add up.
		/// </summary>
		private Vector2 initialPicturePosition;

		// Check if it is ok to drag
		private bool isOkToDrag;

		// For assigning the objects
		private Transform pictureTransform;

		// Check if it is draggable
		public bool isDrag;
		public bool isDragRotate;
		public bool isScaleXLeft;
		public bool isScaleXRight;
		public bool isScaleYUp;
		public bool isScaleYDown;

		// Get the circle outline object
		public Transform circleOutlineObject;

		// Editable picture
		public Transform picture;
		/// <summary>
		/// Set by InitializeDragRotate on each press and read by DragRotate, so the pivot stays at
		/// the picture's screen position as it was at the press.
		/// </summary>
		private Vector3 screenPos;
		private float angleOffset;

		// For scale buttons
		public float initialScaleXButtonPositionLeft;
		/// <summary>
		/// Button edges and outline size captured on the first press of a gesture. The outline
		/// scaling methods measure pointer travel from these edges and multiply these sizes.
		/// </summary>
		public float initialScaleXButtonPositionRight;
		public float initialScaleYButtonPositionUp;
		public float initialScaleYButtonPositionDown;
		public Transform buttonXLeft;
		public Transform buttonXRight;
		public Transform buttonYUp;
		public Transform buttonYDown;
		public float currentWidth;
		public float currenctHeight;
		/// <summary>
		/// True from a press until release. It keeps the baselines fixed for the whole gesture and
		/// lets Moved run the outline scaling methods.
		/// </summary>
		public bool isOkToScale;
		public Vector2 minimumScaleSize;
		public Vector2 maximumScaleSize;

		/// <summary>
		/// Once true, Update returns before any input handling. Nothing in this class sets it back
		/// to false.
		/// </summary>
		public bool stopDragging;

		private bool isScaleUp;
		private bool isScaleDown;

		Vector2 finger1Pos;
		Vector2 finger2Pos;

		private bool finger1On;
		private bool finger2On;

		float distanceBetweenTouch;
		/// <summary>
		/// Also written by the pinch in Update when the second finger begins, so both pinch paths
		/// share the same base scale.
		/// </summary>
		Vector2 initialScale;

		Vector2 touch1Pos;
		Vector2 touch2Pos;

		public Text touchCountTExt;

		float pinchScaleOffset = 1f;
		float appliedPinchScaleOffset;

		/// <summary>
		/// Turns the two corners of scrollBounds, given in screen pixels, into world points through
		/// the main camera and draws the rectangle in red in the editor.
		/// </summary>
		void OnDrawGizmos()
		{
			Camera camera = Camera.main;
			Vector3 bl = camera.ScreenToWorldPoint(new Vector3(scrollBounds.xMin, scrollBounds.yMin));
			Vector3 tr = camera.ScreenToWorldPoint(new Vector3(scrollBounds.xMax, scrollBounds.yMax));

			Gizmos.color = Color.red;

			Gizmos.DrawLine(new Vector3(bl.x, bl.y), new Vector3(tr.x, bl.y));
			Gizmos.DrawLine(new Vector3(bl.x, bl.y), new Vector3(bl.x, tr.y));
			Gizmos.DrawLine(new Vector3(bl.x, tr.y), new Vector3(tr.x, tr.y));
			Gizmos.DrawLine(new Vector3(tr.x, bl.y), new Vector3(tr.x, tr.y));
		}

		public Rect scrollBounds;

		#region Enable/Disable functions
		public void EnableDrag()
		{
			isDrag = true;
		}

		public void DisableDrag()
		{
			isDrag = false;
		}

		public void EnableDragRotate()
		{
			isDragRotate = true;
		}

		public void DisableDragRotate()
		{
			isDragRotate = false;
		}

		/// <summary>
		/// Has no effect while the text tween reports that it is animating.
		/// </summary>
		public void StopDragging()
		{
			if (CMPTextTweenController.Instance.isAnimating == true)
				return;

			stopDragging = true;
		}

		public void EnableScaleUp()
		{
			isScaleUp = true;
		}

		public void DisableScaleUp()
		{
			isScaleUp = false;
		}

		public void EnableScaleDown()
		{
			isScaleDown = true;
		}

		public void DisableScaleDown()
		{
			isScaleDown = false;
		}

		/// <summary>
		/// Stores the outline that ScaleXLeft resizes. The next press also measures this transform
		/// for its baseline width and height.
		/// </summary>
		public void EnableScaleXLeft(Transform circleOutlineObject)
		{
			this.circleOutlineObject = circleOutlineObject;
			isScaleXLeft = true;
		}

		public void DisableScaleXLeft()
		{
			isScaleXLeft = false;
		}

		public void EnableScaleXRight(Transform circleOutlineObject)
		{
			this.circleOutlineObject = circleOutlineObject;
			isScaleXRight = true;
		}

		public void DisableScaleXRight()
		{
			isScaleXRight = false;
		}

		public void EnableScaleYUp(Transform circleOutlineObject)
		{
			this.circleOutlineObject = circleOutlineObject;
			isScaleYUp = true;
		}

		public void DisableScaleYUp()
		{
			isScaleYUp = false;
		}

		public void EnableScaleYDown(Transform circleOutlineObject)
		{
			this.circleOutlineObject = circleOutlineObject;
			isScaleYDown = true;
		}

		public void DisableScaleYDown()
		{
			isScaleYDown = false;
		}
		#endregion Enable/Disable functions

		void Update()
		{
			// Clamping runs first. On a frame that had to clamp, all input but a release is
			// skipped, so the picture rests at the edge and a drag still ends.
			if (LimitPicturePositioning() && !Input.GetMouseButtonUp(0))
				return;

			if (stopDragging == true)
				return;

			// One or More touches
			for (int i = Input.touchCount - 1; i >= 0; i--)
			{
                if (Input.touchCount == 1)
                {
					touch = Input.GetTouch(i);

					if (touch.phase == TouchPhase.Began)
					{
						ProcessInput(touch.position, InputPhase.Began);
					}
					else if (touch.phase == TouchPhase.Ended)
					{
						ProcessInput(touch.position, InputPhase.Ended);
					}
					else if (touch.phase == TouchPhase.Moved)
					{
						ProcessInput(touch.position, InputPhase.Moved);
					}
				}
			}

			// Pinch zoom. pinchScaleOffset accumulates the change in finger spread since the second
			// finger came down. Spreading 10 px at speed 0.5 gives a diff of -10, so pinchScaleOffset
			// rises by 5, and both axes become the scale at the pinch's start plus pinchScaleOffset
			// (x keeps a flip's sign), kept within LimitSize's 0.5 to 2.
			if (Input.touchCount == 2)
			{
				// Store both touches.
				Touch touchZero = Input.GetTouch(0);
				Touch touchOne = Input.GetTouch(1);

				// Rebasing when the second finger lands makes each new pinch start from the
				// picture's current scale rather than the scale of an earlier pinch.
				if (touchOne.phase == TouchPhase.Began)
				{
					initialScale = picture.localScale;
					pinchScaleOffset = 0f;
				}

				// Find the position in the previous frame of each touch.
				Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

				// Find the difference in the distances between each frame.
				float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

				pinchScaleOffset -= deltaMagnitudeDiff * orthoZoomSpeed;
				// With a base y scale of 1, the offset can go no lower than 0.5 - 1 = -0.5, and
				// the cap on the next line allows no more than 2 - 1 = 1.
				if (pinchScaleOffset <= 0.5f - initialScale.y)
				{
					pinchScaleOffset = 0.5f - initialScale.y;
				}

				appliedPinchScaleOffset = pinchScaleOffset = Mathf.Min(pinchScaleOffset, 2f - initialScale.y);

				// The bounds come from y only. x gets the same offset with its own sign, so a
				// flipped x of -1 becomes -1.5 when y goes from 1 to 1.5.
				picture.localScale = new Vector2(initialScale.x + Mathf.Sign(initialScale.x) * appliedPinchScaleOffset, initialScale.y + appliedPinchScaleOffset);
			}

			// Mouse down, up
			if (Input.touchCount <= 1)
            {
				if (Input.GetMouseButtonDown(0))
				{
					ProcessInput(Input.mousePosition, InputPhase.Began);
				}
				else if (Input.GetMouseButtonUp(0))
				{
					ProcessInput(Input.mousePosition, InputPhase.Ended);
				}
				else if (Input.GetMouseButton(0))
				{
					ProcessInput(Input.mousePosition, InputPhase.Moved);
				}
			}

			// While a scale button is held, the picture's rect grows or shrinks by one unit on
			// each axis every frame.
			if (isScaleUp)
			{
				ScaleUp();
			}

			if (isScaleDown)
			{
				ScaleDown();
			}
		}

		#region PROCESS INPUTS
		/// <summary>
		/// Drops z so that mouse and touch positions both reach the two-argument handler.
		/// </summary>
		void ProcessInput(Vector3 inputPosition, InputPhase phase)
		{
			ProcessInput(new Vector2(inputPosition.x, inputPosition.y), phase);
		}

		void ProcessInput(Vector3 inputPosition, InputPhase phase, int touchIndex)
		{
			ProcessInput(new Vector2(inputPosition.x, inputPosition.y), phase, touchIndex);
        }

		/// <summary>
		/// Tracks two fingers by index. Began stores each finger and the spread between them. Moved
		/// changes both axes by 0.002 per pixel of spread change while both fingers are down; a
		/// spread growing from 100 to 150 adds 0.1.
		/// </summary>
		void ProcessInput(Vector2 inputPosition, InputPhase phase, int touchIndex)
		{
			Ray ray = Camera.main.ScreenPointToRay(inputPosition);

			pictureHit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, layermask);
			uiHit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, layermaskUI);

			if (phase == InputPhase.Began)
			{
				if (touchIndex == 0)
				{
					finger1Pos = inputPosition;
					finger1On = true;
				}

				if (touchIndex == 1)
				{
					finger2Pos = inputPosition;
					finger2On = true;
				}

				distanceBetweenTouch = Vector2.Distance(finger1Pos, finger2Pos);
				initialScale = picture.localScale;
			}
			else if (phase == InputPhase.Ended)
			{
				finger1On = false;
				finger2On = false;
			}
			else if (phase == InputPhase.Moved)
			{
				if (touchIndex == 0)
				{
					touch1Pos = inputPosition;
				}

				if (touchIndex == 1)
				{
					touch2Pos = inputPosition;
				}

				float distance = Vector2.Distance(touch1Pos, touch2Pos);
				float scaleFinal = (distance - distanceBetweenTouch) * 0.002f;

				// Do pinch scaling here...
				if (finger1On && finger2On)
				{
					// The scale is written only when LimitSize made no correction. After a
					// correction, the snapped value stays.
					if (!LimitSize())
					{
						picture.localScale = new Vector2(initialScale.x + scaleFinal, initialScale.y + scaleFinal);
					}
					else
					{
						scaleFinal = 0;
					}
				}
			}
		}

		/// <summary>
		/// Handles one pointer. Both raycasts run before the finished check, so pictureHit and
		/// uiHit stay current even while editing is locked.
		/// </summary>
		void ProcessInput(Vector2 inputPosition, InputPhase phase)
		{
			Ray ray = Camera.main.ScreenPointToRay(inputPosition);

			pictureHit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, layermask);
			uiHit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, layermaskUI);

			// TakeScreenShot sets this while a final capture is saved and clears it after the
			// image has loaded, so the picture can't change in between.
			if (SaveCore.IsFinishedPersonalizing)
				return;

			if (phase == InputPhase.Began)
			{
				initialInputPosition = inputPosition;

				// Only a press that misses the UI layer arms a drag. It also turns isDrag back on.
				if (!uiHit)
				{
					pictureTransform = picture.transform;
					picture = pictureTransform;

					initialPicturePosition = picture.transform.localPosition;

					isOkToDrag = true;

					isDrag = true;
				}

				if (isDragRotate == true)
				{
					InitializeDragRotate();
				}

				// circleOutlineObject and the four button transforms must be assigned before the
				// first press, because they are read here.
				if (isOkToScale == false)
				{
					initialScaleXButtonPositionLeft = buttonXLeft.position.x;
					initialScaleXButtonPositionRight = buttonXRight.position.x;
					initialScaleYButtonPositionUp = buttonYUp.position.y;
					initialScaleYButtonPositionDown = buttonYDown.position.y;

					RectTransform outlineRect = circleOutlineObject.GetComponent<RectTransform>();

					currentWidth = outlineRect.rect.width;
					currenctHeight = outlineRect.rect.height;

					isOkToScale = true;
				}
			}
			else if (phase == InputPhase.Ended)
			{
				// Clearing isOkToScale makes the next press take fresh baselines from the outline
				// as it was resized.
				isOkToDrag = false;
				isOkToScale = false;
			}
			else if (phase == InputPhase.Moved)
			{
				if (isOkToDrag == true)
				{
					// Clamps before dragging. A frame that needed a clamp keeps the clamped
					// position and skips the drag.
					if (LimitPicturePositioning() == false)
					{
						if (isDrag == true)
						{
							Drag(inputPosition);
						}
					}
					else
					{
						// Assigning a Vector2 sets the local z to 0 and leaves x and y as they
						// were.
						picture.transform.localPosition =
							new Vector2(picture.transform.localPosition.x,
											picture.transform.localPosition.y);
					}
				}

				// Rotation runs whether or not the press landed on UI.
				if (isDragRotate == true)
				{
					DragRotate();
				}

				if (isOkToScale == true)
				{
					if (isScaleXLeft == true)
					{
						ScaleXLeft(inputPosition);
					}

					if (isScaleXRight == true)
					{
						ScaleXRight(inputPosition);
					}

					if (isScaleYUp == true)
					{
						ScaleYUp(inputPosition);
					}

					if (isScaleYDown == true)
					{
						ScaleYDown(inputPosition);
					}
				}
			}
		}
		#endregion Process Inputs

		/// <summary>
		/// Returns true when it had to snap. Only x is tested: below 0.5 or above 2, both axes are
		/// set to that bound.
		/// </summary>
		bool LimitSize()
		{
			bool isEditing = false;

			if (picture.localScale.x < 0.5f)
			{
				picture.localScale = new Vector2(0.5f, 0.5f);

				isEditing = true;
			}

			if (picture.localScale.x > 2f)
			{
				picture.localScale = new Vector2(2f, 2f);

				isEditing = true;
			}

			return isEditing;
		}

		/// <summary>
		/// Clamps the local position to x in -318..312 and y in -141..140, and returns true if any
		/// axis was moved. For example, (400, 0) becomes (312, 0) and the result is true.
		/// </summary>
		bool LimitPicturePositioning()
		{
			bool isEditing = false;

			if (picture.localPosition.x < -318f)
			{
				picture.localPosition =
						new Vector2(-318f,
						picture.localPosition.y);

				isEditing = true;
			}

			if (picture.localPosition.x > 312f)
			{
				picture.localPosition =
						new Vector2(312f,
						picture.localPosition.y);

				isEditing = true;
			}

			if (picture.localPosition.y < -141f)
			{
				picture.localPosition =
						new Vector2(picture.localPosition.x,
						-141f);

				isEditing = true;
			}

			if (picture.localPosition.y > 140f)
			{
				picture.localPosition =
						new Vector2(picture.localPosition.x,
						140f);

				isEditing = true;
			}

			return isEditing;
		}

		/// <summary>
		/// angleOffset is the picture's facing angle minus the pointer's angle around the picture's
		/// screen point. Facing 30 degrees with the pointer at 90 gives -60; a later pointer angle
		/// of 120 then turns the picture to 60.
		/// </summary>
		void InitializeDragRotate()
		{
			screenPos = Camera.main.WorldToScreenPoint(picture.position);
			Vector3 vec = Input.mousePosition - screenPos;
			angleOffset = (Mathf.Atan2(picture.right.y, picture.right.x) - Mathf.Atan2(vec.y, vec.x)) * Mathf.Rad2Deg;
		}

		/// <summary>
		/// Reads Input.mousePosition directly rather than the position passed to ProcessInput.
		/// </summary>
		void DragRotate()
		{
			Vector3 vec = Input.mousePosition - screenPos;
			float angle = Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg;
			picture.transform.eulerAngles = new Vector3(0, 0, angle + angleOffset);
		}

		/// <summary>
		/// A press at (100, 200) with the picture at (10, 0), followed by a pointer at (130, 180),
		/// places the picture at (40, -20). Screen pixels are used as local units.
		/// </summary>
		void Drag(Vector2 inputPosition)
		{
			float changeInInputPositionX = inputPosition.x - initialInputPosition.x;
			float changeInInputPositionY = inputPosition.y - initialInputPosition.y;

			float distance = Vector2.Distance(inputPosition, initialInputPosition);

			Vector2 dragRoute = new Vector2(changeInInputPositionX, changeInInputPositionY);

			Vector2 newPosition = new Vector2(dragRoute.x + initialPicturePosition.x, dragRoute.y + initialPicturePosition.y);

			picture.localPosition = newPosition;
		}

		/// <summary>
		/// The width factor is 1 plus how far the pointer's world x has moved left of the button's
		/// start. With the button starting at -2 and the pointer at -2.5, the factor is 1.5, so a
		/// 200-wide outline becomes 300. The height stays the outline's current height.
		/// </summary>
		public void ScaleXLeft(Vector2 inputPosition)
		{
			Vector2 newInputPosition = inputPosition;

			float initialPosition = initialScaleXButtonPositionLeft;

			float newPosition = Camera.main.ScreenToWorldPoint(newInputPosition).x;

			float newPositionScale = (initialPosition - newPosition) + 1.0f;

			RectTransform circleRect = circleOutlineObject.GetComponent<RectTransform>();

			float finalScale = currentWidth * newPositionScale;

			if (finalScale > maximumScaleSize.x + scaleMultiplier)
				finalScale = maximumScaleSize.x;

			if (finalScale < minimumScaleSize.x - scaleMultiplier)
				finalScale = minimumScaleSize.x;

			Vector2 sizedDelta = new Vector2(finalScale, circleRect.rect.height);

			circleOutlineObject.GetComponent<RectTransform>().sizeDelta = sizedDelta;
		}

		/// <summary>
		/// Mirrors ScaleXLeft: moving right of the right button's start grows the width.
		/// </summary>
		public void ScaleXRight(Vector2 inputPosition)
		{
			Vector2 newInputPosition = inputPosition;

			float initialPosition = initialScaleXButtonPositionRight;

			float newPosition = Camera.main.ScreenToWorldPoint(newInputPosition).x;

			float newPositionScale = (newPosition - initialPosition) + 1.0f;

			RectTransform circleRect = circleOutlineObject.GetComponent<RectTransform>();

			float finalScale = currentWidth * newPositionScale;

			if (finalScale > maximumScaleSize.x + scaleMultiplier)
				finalScale = maximumScaleSize.x;

			if (finalScale < minimumScaleSize.x - scaleMultiplier)
				finalScale = minimumScaleSize.x;

            Vector2 sizedDelta = new Vector2(finalScale, circleRect.rect.height);

			circleOutlineObject.GetComponent<RectTransform>().sizeDelta = sizedDelta;
		}

		/// <summary>
		/// Moving above the top button's start grows the height. The width is kept.
		/// </summary>
		public void ScaleYUp(Vector2 inputPosition)
		{
			Vector2 newInputPosition = inputPosition;

			float initialPosition = initialScaleYButtonPositionUp;

			float newPosition = Camera.main.ScreenToWorldPoint(newInputPosition).y;

			float newPositionScale = (newPosition - initialPosition) + 1.0f;

			RectTransform circleRect = circleOutlineObject.GetComponent<RectTransform>();

			float finalScale = currenctHeight * newPositionScale;

			if (finalScale > maximumScaleSize.y + scaleMultiplier)
				finalScale = maximumScaleSize.y;

			if (finalScale < minimumScaleSize.y - scaleMultiplier)
				finalScale = minimumScaleSize.y;

            Vector2 sizedDelta = new Vector2(circleRect.rect.width, finalScale);

			circleOutlineObject.GetComponent<RectTransform>().sizeDelta = sizedDelta;
		}

		/// <summary>
		/// Moving below the bottom button's start grows the height. The width is kept.
		/// </summary>
		public void ScaleYDown(Vector2 inputPosition)
		{
			Vector2 newInputPosition = inputPosition;

			float initialPosition = initialScaleYButtonPositionDown;

			float newPosition = Camera.main.ScreenToWorldPoint(newInputPosition).y;

			float newPositionScale = (initialPosition - newPosition) + 1.0f;

			RectTransform circleRect = circleOutlineObject.GetComponent<RectTransform>();

			float finalScale = currenctHeight * newPositionScale;

			if (finalScale > maximumScaleSize.y + scaleMultiplier)
				finalScale = maximumScaleSize.y;

			if (finalScale < minimumScaleSize.y - scaleMultiplier)
				finalScale = minimumScaleSize.y;

            Vector2 sizedDelta = new Vector2(circleRect.rect.width, finalScale);

			circleOutlineObject.GetComponent<RectTransform>().sizeDelta = sizedDelta;
		}

		public void ScaleUp()
		{
			int scaleValue = 1;

			picture.GetComponent<RectTransform>().sizeDelta = new Vector2(picture.GetComponent<RectTransform>().rect.width + scaleValue, picture.GetComponent<RectTransform>().rect.height + scaleValue);
		}

		public void ScaleDown()
		{
			int scaleValue = 1;

			picture.GetComponent<RectTransform>().sizeDelta = new Vector2(picture.GetComponent<RectTransform>().rect.width - scaleValue, picture.GetComponent<RectTransform>().rect.height - scaleValue);
		}
	}
}
