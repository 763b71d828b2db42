// Stand-in for the Chartboost SDK (Chartboost): no interstitial is ever cached, so showing one shows nothing.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class Chartboost : MonoBehaviour
	{
		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost interstitial at " + location + ": none cached, nothing shown");
		}
	}
}
