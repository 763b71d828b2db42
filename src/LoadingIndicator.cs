/*
 * Shows a spinning image while a shared static flag is set: Begin and Finish toggle it from
 * anywhere, and each frame Update syncs the image's visibility to the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingIndicator : MonoBehaviour {
    public Image indicatorImage;
    public static bool isLoading;

    public static void Begin() {
        isLoading = true;
    }

    public static void Finish() {
        isLoading = false;
    }

    public void Show() {
        indicatorImage.gameObject.SetActive(true);
    }

    public void Hide() {
        indicatorImage.gameObject.SetActive(false);
    }
    
    private void Update() {
        if (isLoading) {
            if (indicatorImage.gameObject.activeInHierarchy == false) {
                Show();
            }

            // Turns about the negative z axis at 1000 degrees per second, about 16.7 degrees per
            // frame at 60 fps.
            indicatorImage.transform.Rotate(Vector3.back * Time.deltaTime * 1000);
        } else {
            if (indicatorImage.gameObject.activeInHierarchy == true) {
                Hide();
            }
        }
    }
}
