// Stand-in for the AdBuddiz SDK (AdBuddiz): no ad is ever ready: ShowAd reports didFailToShowAd.
using System;
using UnityEngine;

public class AdBuddizBinding
{
	public static void ShowAd()
	{
		Debug.Log("AdBuddiz ShowAd: no ad ready");
		AdBuddizManager.FailToShow("NO_MORE_AVAILABLE_ADS");
	}

	public static void LogNative(string message)
	{
		Debug.Log("AdBuddiz: " + message);
	}
}

public class AdBuddizManager : MonoBehaviour
{
	public static event Action<string> didFailToShowAd;
	public static event Action didShowAd;
	public static event Action didHideAd;

	internal static void FailToShow(string error)
	{
		if (didFailToShowAd != null) didFailToShowAd(error);
	}
}
