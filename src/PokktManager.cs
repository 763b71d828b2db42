using Pokkt;
using Pokkt.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PokktManager : Singleton<PokktManager>
{
    private void Awake()
    {
        if (!PersistentMode())
            return;

#if UNITY_ANDROID
         PokktAds.SetPokktConfig("YOUR_APP_ID_HERE", "YOUR_APPLICATION_KEY_HERE",
          PokktExtensionProvider.GetExtension(), false);
#elif UNITY_IOS
        PokktAds.SetPokktConfig("YOUR_APP_ID_HERE", "YOUR_APPLICATION_KEY_HERE",
            PokktExtensionProvider.GetExtension(), false);
#endif

        PokktAds.Debugging.ShouldDebug(false);
        var infoObj = new PokktAds.ConsentInfo
        {
            GDPRApplicable = false,
            GDPRConsentAvailable = true
        };
        PokktAds.SetDataAccessConsent(infoObj);

        InitializeAdActions();

        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
        PokktAds.Interstitial.CacheNonRewarded(interstitialAdScreenName);
    }

    private static bool isInitializedAdActions;
    private void InitializeAdActions()
    {
        if (!isInitializedAdActions)
        {
            isInitializedAdActions = true;

            PokktAds.VideoAd.AdCachingCompletedEvent += VideoAdCachingCompleted;
            PokktAds.VideoAd.AdCachingFailedEvent += VideoAdCachingFailed;
            PokktAds.VideoAd.AdDisplayedEvent += VideoAdDisplayed;
            PokktAds.VideoAd.AdFailedToShowEvent += VideoAdFailedToShow;
            PokktAds.VideoAd.AdSkippedEvent += VideoAdSkipped;
            PokktAds.VideoAd.AdCompletedEvent += VideoAdCompleted;
            PokktAds.VideoAd.AdClosedEvent += VideoAdClosed;
            PokktAds.VideoAd.AdGratifiedEvent += VideoAdGratified;

            PokktAds.Interstitial.AdCachingCompletedEvent += InterstitialAdCachingCompleted;
            PokktAds.Interstitial.AdCachingFailedEvent += InterstitialAdCachingFailed;
            PokktAds.Interstitial.AdDisplayedEvent += InterstitialAdDisplayed;
            PokktAds.Interstitial.AdFailedToShowEvent += InterstitialAdFailedToShow;
            PokktAds.Interstitial.AdSkippedEvent += InterstitialAdSkipped;
            PokktAds.Interstitial.AdCompletedEvent += InterstitialAdCompleted;
            PokktAds.Interstitial.AdClosedEvent += InterstitialAdClosed;
            PokktAds.Interstitial.AdGratifiedEvent += InterstitialAdGratified;
        }
    }

    #region Video Ads Listener

    private void VideoAdCachingCompleted(string screenName, bool isRewarded, float reward)
    {
        Debug.Log("Video Ad Caching Complete.");
    }

    private void VideoAdCachingFailed(string screenName, bool isRewarded, string message)
    {
        Debug.Log("Video Ad Caching Failed.");
    }

    private void VideoAdDisplayed(string screenName, bool isRewarded)
    {
    }

    private void VideoAdFailedToShow(string screenName, bool isRewarded, string message)
    {
        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
        Debug.Log("Video Ad Failed To Show.");
    }

    private void VideoAdSkipped(string screenName, bool isRewarded)
    {
        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
    }

    private void VideoAdCompleted(string screenName, bool isRewarded)
    {
        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
    }

    private void VideoAdClosed(string screenName, bool isRewarded)
    {
        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
    }

    private void VideoAdGratified(string screenName, float reward)
    {
        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
    }

    #endregion

    #region Intersitial Ads Listener

    private void InterstitialAdCachingCompleted(string screenName, bool isRewarded, float reward)
    {
        Debug.Log("Interstitial Ad Caching Complete.");
    }

    private void InterstitialAdCachingFailed(string screenName, bool isRewarded, string message)
    {
        Debug.Log("Interstitial Ad Caching Failed.");
    }

    private void InterstitialAdDisplayed(string screenName, bool isRewarded)
    {
    }

    private void InterstitialAdFailedToShow(string screenName, bool isRewarded, string message)
    {
        PokktAds.Interstitial.CacheNonRewarded(interstitialAdScreenName);
        Debug.Log("Interstitial Ad Failed To Show.");
    }

    private void InterstitialAdSkipped(string screenName, bool isRewarded)
    {
        PokktAds.Interstitial.CacheNonRewarded(interstitialAdScreenName);
    }

    private void InterstitialAdCompleted(string screenName, bool isRewarded)
    {
        PokktAds.Interstitial.CacheNonRewarded(interstitialAdScreenName);
    }

    private void InterstitialAdClosed(string screenName, bool isRewarded)
    {
        PokktAds.Interstitial.CacheNonRewarded(interstitialAdScreenName);
    }

    private void InterstitialAdGratified(string screenName, float reward)
    {
        PokktAds.Interstitial.CacheNonRewarded(interstitialAdScreenName);
    }

    public const string videoAdScreenName = "videoAd";
    public const string interstitialAdScreenName = "interstitialAd";
    #endregion

    private void OnDisable()
    {
        PokktAds.VideoAd.AdCachingCompletedEvent -= VideoAdCachingCompleted;
        PokktAds.VideoAd.AdCachingFailedEvent -= VideoAdCachingFailed;
        PokktAds.VideoAd.AdDisplayedEvent -= VideoAdDisplayed;
        PokktAds.VideoAd.AdFailedToShowEvent -= VideoAdFailedToShow;
        PokktAds.VideoAd.AdSkippedEvent -= VideoAdSkipped;
        PokktAds.VideoAd.AdCompletedEvent -= VideoAdCompleted;
        PokktAds.VideoAd.AdClosedEvent -= VideoAdClosed;
        PokktAds.VideoAd.AdGratifiedEvent -= VideoAdGratified;

        PokktAds.Interstitial.AdCachingCompletedEvent -= InterstitialAdCachingCompleted;
        PokktAds.Interstitial.AdCachingFailedEvent -= InterstitialAdCachingFailed;
        PokktAds.Interstitial.AdDisplayedEvent -= InterstitialAdDisplayed;
        PokktAds.Interstitial.AdFailedToShowEvent -= InterstitialAdFailedToShow;
        PokktAds.Interstitial.AdSkippedEvent -= InterstitialAdSkipped;
        PokktAds.Interstitial.AdCompletedEvent -= InterstitialAdCompleted;
        PokktAds.Interstitial.AdClosedEvent -= InterstitialAdClosed;
        PokktAds.Interstitial.AdGratifiedEvent -= InterstitialAdGratified;
    }

    private void OnDestroy()
    {
        PokktAds.VideoAd.AdCachingCompletedEvent -= VideoAdCachingCompleted;
        PokktAds.VideoAd.AdCachingFailedEvent -= VideoAdCachingFailed;
        PokktAds.VideoAd.AdDisplayedEvent -= VideoAdDisplayed;
        PokktAds.VideoAd.AdFailedToShowEvent -= VideoAdFailedToShow;
        PokktAds.VideoAd.AdSkippedEvent -= VideoAdSkipped;
        PokktAds.VideoAd.AdCompletedEvent -= VideoAdCompleted;
        PokktAds.VideoAd.AdClosedEvent -= VideoAdClosed;
        PokktAds.VideoAd.AdGratifiedEvent -= VideoAdGratified;

        PokktAds.Interstitial.AdCachingCompletedEvent -= InterstitialAdCachingCompleted;
        PokktAds.Interstitial.AdCachingFailedEvent -= InterstitialAdCachingFailed;
        PokktAds.Interstitial.AdDisplayedEvent -= InterstitialAdDisplayed;
        PokktAds.Interstitial.AdFailedToShowEvent -= InterstitialAdFailedToShow;
        PokktAds.Interstitial.AdSkippedEvent -= InterstitialAdSkipped;
        PokktAds.Interstitial.AdCompletedEvent -= InterstitialAdCompleted;
        PokktAds.Interstitial.AdClosedEvent -= InterstitialAdClosed;
        PokktAds.Interstitial.AdGratifiedEvent -= InterstitialAdGratified;
    }
}
