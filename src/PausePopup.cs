/*
 * Controls the pause overlay through a static reference to the first PausePopup, so other code can
 * show, close or query it and toggle the time-out button. Static methods other than ShowPanel and
 * ClosePanel expect an instance to have woken. TimeOut spends one time-out, flags the screen
 * manager, plays a whistle and loads TimeOutScene after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PausePopup : MonoBehaviour {

    static PausePopup instance = null;

    void Awake () {
        // Only the first PausePopup to wake is kept as instance. Every Awake then closes that
        // instance's panel and re-enables the lineup camera.
        if (instance == null) {
            instance = this;
        }
        ClosePanel();
    }

    public GameObject pauseBGPanel;
    public Button timeOutButton;
    public Text timeOutRemainingText;

    public UnityEvent continueEvent;

    public static void UpdateTimeOutRemainingText()
    {
        // Writes BSGameManager.TimeOutRemaining into the label, so a value of 2 shows as "Time
        // out: 2".
        instance.timeOutRemainingText.text = string.Format("Time out: {0}", BSGameManager.TimeOutRemaining);
    }

    public static void ShowPanel()
    {
        if (instance) {
            instance.pauseBGPanel.SetActive(true);
        }
    }

    public static void ClosePanel()
    {
        if (instance) {
            instance.pauseBGPanel.SetActive(false);
            AvatarLineup.WillEnableCamera(true);
        }
    }

    public static bool IsActive()
    {
        return instance.pauseBGPanel.activeInHierarchy;
    }

    public static void EnableTimeOutButton()
    {
        instance.timeOutButton.interactable = true;
    }

    public static void DisableTimeOutButton()
    {
        instance.timeOutButton.interactable = false;
    }

    public void ShowPause()
    {
        pauseBGPanel.SetActive(true);
    }

    public void ClosePause()
    {
        pauseBGPanel.SetActive(false);
        AvatarLineup.WillEnableCamera(true);
        // Unlike static ClosePanel, this also notifies continueEvent listeners.
        if (continueEvent != null) continueEvent.Invoke();
    }

    public void ShowSettings()
    {
        SettingsPanel.Show(true);
    }

    /// <summary>
    /// Never cleared in this class, so each PausePopup allows only one time-out.
    /// </summary>
    bool isTimeOutClicked;

	public void TimeOut () {
		// The flag blocks repeat clicks during the delay, so one time-out is spent per click, and
		// none is taken when none is left.
		if (!isTimeOutClicked && BSGameManager.TimeOutRemaining > 0) {
			isTimeOutClicked = true;
			BSGameManager.TimeOutRemaining--;
			ScreenManagerSingleton.Instance.isTimeOut = true;
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_whistle,1,false);

			StartCoroutine (DelayTimeoutSceneLoad());
		}
	}

	IEnumerator DelayTimeoutSceneLoad()
	{
		// Waits 1.5 seconds after the whistle starts before asking SceneLoader for TimeOutScene.
		yield return new WaitForSeconds (1.5f);
		SceneLoader.LoadScene ("TimeOutScene");
	}

}
