using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The versus screen and the match through the host, then its rules in-process: the engine and the game's statics are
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

	/// <summary>"Gener Rabago" on the versus screen is "G. Rabago" in the match's lineup.</summary>
	static string Short(string output, int player, int show = 1)
	{
		Match name = Regex.Matches(output, "Canvas/Versus/Player" + player + "/Name: (\\S+) (.+)")[show];
		return name.Groups[1].Value[0] + ". " + name.Groups[2].Value.Trim();
	}

	[Fact]
	public void TheTeamsAndPlayersChosenOnTheVersusScreenPlayTheMatchAndTheAiPlaysIt()
	{
		string dir = HostRun.NewDataDir();
		string[] toTheMatch = { "press VersusScreen.StartGame", "frames 120", "show", "tap 640 360", "tap 640 360", "tap 640 360", "tap 640 360", "scene" };
		string output = HostRun.Run(dir, new[] { "tap 640 360", "press PlayUIController.OnClickStartGame", "show",
			"tap 520 540", "tap 200 280", "tap 335 360", "show" }.Concat(toTheMatch).Concat(new[] { "frames 2700", "show" }).ToArray());

		Match teams = Regex.Match(output, @"Analytics: SingleTeamSelect (\w+) (\w+)");
		Assert.Equal(Regex.Matches(output, @"last team (\w+)").Last().Groups[1].Value, teams.Groups[1].Value);
		Assert.NotEqual(Short(output, 1, 0), Short(output, 1));
		Assert.Contains("Analytics: TeamSelect " + Short(output, 1) + ", " + Short(output, 2) + " vs " + Short(output, 3) + ", " + Short(output, 4), output);
		Assert.Contains("Tutorial 1/3", output);
		string match = output.Substring(output.IndexOf("scene: Test_101"));
		string setup = output.Substring(teams.Index, output.IndexOf("scene: Test_101") - teams.Index);
		// Four players dressed from the chosen teams: the user's in home jerseys, the opponents in away ones.
		Assert.Equal(2, Regex.Matches(setup, "Jerseys/" + teams.Groups[1].Value + "_home").Count);
		Assert.Equal(2, Regex.Matches(setup, "Jerseys/" + teams.Groups[2].Value + "_away").Count);
		Assert.Contains("PlaySound startwhistle", match);
		// With no input the user's player only holds the ball: the shots are the AI's.
		Assert.Matches("PlaySound (2pts_attempt|3pts_attempt|toofar|layupshot|dunk_launch)", match);
		// Of the two court-side boards only the first reports its ten-second ad: nine times in the 90 s.
		Assert.Equal(9, Regex.Matches(match, "Analytics: ScrollComplete court1 CourtSide 10").Count);
		string clock = HostRun.Clock(match);
		Assert.NotEqual("2:00", clock);
		Assert.NotEqual("", clock);
		Assert.Matches(@"Canvas/Scoreboard/ShotClock: \d+", match);

		// The tutorial shows on the first start only.
		string again = HostRun.Run(dir, new[] { "tap 640 360", "press PlayUIController.OnClickStartGame" }.Concat(toTheMatch).ToArray());
		Assert.DoesNotContain("Tutorial 1/3", again);
		Assert.Contains("scene: Test_101", again);
		// The loading scene's interstitial, whose load failed at the start, is asked for again.
		Assert.Equal(2, Regex.Matches(again, "AdMob interstitial \\S+: load failed").Count);
	}

	static BSGameManager StartPeriod(int quarter)
	{
		BSGameplaySettings.game_time_index = 0;
		var manager = HostRun.LoadMatch(quarter);
		HostRun.StepUntil(() => manager.isPlay, 600);
		return manager;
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
		HostRun.StepUntil(() => UserHolds(ball), 3000);
		var shooter = ball.ownerPlayer;
		// After halftime the user's team attacks the left ring.
		Assert.Equal(-1, shooter.courtBasketID);
		shooter.position = new Vector3(-1f, 0f, 0f);
		ball.position = shooter.position + Vector3.up * 2f;
		ball.Shot(shooter);

		HostRun.StepUntil(() => ball.currentStatusID != BallController.StatusID.Shot, 90);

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
		HostRun.StepUntil(() => UserHolds(ball), 3000);
		var holder = ball.ownerPlayer;
		int turnovers = holder.statsTracker.turnover;

		HostRun.StepUntil(() => ball.teamID == -holder.courtBasketID, 30 * 25);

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

		HostRun.StepUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 30 * 40);

		Assert.Equal(2, BSGameManager.quarter);
		Engine.Step(10);
		Engine.Tap(640, 360);
		Engine.Step(3);
		Assert.Equal("quarterrecap", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AnInterceptedPassIsATurnoverOfThePasser()
	{
		var ball = StartPeriod(1).ball;
		HostRun.StepUntil(() => UserHolds(ball), 3000);
		var passer = ball.ownerPlayer;
		var interceptor = passer.matchupPlayer;
		int turnovers = passer.statsTracker.turnover, others = interceptor.teammatePlayer.statsTracker.turnover;

		ball.InterceptedPass(passer, interceptor);
		HostRun.StepUntil(() => ball.ownerPlayer == interceptor, 60);

		Assert.Equal(turnovers + 1, passer.statsTracker.turnover);
		Assert.Equal(others, interceptor.teammatePlayer.statsTracker.turnover);
	}

	[Fact]
	public void TheDefenderBesideALayupJumpsToBlockIt()
	{
		var ball = StartPeriod(1).ball;
		HostRun.StepUntil(() => UserHolds(ball), 3000);
		var shooter = ball.ownerPlayer;
		var defender = shooter.matchupPlayer;
		Vector3 basket = shooter.basketController.fixedBasketPosition.FloorPosition();
		shooter.position = basket - new Vector3(2f * shooter.courtBasketID, 0f, 0f);
		defender.position = basket - new Vector3(1.5f * shooter.courtBasketID, 0f, 0.3f);

		shooter.ChangeActionState(PlayerController.ActionStateID.Layup);

		// The defender jumps while the layup is still in the shooter's hands.
		HostRun.StepUntil(() => defender.IsCurrentState(PlayerController.ActionStateID.Blocking), 36);
		Assert.Equal(BallController.StatusID.Layup, ball.currentStatusID);
	}

	[Fact]
	public void APlayerStandingStillGivesTheAnimatorNoSpeed()
	{
		var ball = StartPeriod(1).ball;
		HostRun.StepUntil(() => UserHolds(ball), 3000);
		Engine.Step();

		Assert.Equal(0f, ball.ownerPlayer.animatorController.thisAnimator.GetFloat("speed"));
	}

	[Fact]
	public void TheFloorDistanceToABallBesideThePlayerIsTheFloorGap()
	{
		var ball = StartPeriod(1).ball;
		var player = UnityEngine.Object.FindObjectOfType<PlayerController>();
		ball.position = player.position + new Vector3(0.5f, 3f, 0f);

		Assert.Equal(0.5f, player.GetFloorDistanceFromBall(), 3);
	}

	[Fact]
	public void AnAiBallHandlerShootsAsTheShotClockEndsAndItsActionSucceeds()
	{
		var manager = StartPeriod(1);
		HostRun.StepUntil(() => UserHolds(manager.ball), 3000);
		var shooter = manager.ball.ownerPlayer.matchupPlayer;
		manager.ball.Grabbed(shooter, true);
		shooter.position = Vector3.zero;
		manager.shotClock = 1.2f;
		var ai = shooter.GetComponent<RAIN.Core.AIRig>().AI;
		var shoot = new ShootAction();
		shoot.Start(ai);

		Assert.Equal(RAIN.Action.RAINAction.ActionResult.SUCCESS, shoot.Execute(ai));
		Assert.True(shooter.IsCurrentState(PlayerController.ActionStateID.Shooting));
	}

	[Fact]
	public void ThePlayersFiveSidedAccuracyRingHasEachEdgeOnceAllRound()
	{
		HostRun.LoadMatch(1);
		Engine.Step();
		var polygon = UnityEngine.Object.FindObjectOfType<PolygonGenerator>();
		int[] t = polygon.GetComponent<MeshFilter>().mesh.triangles;
		// Corner i is vertex 2i on the outer edge and 2i + 1 on the inner one.
		Func<int, int, int> with = (a, b) => Enumerable.Range(0, t.Length / 3).Count(k => new[] { t[3 * k], t[3 * k + 1], t[3 * k + 2] }.Intersect(new[] { a, b }).Count() == 2);
		Assert.Equal(5, polygon.sides);
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(1, with(2 * i, (i + 1) % 5 * 2));
			Assert.Equal(1, with(2 * i + 1, (i + 1) % 5 * 2 + 1));
		}
	}
}
