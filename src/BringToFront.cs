/*
 * Moves its object to the end of its parent's children whenever enabled, drawing it above its UI
 * siblings.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour {

	void OnEnable () {
		transform.SetAsLastSibling();
	}
	
}
