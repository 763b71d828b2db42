/*
 * Shows or hides its own GameObject as a window.
 */
using UnityEngine;

public class ResetWindow : MonoBehaviour {
	public void ShowResetWindow(){
		gameObject.SetActive (true);
	}

	public void HideResetWindow(){
		gameObject.SetActive (false);
	}
}
