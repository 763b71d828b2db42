using System.Collections.Generic;
using System.Linq;
using Xunit;

public class QuickTeamTests
{
	// From the title to the quick team selection through the main menu's Nemesis entry (a tap passes the loading scene).
	// The tests tap Alaska, then Ginebra (the first and fourth clubs of the grid's first row): the opponent's club,
	// drawn at random, cannot be picked, so one of the two taps always picks a club.
	static readonly string[] ToQuickTeamSelection =
	{
		"tap 640 360",
		"click Canvas/MainMenu/PlayMenu/Modes/Nemesis",
		"click Canvas/MainMenu/PlayMenu/Start/StartButton",
		"tap 640 360",
		"scene",
	};

	static string Value(string output, string path)
	{
		return output.Split('\n').Last(line => line.StartsWith(path + ": ")).Substring(path.Length + 2);
	}

	[Fact]
	public void PracticeFromTheMainMenuPlaysTheMatchWithTheTeamPickedInTheQuickTeamSelection()
	{
		string output = HostRun.Run(HostRun.NewDataDir(), ToQuickTeamSelection.Concat(new[] { "tap 280 440", "tap 700 440", "show", "tap 640 110", "scene", "show" }).ToArray());
		string[] parts = output.Split("scene: Test_101");

		Assert.Contains("challenge opened: PRACTICE", parts[0]);
		Assert.Contains("scene: QuickTeamSelectionScene", parts[0]);
		string picked = Value(parts[0], "Canvas/Team1/TeamName");
		Assert.Contains(picked, new[] { "Alaska", "Ginebra" });
		Assert.Equal(2, parts.Length);
		Assert.Contains("Canvas/Scoreboard/Title: PRACTICE", parts[1]);
		Assert.Equal(picked, Value(parts[1], "Canvas/Scoreboard/TeamA"));
		Assert.Equal(Value(parts[0], "Canvas/Team2/TeamName"), Value(parts[1], "Canvas/Scoreboard/TeamB"));
		Assert.Equal(picked, Value(parts[1], "NemesisCanvas/Main/Player/Team"));
	}

	[Fact]
	public void TheShuffleThatDrawsTheClubsAndTheirPlayersGivesEveryOrderAlike()
	{
		// 27000 shuffles of three: each of the six orders comes about 4500 times.
		UnityEngine.Random.InitState(27);
		var counts = new Dictionary<string, int>();
		for (int i = 0; i < 27000; i++)
		{
			var list = new List<int> { 0, 1, 2 };
			list.Shuffle();
			string order = string.Concat(list);
			counts[order] = counts.GetValueOrDefault(order) + 1;
		}

		Assert.Equal(6, counts.Count);
		Assert.All(counts.Values, n => Assert.InRange(n, 4200, 4800));
	}

	[Fact]
	public void WithNoPickTheCountdownStartsTheMatchWithARandomClub()
	{
		string output = HostRun.Run(HostRun.NewDataDir(), ToQuickTeamSelection.Concat(new[] { "show", "frames 450", "scene", "show" }).ToArray());
		string[] parts = output.Split("scene: Test_101");

		Assert.DoesNotContain("Canvas/Team1/TeamName", parts[0]);
		Assert.Equal(2, parts.Length);
		Assert.NotEqual(Value(parts[1], "Canvas/Scoreboard/TeamA"), Value(parts[1], "Canvas/Scoreboard/TeamB"));
		Assert.Equal(Value(parts[0], "Canvas/Team2/TeamName"), Value(parts[1], "Canvas/Scoreboard/TeamB"));
	}

	[Fact]
	public void InMultiplayerTheClockFollowsNemesisAndGameOverEndsTheRun()
	{
		string output = HostRun.Run(new Dictionary<string, string> { { "GAME_DATA_DIR", HostRun.NewDataDir() }, { "GAME_NEMESIS_MODE", "multiplayer" } },
			ToQuickTeamSelection.Concat(new[] { "tap 280 440", "tap 700 440", "tap 640 110", "frames 1800", "show", "frames 1800", "show", "frames 90", "scene" }).ToArray());
		string[] parts = output.Split("notify OnGameOver");

		Assert.Contains("challenge opened: MULTIPLAYER, 120 s", parts[0]);
		Assert.Contains("NemesisCanvas/Main/Opponent/Name: Opponent", parts[0]);
		// About 61 s after the match loaded: 59 s left of the challenge's 120 (a match quarter here lasts 60 s).
		Assert.Contains("Canvas/Scoreboard/GameClock: :59", parts[0]);
		Assert.Contains("NemesisCanvas/Timer/GameTime: :59", parts[0]);
		Assert.Equal(2, parts.Length);
		Assert.Contains("NemesisCanvas/ChallengeEnded: CHALLENGE ENDED", parts[1]);
		Assert.DoesNotContain("scene:", parts[1]);
	}
}
