/*
 * Shows Unity Ads videos and connects the double-reward hooks of AlertManager's AdsAlert to the
 * rewardedVideo placement. Only the persistent instance registers, so duplicates add no listeners.
 * Both show methods mute MasterAudio playlists while the ad plays and unmute them in the result
 * callback. They then run onComplete for a finished ad and onFail for a skipped or failed one.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using DarkTonic.MasterAudio;

public class UnityAdsManager : Singleton<UnityAdsManager>
{

    private void Awake()
    {
        // Setup Persistent Singleton
        if (!PersistentMode())
            return;

        // Subscribe OnShowDoubleRewardAds
        AlertManager.Instance.adsAlert.onShowDoubleRewardAds.AddListener(ShowRewardedAds);
        // Replaces the default always-true check, so the ready state follows the rewardedVideo
        // placement.
        AlertManager.Instance.adsAlert.onIsDoubleRewardAdsReady = ()=>Advertisement.IsReady("rewardedVideo");
    }

    public void ShowRewardedAds(UnityAction onComplete, UnityAction onFail)
    {
        // If the placement is not ready, neither callback is called and the audio stays untouched.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            MasterAudio.MuteAllPlaylists();
            Advertisement.Show("rewardedVideo", new ShowOptions()
            {
                resultCallback = result =>
                {
                    MasterAudio.UnmuteAllPlaylists();

                    if (result == ShowResult.Finished)
                    {
                        if(onComplete != null)
                            onComplete();
                    }
                    else
                    {
                        if (onFail != null)
                            onFail();
                    }
                }
            });
        }
    }

    public void ShowVideoAds(UnityAction onComplete, UnityAction onFail)
    {
        if (Advertisement.IsReady("video"))
        {
            MasterAudio.MuteAllPlaylists();
            Advertisement.Show("video", new ShowOptions()
            {
                resultCallback = result =>
                {
                    MasterAudio.UnmuteAllPlaylists();

                    if (result == ShowResult.Finished)
                    {
                        if (onComplete != null)
                            onComplete();
                    }
                    else
                    {
                        if (onFail != null)
                            onFail();
                    }
                }
            });
        }
    }
}
