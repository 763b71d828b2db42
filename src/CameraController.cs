/*
 * Clamps the camera's view to a world-space rectangle and draws the current view's edges as editor
 * gizmos. Both methods map the bottom-left and top-right screen corners of Camera.main into world
 * space. The clamp then moves this object's transform by however far an edge overshoots.
 */
using UnityEngine;

[RequireComponent (typeof (Camera))]
public class CameraController : MonoBehaviour
{
	/// <summary>
	/// World-space limits that the visible area of the view should stay inside.
	/// </summary>
	public Rect scrollBounds;

	void Start()
	{
		
	}

	void OnDrawGizmos()
	{
		Camera cam = Camera.main;
		Vector3 bottomLeft = cam.ScreenToWorldPoint(new Vector3(0, 0));
		Vector3 topRight = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, cam.pixelHeight));
		Gizmos.color = Color.green;
		Gizmos.DrawLine(new Vector3(bottomLeft.x, bottomLeft.y), new Vector3(topRight.x, bottomLeft.y));
		Gizmos.DrawLine(new Vector3(bottomLeft.x, bottomLeft.y), new Vector3(bottomLeft.x, topRight.y));
		Gizmos.DrawLine(new Vector3(bottomLeft.x, topRight.y), new Vector3(topRight.x, topRight.y));
		Gizmos.DrawLine(new Vector3(topRight.x, bottomLeft.y), new Vector3(topRight.x, topRight.y));
	}

	/// <summary>
	/// Each axis corrects only one side. For example, if bottomLeft.x is -12 and xMin is -10, the
	/// transform moves +2 in x. When the view is wider than the bounds, pulling the left edge in
	/// can leave the right edge outside.
	/// </summary>
	void LimitCameraPositioning()
	{
		Camera cam = Camera.main;
		Vector3 bottomLeft = cam.ScreenToWorldPoint(new Vector3(0, 0));
		Vector3 topRight = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, cam.pixelHeight));

		if (bottomLeft.x < scrollBounds.xMin)
		{
			transform.position += new Vector3(scrollBounds.xMin - bottomLeft.x, 0);
		}
		else if (topRight.x > scrollBounds.xMax)
		{
			transform.position -= new Vector3(topRight.x - scrollBounds.xMax, 0);
		}

		if (bottomLeft.y < scrollBounds.yMin)
		{
			transform.position += new Vector3(0, scrollBounds.yMin - bottomLeft.y);
		}
		else if (topRight.y > scrollBounds.yMax)
		{
			transform.position -= new Vector3(0, topRight.y - scrollBounds.yMax);
		}
	}
}
