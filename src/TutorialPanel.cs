/*
 * Steps through tutorial pages one at a time, then resets BSGameManager and loads the Test_101
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPanel : MonoBehaviour {

    public GameObject panel;
    public GameObject[] pages;

    int currentIndex;

    bool shouldMoveToGame;

    public GameObject[] versusHideObjects;

    void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Requires at least one page. With shouldMoveToGame set, the versus objects are hidden first.
    /// </summary>
    public void ShowTutorial(bool shouldMoveToGame = false) {
        this.shouldMoveToGame = shouldMoveToGame;

        if (shouldMoveToGame) {
            VersusHideObjects();
        }

        panel.SetActive(true);
        pages[0].SetActive(true);
    }

    void VersusHideObjects() {
        foreach (GameObject hideObject in versusHideObjects) {
            hideObject.SetActive(false);
        }
    }

    public void HideTutorial() {
        BSGameManager.Reset();
        SceneLoader.LoadScene("Test_101");
    }

    public void TapToContinue() {

        Debug.Log("TAP!");

        // With 3 pages, the first two taps show pages 1 and 2, and the third passes the end;
        // either branch then resets BSGameManager and loads Test_101.
        pages[currentIndex].SetActive(false);
        currentIndex++;

        if (currentIndex >= pages.Length) {
            if (shouldMoveToGame) {
                BSGameManager.Reset();
                SceneLoader.LoadScene("Test_101");
            } else {
                HideTutorial();
            }
        } else {
            pages[currentIndex].SetActive(true);
        }
    }
}
