/*
 * Runs the host from a fresh data directory, showing the screen before and after one tap, and
 * checks the title's prompt appears exactly once: title first, then the main menu with the
 * starting coins and gems.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void TapOnTheTitleOpensTheMainMenuWithTheStartingCurrency()
	{
		string output = HostRun.Run(HostRun.NewDataDir(), "show", "tap 640 360", "show");
		string[] parts = output.Split("Canvas/Title/TapToStart: TAP TO START");

		Assert.Equal(2, parts.Length);
		// A line ending in START would be the menu's start button, which must not show before the
		// tap.
		Assert.DoesNotContain("START\n", parts[0]);
		Assert.Contains("Canvas/MainMenu/PlayMenu/Start/StartButton/Text: START", parts[1]);
		Assert.Contains("Canvas/MainMenu/UserPanel/Main/Currency/Coins: 0,001,000", parts[1]);
		Assert.Contains("Canvas/MainMenu/UserPanel/Main/Currency/Gems: 0,010", parts[1]);
		Assert.DoesNotContain("TAP TO START", parts[1]);
	}
}
