/*
 * Each frame copies the toMirror transform's position, rect width and height, rotation and local
 * scale onto this object, so both stay visually matched.
 */
using UnityEngine;

public class MirrorPictureController : MonoBehaviour {

	public Transform toMirror;
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = toMirror.position;
		GetComponent<RectTransform>().sizeDelta = new Vector2(toMirror.GetComponent<RectTransform>().rect.width,toMirror.GetComponent<RectTransform>().rect.height);
		GetComponent<RectTransform>().rotation = toMirror.GetComponent<RectTransform>().rotation;
		transform.localScale = toMirror.transform.localScale;
	}
}
