/*
 * Scroll handler that logs the horizontal scroll position it receives.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamScrollViewEvent : MonoBehaviour {

	public TeamScrollViewEvent() {
	}

  public void OnScroll(Vector2 pos) {
    ScrollRect theRect = GetComponent<ScrollRect>();
    Debug.Log ("scrolled x:"+pos.x);
  }
}
