/*
 * Loads saved user settings, starts Facebook SDK initialization and reads the device model.
 * ScreenTest is loaded only from the Facebook init callback.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Initializer : MonoBehaviour {
    void Start() {
        QUAVITIAPref.LoadUserSettings();

        // init fb sdk
        FB.Init(OnInitComplete, OnHide);
        AnalyticsManager.instance.GetDeviceModel();
    }

    /// <summary>
    /// Unity visibility changes reported by the SDK are ignored.
    /// </summary>
    private void OnHide(bool isUnityShown) { }
    private void OnInitComplete() { SceneManager.LoadScene("ScreenTest"); }

    void Update() { }
}
