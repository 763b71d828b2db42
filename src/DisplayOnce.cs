/*
 * Shows the object only the first time any instance is enabled.
 */
using UnityEngine;

public class DisplayOnce : MonoBehaviour {

    public static bool isShown = false;

    void OnEnable()
    {
        if (isShown)
        {
            gameObject.SetActive(false);
        }
        isShown = true;
    }
}
