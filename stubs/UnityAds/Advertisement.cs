// Stand-in for Unity Ads (Unity Technologies, UnityEngine.Advertisements): no ad is ever ready; Show answers Failed; only a test's own Advertisement.TestFinishNextAd makes one ad ready and Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>Test hook, set only by a test: one ad is ready, and showing it finishes and uses it up.</summary>
		public static bool TestFinishNextAd;

		public static bool IsReady()
		{
			return TestFinishNextAd;
		}

		public static bool IsReady(string placementId)
		{
			return TestFinishNextAd;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = TestFinishNextAd ? ShowResult.Finished : ShowResult.Failed;
			TestFinishNextAd = false;
			Debug.Log("Unity Ads show " + (placementId ?? "(default placement)") + ": " + (result == ShowResult.Finished ? "Finished (test)" : "Failed, no ad ready"));
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
		}
	}
}
