/*
 * Spins a loading icon clockwise by 5 degrees per frame, so its speed follows the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingIconController : MonoBehaviour
{
	RectTransform rt;
	void OnEnable()
	{
		rt = GetComponent<RectTransform>();
		// Resets the rotation on each enable so every spin starts from upright.
		rt.rotation = Quaternion.identity;
	}

	void Update()
	{
		rt.Rotate (new Vector3(0, 0, 1), -5);
	}
}
