/*
 * Runs a free-coins popup whose entries (promotions for other apps, plus a share and a follow)
 * each grant a goal reward through UserModel. CheckContents runs on Start, when the popup is
 * shown, after each social click and on every focus change. On Android it rewards goals for apps
 * it finds installed, destroys the entry of each unlocked goal and, once all six goals are
 * unlocked, shows the no-offers panel. It then repositions the grid and restarts a wiggle of the
 * free-coin button, which TurnLeft and TurnRight drive by calling each other from DOTween
 * completion callbacks, with a pause in the ResetDelay coroutine.
 */
using Parse;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FreePopupController : MonoBehaviour
{
    [Header("Ask For Ratings")]
    public GameObject kalyeCrush;
    public GameObject juanSlashMan;
    public GameObject mustGoUp;
    public GameObject hararun;

    [Header("Social Get Coins")]
    public GameObject facebook;
    public GameObject twitter;

    [Header("Others")]
    public GameObject noOffers;
    public GameObject holder;

    [Header("Misc")]
    public GameObject closeButton;
    /// <summary>
    /// Reposition is called after entries are destroyed, so the remaining entries are laid out
    /// again.
    /// </summary>
    public UIGrid grid;
    public GameObject blackFade;
    public GameObject BlackBG;

    public Transform freeCoinButton;
    /// <summary>
    /// Counts half-swings of the wiggle since the last pause. TurnLeft and TurnRight raise it, and
    /// TurnRight resets it to 0 once it has reached maxCounter. CheckContents does not reset it, so
    /// a wiggle restarted mid-burst carries on from the current count.
    /// </summary>
    private int counter;
    /// <summary>
    /// With 6, the rotations go to +16, -16, +16, -16, +16, -16 and +16 (counter 1 to 7). TurnRight
    /// then sees 7, eases back to 0 and waits 6.5 seconds.
    /// </summary>
    public int maxCounter = 6;

    /// <summary>
    /// Only CheckContents clears this, once every goal is unlocked. TurnLeft and TurnRight test it,
    /// so the callback chain ends at its next step.
    /// </summary>
    public bool hasOffer = true;

    void Start ()
    {
        // Treats focus as gained, so entries for goals unlocked earlier are removed before the
        // popup first appears.
        CheckContents(true);
    }

    public void ShowFreePopUp()
    {
        BlackBG.SetActive(true);
        holder.SetActive(true);
        closeButton.SetActive(true);
        blackFade.SetActive(true);
        // Re-checking on open also restarts the wiggle from a clean tween state.
        CheckContents(true);
    }

    public void HideFreePopUp()
    {
        BlackBG.SetActive(false);
        holder.SetActive(false);
        closeButton.SetActive(false);
        blackFade.SetActive(false);
    }

    public void OnClickMustGoUp()
    {
        // An app already present is rewarded at once. Otherwise the store listing opens, and the
        // reward comes from CheckContents when focus returns after installing.
        if(IsAppInstalled("com.renrivik.mustgoup"))
        {
            UserModel.instance.RewardGoalViaCode("MustGoUpInstalled");
        }
        else
        {
            string url = "https://play.google.com/store/apps/details?id=com.renrivik.mustgoup&hl=en";
            Application.OpenURL(url);
        }
    }

    public void OnClickKalyeCrush()
    {
        if (IsAppInstalled("com.renrivik.kalyecrush"))
        {
            UserModel.instance.RewardGoalViaCode("KalyeCrushInstalled");
        }
        else
        {
            string url = "https://play.google.com/store/apps/details?id=com.renrivik.kalyecrush";
            Application.OpenURL(url);
        }
    }

    public void OnClickJuanSlashMan()
    {
        if (IsAppInstalled("com.ranidagames.juanslashman"))
        {
            // The key must match the string CheckContents tests, or the juanSlashMan entry is
            // never destroyed.
            UserModel.instance.RewardGoalViaCode("JuanSlasManInstalled");
        }
        else
        {
            string url = "https://play.google.com/store/apps/details?id=com.ranidagames.juanslashman";
            Application.OpenURL(url);
        }
    }

    public void OnClickHarurun()
    {
        // This package and the TsipBatoInstalled goal belong to the hararun entry.
        if (IsAppInstalled("com.renrivik.tsipbato"))
        {
            UserModel.instance.RewardGoalViaCode("TsipBatoInstalled");
        }
        else
        {
            string url = "https://play.google.com/store/apps/details?id=com.renrivik.tsipbato&hl=en";
            Application.OpenURL(url);
        }
    }

    public void OnClickFacebookShare()
    {
        // The goal is granted on click, and the following check destroys the facebook entry if the
        // goal is now unlocked.
        UserModel.instance.RewardGoalViaCode("FacebookShared");
        CheckContents(true);
    }

    public void OnClickTwitterFollow()
    {
        // Rewarding before opening the link means the goal is recorded even if the app loses focus
        // while the link opens.
        UserModel.instance.RewardGoalViaCode("TwitterFollowed");
        string url = "https://twitter.com/examplestudio";
        Application.OpenURL(url);
        CheckContents(true);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // When focus is lost, CheckContents skips the reward and destroy steps but still
        // repositions the grid and restarts the wiggle.
        CheckContents(focusStatus);
    }

    private void CheckContents(bool focusStatus)
    {
        if(focusStatus)
        {
            // Apps installed from the store links are picked up here when the player returns to
            // the game.
            if(Application.platform == RuntimePlatform.Android)
            {
                if (IsAppInstalled("com.renrivik.kalyecrush"))
                {
                    UserModel.instance.RewardGoalViaCode("KalyeCrushInstalled");
                }

                if (IsAppInstalled("com.renrivik.tsipbato"))
                {
                    UserModel.instance.RewardGoalViaCode("TsipBatoInstalled");
                }

                if (IsAppInstalled("com.ranidagames.juanslashman"))
                {
                    UserModel.instance.RewardGoalViaCode("JuanSlasManInstalled");
                }

                if (IsAppInstalled("com.renrivik.mustgoup"))
                {
                    UserModel.instance.RewardGoalViaCode("MustGoUpInstalled");
                }
            }

            // Entries are destroyed rather than hidden, so they cannot come back while this object
            // lives.
            if (UserModel.instance.unlockedGoals.IsUnlocked("FacebookShared"))
            {
                Destroy(facebook);
            }

            if (UserModel.instance.unlockedGoals.IsUnlocked("TwitterFollowed"))
            {
                Destroy(twitter);
            }

            if (UserModel.instance.unlockedGoals.IsUnlocked("KalyeCrushInstalled"))
            {
                Destroy(kalyeCrush);
            }

            if (UserModel.instance.unlockedGoals.IsUnlocked("TsipBatoInstalled"))
            {
                Destroy(hararun);
            }

            if (UserModel.instance.unlockedGoals.IsUnlocked("JuanSlasManInstalled"))
            {
                Destroy(juanSlashMan);
            }

            if (UserModel.instance.unlockedGoals.IsUnlocked("MustGoUpInstalled"))
            {
                Destroy(mustGoUp);
            }

            // Needs all six goals. hasOffer becomes false and the button is set straight, so the
            // TurnLeft call below returns at once.
            if (
                UserModel.instance.unlockedGoals.IsUnlocked("FacebookShared") &&
                UserModel.instance.unlockedGoals.IsUnlocked("TwitterFollowed") &&
                UserModel.instance.unlockedGoals.IsUnlocked("KalyeCrushInstalled") &&
                UserModel.instance.unlockedGoals.IsUnlocked("JuanSlasManInstalled") &&
                UserModel.instance.unlockedGoals.IsUnlocked("MustGoUpInstalled") &&
                UserModel.instance.unlockedGoals.IsUnlocked("TsipBatoInstalled")
                )
            {
                noOffers.gameObject.SetActive(true);
                hasOffer = false;
                freeCoinButton.localRotation = Quaternion.identity;
            }

        }

        grid.Reposition();
        // Kills every DOTween tween, not just the wiggle, and a pending ResetDelay, so repeated
        // calls do not stack wiggle chains before TurnLeft starts a new one.
        DOTween.KillAll();
        StopAllCoroutines();
        TurnLeft();
    }

    public bool IsAppInstalled(string bundleID)
    {
        // Returning early off Android avoids AndroidJavaClass, which needs the Android runtime.
        if (Application.platform != RuntimePlatform.Android) return false;
        // The PackageManager is reached through the activity of the Unity player.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        try
        {
            // Android returns null for a package it cannot launch, so an installed app without a
            // launcher activity counts as not installed. A thrown exception is logged and also
            // yields false.
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }catch(Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }

        // The Java references are released after the lookup. The intent is released only once it
        // has been checked for null.
        unityPlayer.Dispose();
        currentActivity.Dispose();
        packageManager.Dispose();
        if (launchIntent == null)
            return false;
        else
        {
            launchIntent.Dispose();
            return true;
        }
    }

    private void TurnLeft()
    {
        if (!hasOffer)
            return;

        counter++;
        // Rotates to +16 degrees over 0.2 seconds at constant speed and hands over to TurnRight
        // when done.
        freeCoinButton.DOLocalRotate(new Vector3(0f, 0f, 16f), .2f)
            .OnComplete(TurnRight)
            .SetEase(Ease.Linear);
    }

    private void TurnRight()
    {
        if (!hasOffer)
            return;

        // Below maxCounter the swing continues to -16 degrees; otherwise the pause branch runs.
        if (counter < maxCounter)
        {
            counter++;
            freeCoinButton.DOLocalRotate(new Vector3(0f, 0f, -16f), .2f)
            .OnComplete(TurnLeft)
            .SetEase(Ease.Linear);
        }
        else
        {
            counter = 0;
            freeCoinButton.DOLocalRotate(new Vector3(0f, 0f, 0f), .2f)
            .SetEase(Ease.Linear);
            // After a pause, only ResetDelay continues the chain, and CheckContents can stop it
            // with StopAllCoroutines.
            StartCoroutine(ResetDelay());
        }
    }

    private IEnumerator ResetDelay()
    {
        // The 6.5-second pause comes before the next burst starts.
        yield return new WaitForSeconds(6.5f);

        TurnLeft();
    }
}
