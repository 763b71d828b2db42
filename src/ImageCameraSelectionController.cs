/*
 * Shows or hides the holder object, and Awake stores the latest instance so other scripts can call
 * it statically.
 */
using UnityEngine;

public class ImageCameraSelectionController : MonoBehaviour
{

	public GameObject holder;

	private static ImageCameraSelectionController instance = null;
	public static ImageCameraSelectionController Instance {
		get {
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void Show()
	{
		holder.SetActive(true);
	}

	public void Hide()
	{
		holder.SetActive(false);
	}
}
