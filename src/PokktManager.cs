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

    private void VideoAdCachingCompleted(string arg1, bool arg2, float arg3)
    {
        Debug.Log("Video Ad Caching Complete.");
    }

    private void VideoAdCachingFailed(string arg1, bool arg2, string arg3)
    {
        Debug.Log("Video Ad Caching Failed.");
    }

    private void VideoAdDisplayed(string arg1, bool arg2)
    {
    }

    private void VideoAdFailedToShow(string arg1, bool arg2, string arg3)
    {
        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
        Debug.Log("Video Ad Failed To Show.");
    }

    private void VideoAdSkipped(string arg1, bool arg2)
    {
        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
    }

    private void VideoAdCompleted(string arg1, bool arg2)
    {
        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
    }

    private void VideoAdClosed(string arg1, bool arg2)
    {
        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
    }

    private void VideoAdGratified(string arg1, float arg2)
    {
        PokktAds.VideoAd.CacheNonRewarded(videoAdScreenName);
    }

    #endregion

    #region Intersitial Ads Listener

    private void InterstitialAdCachingCompleted(string arg1, bool arg2, float arg3)
    {
        Debug.Log("Interstitial Ad Caching Complete.");
    }

    private void InterstitialAdCachingFailed(string arg1, bool arg2, string arg3)
    {
        Debug.Log("Interstitial Ad Caching Failed.");
    }

    private void InterstitialAdDisplayed(string arg1, bool arg2)
    {
    }

    private void InterstitialAdFailedToShow(string arg1, bool arg2, string arg3)
    {
        PokktAds.Interstitial.CacheNonRewarded(interstitialAdScreenName);
        Debug.Log("Interstitial Ad Failed To Show.");
    }

    private void InterstitialAdSkipped(string arg1, bool arg2)
    {
        PokktAds.Interstitial.CacheNonRewarded(interstitialAdScreenName);
    }

    private void InterstitialAdCompleted(string arg1, bool arg2)
    {
        PokktAds.Interstitial.CacheNonRewarded(interstitialAdScreenName);
    }

    private void InterstitialAdClosed(string arg1, bool arg2)
    {
        PokktAds.Interstitial.CacheNonRewarded(interstitialAdScreenName);
    }

    private void InterstitialAdGratified(string arg1, float arg2)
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
