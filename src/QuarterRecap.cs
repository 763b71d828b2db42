/*
 * Shows the recap panel for the quarter just ended and, between quarters, may play an ad unless
 * the player has bought ad removal. UpdateInfo picks the panel by quarter number and also picks
 * the ad network: Unity Ads after the first quarter, AppLovin after the second, and none after the
 * third. Both ad paths set the shared ThankYouAdsChecker.hasWatchedAds flag, which marks the
 * player for the bonus coins.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DarkTonic.MasterAudio;
using UnityEngine.Advertisements;

public class QuarterRecap : MonoBehaviour
{
    public Image homeLogo;
    public Image awayLogo;
    public Image homePlayer1;
    public Image homePlayer2;
    public Image awayPlayer1;
    public Image awayPlayer2;

    public Text HomeScore;
    public Text AwayText;

    public Text homePlayer1Text;
    public Text homePlayer2Text;
    public Text awayPlayer1Text;
    public Text awayPlayer2Text;

    public int quarter;

    public GameObject[] quarterGO;

    /// <summary>
    /// Quarter 1 activates quarterGO[0], 2 activates quarterGO[1] and 3 activates quarterGO[2]; any
    /// other value does nothing, so quarterGO needs at least three entries.
    /// </summary>
    public void UpdateInfo(int quarter) {
        if (quarter == 1) {
            quarterGO[0].SetActive(true);
            ShowUnityAds ();
        } else if (quarter == 2) {
            quarterGO [1].SetActive (true);
            ShowAppLovinAds ();
        } else if (quarter == 3) {
            quarterGO [2].SetActive (true);
        }
    }

    private void ShowUnityAds() {
        bool IsRemovedAds = false;
        // Ads count as removed only when the key exists and holds exactly 1; a missing key or any
        // other value still shows ads.
        if (PlayerPrefs.HasKey ("removeAds") && PlayerPrefs.GetInt ("removeAds") == 1) {
            IsRemovedAds = true;
        }
        if (!IsRemovedAds) {
            // A local network or mobile data both count as online; with no connection the ad is
            // skipped without any message.
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
                if (Advertisement.IsReady ()) {
                    // Music is muted before the ad and restored in the callback whatever the
                    // result, so a skipped or failed ad still unmutes.
                    MasterAudio.MuteAllPlaylists ();
                    var options = new ShowOptions { resultCallback = result => {
                            MasterAudio.UnmuteAllPlaylists ();
                            // Only a fully watched ad earns the thank-you message and the flag.
                            if (result == ShowResult.Finished) {
                                ModalPanel.Show ("Thank you for watching our sponsors Ads!  For your support, an extra 200 coins will be given upon finishing the game.");
                                ThankYouAdsChecker.hasWatchedAds = true;
                            }
                        } };
                    Advertisement.Show (null, options);
                }
            }
        }
    }

    private void ShowAppLovinAds() {
        bool IsRemovedAds = false;
        if (PlayerPrefs.HasKey ("removeAds") && PlayerPrefs.GetInt ("removeAds") == 1) {
            IsRemovedAds = true;
        }
        if (IsRemovedAds) {
            return;
        }
        // The message and the flag follow straight after the interstitial call, with no result to
        // check.
        AppLovinManager.Instance.ShowInterstitial ();
        ModalPanel.Show ("Thank you for watching our sponsors Ads!  For your support, an extra 200 coins will be given upon finishing the game.");
        ThankYouAdsChecker.hasWatchedAds = true;
    }
}
