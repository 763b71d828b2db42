/*
 * Receives scroll position changes but takes no action on them.
 */
using UnityEngine;

public class ScrollSnap : MonoBehaviour {
    public void ValueChanged(Vector2 vector) {
    }
}
