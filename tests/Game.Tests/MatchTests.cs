using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The match job through the host, then its rules in-process: the engine and the game's statics are
/// shared in-process, so these tests run one at a time with the others of the "Engine" collection.
/// </summary>
[Collection("Engine")]
public class MatchTests : IDisposable
{
	public void Dispose()
	{
		// The period length is a static setting: back to its default for the tests that follow.
		BSGameplaySettings.game_time_index = 1;
	}

	[Fact]
	public void AMatchStartsFromTheChosenTeamsAndTheAiPlaysIt()
	{
		string output = HostRun.Run(HostRun.NewDataDir(), "tap 640 360", "press PlayUIController.OnClickStartGame",
			"press VersusScreen.StartGame", "frames 120", "tap 640 360", "tap 640 360", "tap 640 360", "tap 640 360",
			"scene", "frames 2700", "show");

		Match teams = Regex.Match(output, @"Analytics: SingleTeamSelect (\w+) (\w+)");
		Assert.True(teams.Success);
		string match = output.Substring(output.IndexOf("scene: Test_101"));
		string setup = output.Substring(teams.Index, output.IndexOf("scene: Test_101") - teams.Index);
		// Four players dressed from the chosen teams: the user's in home jerseys, the opponents in away ones.
		Assert.Equal(2, Regex.Matches(setup, "Jerseys/" + teams.Groups[1].Value + "_home").Count);
		Assert.Equal(2, Regex.Matches(setup, "Jerseys/" + teams.Groups[2].Value + "_away").Count);
		Assert.Contains("PlaySound startwhistle", match);
		// With no input the user's player only holds the ball: the shots are the AI's.
		Assert.Matches("PlaySound (2pts_attempt|3pts_attempt|toofar|layupshot|dunk_launch)", match);
		string clock = Regex.Match(match, @"Canvas/Scoreboard/GameClock: (\S+)").Groups[1].Value;
		Assert.NotEqual("2:00", clock);
		Assert.NotEqual("", clock);
		Assert.Matches(@"Canvas/Scoreboard/ShotClock: \d+", match);
	}

	static BSGameManager StartPeriod(int quarter)
	{
		BSGameplaySettings.game_time_index = 0;
		var manager = HostRun.LoadMatch(quarter);
		StepUntil(() => manager.isPlay, 600);
		return manager;
	}

	static void StepUntil(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	/// <summary>The user's player has the ball in hand, in play, and stands still without input.</summary>
	static bool UserHolds(BallController ball)
	{
		return ball.gameManager.isPlay && ball.currentStatusID == BallController.StatusID.Handled
			&& ball.ownerPlayer.IsCurrentState(PlayerController.ActionStateID.Control);
	}

	[Fact]
	public void AMadeShotFromBeyondTheArcScoresThreeForTheShootersTeamAfterTheSidesSwitch()
	{
		var manager = StartPeriod(3);
		var ball = manager.ball;
		StepUntil(() => UserHolds(ball), 3000);
		var shooter = ball.ownerPlayer;
		// After halftime the user's team attacks the left ring.
		Assert.Equal(-1, shooter.courtBasketID);
		shooter.position = new Vector3(-1f, 0f, 0f);
		ball.position = shooter.position + Vector3.up * 2f;
		ball.Shot(shooter);

		StepUntil(() => ball.currentStatusID != BallController.StatusID.Shot, 90);

		Assert.Equal(3, BSGameManager.teamAStats.GetOverallScore());
		Assert.Equal(0, BSGameManager.teamBStats.GetOverallScore());
		Assert.Equal(1, shooter.statsTracker.threePointsScored);
		Assert.Equal("3", manager.scoreboardDisplay.scoreALabel.text);
		Assert.Equal(1, ball.teamID);
	}

	[Fact]
	public void TheShotClockRunningOutGivesTheBallToTheOtherTeam()
	{
		var manager = StartPeriod(1);
		var ball = manager.ball;
		// Without input the user's player holds the ball until the shot clock runs out.
		StepUntil(() => UserHolds(ball), 3000);
		var holder = ball.ownerPlayer;
		int turnovers = holder.statsTracker.turnover;

		StepUntil(() => ball.teamID == -holder.courtBasketID, 30 * 25);

		Assert.Equal(BallController.StatusID.Inbound, ball.currentStatusID);
		Assert.Equal(turnovers + 1, holder.statsTracker.turnover);
		Assert.Equal(24f, manager.shotClock);
		Assert.Equal(1, BSGameManager.quarter);
	}

	[Fact]
	public void ThePeriodEndsAtZeroAndLoadsTheRecap()
	{
		var manager = StartPeriod(1);
		// The game's own cheat key sets the clock to seven seconds.
		Engine.HoldKey(KeyCode.Space);
		Engine.Step();
		Assert.Equal(7f, manager.gameClock, 0.1f);

		StepUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 30 * 40);

		Assert.Equal(2, BSGameManager.quarter);
		Engine.Step(10);
		Engine.Tap(640, 360);
		Engine.Step(3);
		Assert.Equal("quarterrecap", SceneManager.GetActiveScene().name);
	}
}
