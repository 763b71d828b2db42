/*
 * Exposes the last-awakened instance through the static Instance property; LaunchNemesisApp logs a
 * message and calls Nemesis.startNemesisApp.
 */
using UnityEngine;

public class NemesisButton : MonoBehaviour
{
    private static NemesisButton instance = null;

    public static NemesisButton Instance
    { get { return instance; } }

    private void Awake()
    {
        instance = this;
    }

    public void LaunchNemesisApp()
    {
        print("WOW");
        Nemesis.startNemesisApp();
    }
}
