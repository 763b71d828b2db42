/*
 * Sets this object's TrailRenderer sorting order to 10 at start.
 */
using UnityEngine;

public class TrailHarap : MonoBehaviour {

    private void Start()
    {
        GetComponent<TrailRenderer>().sortingOrder = 10;
    }
}
