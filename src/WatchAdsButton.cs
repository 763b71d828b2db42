/*
 * Gives a button an OnClick handler, which takes no action when called.
 */
using UnityEngine;
public class WatchAdsButton : MonoBehaviour
{
    public void OnClick()
    {
    }
}
