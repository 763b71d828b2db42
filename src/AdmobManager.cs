/*
 * Loads and shows AdMob rewarded-video and interstitial ads, and keeps one of each cached so an ad
 * can be shown at once. Awake runs the setup only when PersistentMode returns true. The setup
 * initializes the SDK, hooks the rewarded-video events, starts the first loads and connects
 * rewarded ads to the ads alert in AlertManager. Each isRequesting flag is set when a load starts
 * and cleared by that ad's load or failure event, so cache calls made while a load is pending
 * return at once. Closing either ad starts the next load, and a reward runs the callback saved by
 * the latest ShowRewardedAds.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdmobManager : Singleton<AdmobManager>
{
    /// <summary>
    /// Set by ShowRewardedAds just before Show and run from the OnAdRewarded handler. It is
    /// replaced on each show and not cleared after use.
    /// </summary>
    System.Action onRewardedCompleted;

    /// <summary>
    /// Stays true from LoadAd until the load or failure event fires. CacheRewarded returns early
    /// while it is set, so overlapping rewarded loads are not started.
    /// </summary>
    bool isRequestingCacheRewarded;
    bool isRequestingCacheInterstitial;

    /// <summary>
    /// RewardBasedVideoAd.Instance is one SDK-wide object, so the handlers added in Awake stay
    /// attached to it across every load and show.
    /// </summary>
    public RewardBasedVideoAd rewardBasedVideo { get { return RewardBasedVideoAd.Instance; } }

    public InterstitialAd interstitial;

    AdmobAdsService adsService = new AdmobAdsService();

    private void Awake()
    {
        // When PersistentMode returns false, this instance skips SDK setup, event hooks and the
        // alert wiring.
        if (!PersistentMode())
            return;

        MobileAds.Initialize(adsService.adsData.appId);

        rewardBasedVideo.OnAdLoaded += (object sender, EventArgs e) =>
        {
            isRequestingCacheRewarded = false;
        };

        rewardBasedVideo.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) =>
        {
            isRequestingCacheRewarded = false;
        };

        rewardBasedVideo.OnAdClosed += (object sender, EventArgs e) =>
        {
            CacheRewarded();
        };

        // This handler and OnAdClosed both call CacheRewarded. The IsLoaded and pending-flag
        // checks there make the later call return while the first load is still in flight.
        rewardBasedVideo.OnAdRewarded += (object sender, GoogleMobileAds.Api.Reward e) =>
        {
            if (onRewardedCompleted != null)
                onRewardedCompleted.Invoke();

            CacheRewarded();
        };              

        CacheRewarded();

        // The alert calls this delegate to ask whether a rewarded ad can be shown right now.
        AlertManager.Instance.adsAlert.onIsFreeRewardAdsReady = () =>
        {
            return rewardBasedVideo.IsLoaded();
        };

        // If no ad is ready, a load starts and onFail runs at once. onComplete runs only from the
        // reward event, so closing an ad without earning the reward calls neither callback.
        AlertManager.Instance.adsAlert.onShowFreeRewardAds.AddListener((onComplete, onFail) =>
        {
            if (rewardBasedVideo.IsLoaded())
            {
                ShowRewardedAds(() =>
                {
                    onComplete();
                });
            }
            else
            {                
                CacheRewarded();
                if (onFail != null)
                    onFail();             
            }
        });

        CacheInterstitial();
    }
    

    /// <summary>
    /// Holds the ad-unit identifiers, which the constructor fills in. Awake, CacheInterstitial and
    /// CacheRewarded read them through adsData.
    /// </summary>
    public class AdmobAdsService
    {
        public class AdmobAdsData
        {
            public string appId;
            public string rewardedId;
            public string interstitialId;
        }
        public AdmobAdsData adsData;
        public AdmobAdsService()
        {
            adsData = new AdmobAdsData();

            adsData.appId = "YOUR_ADMOB_APP_ID";
            adsData.interstitialId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
            adsData.rewardedId = "YOUR_ADMOB_REWARDED_UNIT_ID";
        }        
    }

    private void CacheInterstitial()
    {
        // With ads removed, no new interstitial is created, so the field stays null or keeps its
        // last instance.
        if(UserModel.instance.IsRemoveAds)
        {
            return;
        }

        if (isRequestingCacheInterstitial)
        {
            return;
        }

        isRequestingCacheInterstitial = true;

        // A fresh InterstitialAd is made after every close, and at a show after a failed load, since
        // each one is shown once; the previous one is destroyed first.
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(adsService.adsData.interstitialId);

        interstitial.OnAdLoaded += (object sender, EventArgs e) =>
        {
            isRequestingCacheInterstitial = false;
        };

        interstitial.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) =>
        {
            isRequestingCacheInterstitial = false;
        };

        interstitial.OnAdClosed += (object sender, EventArgs e) =>
        {
            CacheInterstitial();
        };

        // Each request built here registers the listed test device before LoadAd.
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        interstitial.LoadAd(request);
    }

    

    /// <summary>
    /// Skipped when ads are removed; interstitial is null then, because CacheInterstitial never
    /// made one. When none is loaded, as after a failed load, a new load is asked for instead.
    /// </summary>
    public void ShowInterstitial()
    {
        if (UserModel.instance.IsRemoveAds)
        {
            return;
        }
        if (interstitial.IsLoaded())
            interstitial.Show();
        else
            CacheInterstitial();
    }

    public void CacheRewarded()
    {
        // An ad that is already loaded is kept, and no new request is made.
        if (rewardBasedVideo.IsLoaded())
        {
            return;
        }
                
        if(isRequestingCacheRewarded)
        {
            return;
        }

        isRequestingCacheRewarded = true;

        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();

        rewardBasedVideo.LoadAd(request, adsService.adsData.rewardedId);        
    }
  
    public void ShowRewardedAds(System.Action onComplete)
    {        
        if(rewardBasedVideo.IsLoaded())
        {
            // Stored before Show so that the OnAdRewarded handler finds this callback when the
            // reward arrives.
            onRewardedCompleted = onComplete;
            rewardBasedVideo.Show();
        }
        else
        {
            CacheRewarded();
        }
    }
}
