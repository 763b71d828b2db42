// Stand-in for the Google Mobile Ads Unity plugin (Google): no ad is ever filled: loads fail, an unloaded ad shows nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			readonly List<string> testDevices = new List<string>();

			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}

			/// <summary>
			/// The test device ids are dropped here, whereas the plugin's AdRequest carries them so
			/// that those devices get test ads.
			/// </summary>
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
	}

	public class MobileAds
	{
		public static void Initialize(string appId)
		{
			Debug.Log("MobileAds.Initialize " + appId);
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		/// <summary>
		/// OnAdFailedToLoad is raised before LoadAd returns, so handlers run inside the caller's
		/// call, whereas the plugin raises its load events later.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			Debug.Log("AdMob interstitial " + adUnitId + ": load failed, no fill");
			if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded()
		{
			return false;
		}

		public void Show()
		{
			Debug.Log("AdMob interstitial " + adUnitId + ": not loaded, nothing shown");
		}

		public void Destroy()
		{
			Debug.Log("AdMob interstitial " + adUnitId + ": destroyed");
		}
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;

		public static RewardBasedVideoAd Instance
		{
			get { return instance ?? (instance = new RewardBasedVideoAd()); }
		}

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<Reward> OnAdRewarded;

		public bool IsLoaded()
		{
			return false;
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Debug.Log("AdMob rewarded video " + adUnitId + ": load failed, no fill");
			if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public void Show()
		{
			Debug.Log("AdMob rewarded video: not loaded, nothing shown");
		}
	}
}
