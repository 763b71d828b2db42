using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Pause and time-out through the host, then their rules in-process (shared engine statics: one at a time).
/// </summary>
[Collection("Engine")]
public class TimeOutTests : IDisposable
{
	public void Dispose()
	{
		BSGameplaySettings.game_time_index = 1;
		BSGameManager.userJerseyIndex = 0;
	}

	static string Clock(string shown)
	{
		return Regex.Match(shown, @"Canvas/Scoreboard/GameClock: (\S+)").Groups[1].Value;
	}

	[Fact]
	public void EscapeStopsTheClockUntilContinueAndATimeOutChangesAPlayerAndPlaysOnFromTheSameClock()
	{
		// Each "scene" line starts a new part of the output: paused, resumed, paused for the time-out,
		// the time-out screen, after the pick, back on court, and the menu after Exit.
		string output = HostRun.Run(HostRun.NewDataDir(), "tap 640 360", "press PlayUIController.OnClickStartGame",
			"press VersusScreen.StartGame", "frames 120", "tap 640 360", "tap 640 360", "tap 640 360", "tap 640 360",
			"frames 300", "key Escape", "scene", "show", "frames 90", "show", "tap 840 60", "frames 60", "scene", "show",
			"key Escape", "scene", "show", "tap 640 60", "frames 60", "tap 640 360", "scene", "show",
			"tap 190 340", "tap 520 105", "scene", "show", "tap 1200 530", "tap 640 360", "scene", "show",
			"key Escape", "tap 440 60", "tap 390 180", "tap 640 360", "scene");
		string[] parts = output.Split("scene: ").Skip(1).ToArray();

		Assert.StartsWith("Test_101", parts[0]);
		Assert.Contains("Canvas/Settings/Panel/Background/Continue/Text: CONTINUE", parts[0]);
		Assert.Contains("Canvas/PausePopup/Panel/TimeOut/Text: Time out: 2", parts[0]);
		var paused = Regex.Matches(parts[0], @"Canvas/Scoreboard/GameClock: (\S+)");
		Assert.Equal(2, paused.Count);
		Assert.Equal(paused[0].Value, paused[1].Value);
		Assert.NotEqual(Clock(parts[0]), Clock(parts[1]));

		string clock = Clock(parts[2]);
		Assert.StartsWith("TimeOutScene", parts[3]);
		Assert.Contains("Canvas/TimeOutPanel/GameClock: Game Clock: " + clock, parts[3]);
		string before = Regex.Match(parts[3], @"Slot0/PlayerNameHolder\(Clone\)/Name: (.+)").Groups[1].Value;
		string after = Regex.Match(parts[4], @"Slot0/PlayerNameHolder\(Clone\)/Name: (.+)").Groups[1].Value;
		Assert.NotEqual(before, after);
		Assert.Contains("NEW " + after.Split(' ').Last(), parts[3]);

		Assert.StartsWith("Test_101", parts[5]);
		Assert.Equal(clock, Clock(parts[5]));
		Assert.Contains("Canvas/Scoreboard/Quarter: 1st", parts[5]);
		Assert.StartsWith("ScreenTest", parts[6]);
	}

	static BSGameManager StartMatch(int quarter)
	{
		var manager = HostRun.LoadMatch(quarter);
		StepUntil(() => InPlay(manager), 900);
		return manager;
	}

	/// <summary>Play is on and a player has the ball in hand.</summary>
	static bool InPlay(BSGameManager manager)
	{
		return manager.isPlay && manager.ball.currentStatusID == BallController.StatusID.Handled;
	}

	static void StepUntil(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	/// <summary>Through the loading scene's tap to the named scene.</summary>
	static void LoadThrough(string scene)
	{
		StepUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 120);
		Engine.Step(3);
		Engine.Tap(640, 360);
		Engine.Step(3);
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ATimeOutMidPeriodWithASubstitutionResumesThePeriodWithTheSameClocksScoreAndTheNewPlayer()
	{
		var manager = StartMatch(2);
		var ball = manager.ball;
		// A three by the user's player, from eight metres out.
		StepUntil(() => InPlay(manager) && ball.ownerPlayer.IsCurrentState(PlayerController.ActionStateID.Control), 3000);
		var shooter = ball.ownerPlayer;
		shooter.position = new Vector3(shooter.courtBasketID * 1f, 0f, 0f);
		ball.position = shooter.position + Vector3.up * 2f;
		ball.Shot(shooter);
		StepUntil(() => ball.currentStatusID != BallController.StatusID.Shot, 90);
		Assert.Equal(3, BSGameManager.teamAStats.GetOverallScore());
		StepUntil(() => InPlay(manager) && manager.shotClock < 20f, 900);

		Engine.HoldKey(KeyCode.Escape);
		Engine.Step();
		float gameClock = manager.gameClock, shotClock = manager.shotClock;
		int possession = ball.teamID;
		int scoreA = BSGameManager.teamAStats.GetOverallScore(), scoreB = BSGameManager.teamBStats.GetOverallScore();
		UnityEngine.Object.FindObjectOfType<PausePopup>().TimeOut();
		Assert.Equal(1, BSGameManager.TimeOutRemaining);
		LoadThrough("TimeOutScene");

		// The user's first player out, the first player of the roster strip in.
		AvatarLineup.instance.selectableAvatars[0].OnClick();
		var pick = AvatarLineup.instance.avatarSelection.container.GetComponentsInChildren<SelectableAvatar>()[0];
		BasketPlayer substitute = pick.avatarLoader.playerInfo.player;
		pick.OnClick();
		Assert.Same(substitute, TeamPlayerSelectionManager.Instance.Team1Player1);
		UnityEngine.Object.FindObjectOfType<TimeOutScreen>().Play();
		LoadThrough("Test_101");

		manager = UnityEngine.Object.FindObjectOfType<BSGameManager>();
		Engine.Step();
		Assert.Equal(2, BSGameManager.quarter);
		Assert.Equal(gameClock, manager.gameClock);
		Assert.Equal(shotClock, manager.shotClock);
		Assert.Equal(possession, manager.ball.teamID);
		Assert.Equal(scoreA, BSGameManager.teamAStats.GetOverallScore());
		Assert.Equal(scoreB, BSGameManager.teamBStats.GetOverallScore());
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<PlayerController>(), p => p.id == substitute.currentIndex && manager.IsUser(p));
		// The inbound restarts play with the same clocks, which then run on.
		StepUntil(() => manager.isPlay, 900);
		Assert.Equal(gameClock, manager.gameClock);
		Assert.Equal(shotClock, manager.shotClock);
		Engine.Step(30);
		Assert.True(manager.gameClock < gameClock);
		Assert.True(manager.shotClock < shotClock);
	}

	[Fact]
	public void TheJerseyToggleDressesTheUsersTeamAwayAndTheOpponentsHome()
	{
		StartMatch(1);
		SceneManager.LoadScene("TimeOutScene");
		Engine.Step();
		var avatars = AvatarLineup.instance.selectableAvatars;
		Assert.True(avatars[0].avatarLoader.playerInfo.isHome);

		Engine.Tap(80, 530);
		Engine.Step(2);

		Assert.Equal(1, BSGameManager.userJerseyIndex);
		Assert.False(avatars[0].avatarLoader.playerInfo.isHome);
		Assert.True(avatars[1].avatarLoader.playerInfo.isHome);
	}

	[Fact]
	public void WithNoTimeOutLeftTheTimeOutButtonDoesNothing()
	{
		var manager = StartMatch(1);
		Engine.HoldKey(KeyCode.Escape);
		Engine.Step();
		BSGameManager.TimeOutRemaining = 0;

		UnityEngine.Object.FindObjectOfType<PausePopup>().TimeOut();
		Engine.Step(90);

		Assert.Equal(0, BSGameManager.TimeOutRemaining);
		Assert.False(ScreenManagerSingleton.Instance.isTimeOut);
		Assert.Equal("Test_101", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LosingFocusPausesTheMatchAndGainingItDoesNot()
	{
		var manager = StartMatch(1);
		float clock = manager.gameClock;
		Engine.SendApplicationFocus(true);
		Engine.Step(30);
		Assert.True(manager.gameClock < clock);
		Assert.False(SettingsPanel.Instance().settingsPanelObject.activeSelf);

		Engine.SendApplicationFocus(false);
		Engine.Step();
		clock = manager.gameClock;
		Engine.Step(30);

		Assert.Equal(clock, manager.gameClock);
		Assert.True(SettingsPanel.Instance().settingsPanelObject.activeSelf);
	}
}
