/*
 * Deactivates its own GameObject on Awake, so it starts hidden.
 */
using UnityEngine;

public class DeactivateMe : MonoBehaviour {

	void Awake(){
		gameObject.SetActive(false);
	}
}
