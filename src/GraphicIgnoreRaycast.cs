/*
 * Lets raycasts hit this graphic only while interactable is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
{
	public bool interactable = false;

	public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
	{
		return interactable;
	}
}
