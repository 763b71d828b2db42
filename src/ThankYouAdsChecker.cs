/// <summary>
/// Set when the player watched an ad during the game, which earns the thank-you bonus at the end.
/// </summary>
public static class ThankYouAdsChecker
{
	public static bool hasWatchedAds;
}
