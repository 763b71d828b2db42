// Stand-in for the AppLovin plugin's manager (AppLovin): no interstitial is ever loaded, so showing one shows nothing and says so.
using UnityEngine;

public class AppLovinManager
{
	static AppLovinManager instance;

	public static AppLovinManager Instance
	{
		get { return instance ?? (instance = new AppLovinManager()); }
	}

	public void ShowInterstitial()
	{
		Debug.Log("AppLovin interstitial: none loaded, nothing shown");
	}
}
