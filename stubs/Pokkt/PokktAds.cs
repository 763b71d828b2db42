// Stand-in for the Pokkt SDK (Pokkt): no ad is ever available: every caching request reports AdCachingFailedEvent.
using System;
using UnityEngine;

namespace Pokkt
{
	public interface IPokktExtension { }

	public static class PokktAds
	{
		const string NoAd = "No ad available";

		public class ConsentInfo
		{
			public bool GDPRApplicable { get; set; }
			public bool GDPRConsentAvailable { get; set; }
		}

		public static class Debugging
		{
			public static void ShouldDebug(bool shouldDebug)
			{
				Debug.Log("Pokkt debugging " + (shouldDebug ? "on" : "off"));
			}
		}

		public static void SetDataAccessConsent(ConsentInfo consent)
		{
			Debug.Log("Pokkt consent: GDPR applicable " + consent.GDPRApplicable + ", consent " + consent.GDPRConsentAvailable);
		}

		public static class VideoAd
		{
			public static event Action<string, bool, float> AdCachingCompletedEvent;
			public static event Action<string, bool, string> AdCachingFailedEvent;
			public static event Action<string, bool> AdDisplayedEvent;
			public static event Action<string, bool, string> AdFailedToShowEvent;
			public static event Action<string, bool> AdSkippedEvent;
			public static event Action<string, bool> AdCompletedEvent;
			public static event Action<string, bool> AdClosedEvent;
			public static event Action<string, float> AdGratifiedEvent;

			public static void CacheNonRewarded(string screenName)
			{
				Debug.Log("Pokkt video ad caching for " + screenName + ": failed, " + NoAd);
				if (AdCachingFailedEvent != null) AdCachingFailedEvent(screenName, false, NoAd);
			}
		}

		public static class Interstitial
		{
			public static event Action<string, bool, float> AdCachingCompletedEvent;
			public static event Action<string, bool, string> AdCachingFailedEvent;
			public static event Action<string, bool> AdDisplayedEvent;
			public static event Action<string, bool, string> AdFailedToShowEvent;
			public static event Action<string, bool> AdSkippedEvent;
			public static event Action<string, bool> AdCompletedEvent;
			public static event Action<string, bool> AdClosedEvent;
			public static event Action<string, float> AdGratifiedEvent;

			public static void CacheNonRewarded(string screenName)
			{
				Debug.Log("Pokkt interstitial caching for " + screenName + ": failed, " + NoAd);
				if (AdCachingFailedEvent != null) AdCachingFailedEvent(screenName, false, NoAd);
			}
		}
	}
}

namespace Pokkt.Extensions
{
	public static class PokktExtensionProvider
	{
	}
}
