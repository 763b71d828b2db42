using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class VersusTests
{
	static readonly string[] ToTheMatch = { "press VersusScreen.StartGame", "frames 120", "show", "tap 640 360", "tap 640 360", "tap 640 360", "tap 640 360", "scene" };

	/// <summary>"Gener Rabago" on the versus screen is "G. Rabago" in the match's lineup.</summary>
	static string Short(string output, int player, int show = 1)
	{
		Match name = Regex.Matches(output, "Canvas/Versus/Player" + player + "/Name: (\\S+) (.+)")[show];
		return name.Groups[1].Value[0] + ". " + name.Groups[2].Value.Trim();
	}

	[Fact]
	public void TheTeamsAndPlayersChosenOnTheVersusScreenPlayTheMatch()
	{
		string dir = HostRun.NewDataDir();
		string output = HostRun.Run(dir, new[] { "tap 640 360", "press PlayUIController.OnClickStartGame", "show",
			"tap 520 540", "tap 200 280", "tap 335 360", "show" }.Concat(ToTheMatch).ToArray());

		string chosenTeam = Regex.Matches(output, @"last team (\w+)").Last().Groups[1].Value;
		Assert.NotEqual(Short(output, 1, 0), Short(output, 1));
		Assert.Contains("Analytics: SingleTeamSelect " + chosenTeam + " ", output);
		Assert.Contains("Analytics: TeamSelect " + Short(output, 1) + ", " + Short(output, 2) + " vs " + Short(output, 3) + ", " + Short(output, 4), output);
		Assert.Contains("Tutorial 1/3", output);
		Assert.EndsWith("scene: Test_101", output.Trim());

		// The tutorial shows on the first start only.
		string again = HostRun.Run(dir, new[] { "tap 640 360", "press PlayUIController.OnClickStartGame" }.Concat(ToTheMatch).ToArray());
		Assert.DoesNotContain("Tutorial 1/3", again);
		Assert.Contains("scene: Test_101", again);
	}
}
