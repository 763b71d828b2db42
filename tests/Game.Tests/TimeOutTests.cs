/*
 * Checks pausing and exiting through a separate host run, then the time-out's rules in-process by
 * driving the engine frame by frame. In-process tests begin with StartMatch, which loads a quarter
 * and steps until a player handles the ball, and cross scenes with LoadThrough, which taps through
 * the loading scene. Match state lives in statics on BSGameManager and the gameplay settings, so
 * the tests share them and must run one at a time. Dispose resets the jersey index and game time
 * index after each test.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Pause and exit through the host, then the time-out's rules in-process (shared engine statics: one at a time).
/// </summary>
[Collection("Engine")]
public class TimeOutTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test and disposes it afterwards, so every test starts
	/// with jersey index 0 and game time index 1, whatever the previous one set.
	/// </summary>
	public void Dispose()
	{
		BSGameplaySettings.game_time_index = 1;
		BSGameManager.userJerseyIndex = 0;
	}

	[Fact]
	public void EscapeStopsTheClockUntilContinueAndExitLeavesForTheMenu()
	{
		// Each "scene" line starts a new part of the output: paused, resumed, and the menu after Exit.
		string output = HostRun.Run(HostRun.NewDataDir(), HostRun.Match("frames 300", "key Escape", "scene", "show", "frames 90", "show",
			"tap 840 60", "frames 60", "scene", "show", "key Escape", "tap 440 60", "tap 390 180", "tap 640 360", "scene"));
		// Skip(1) drops the output before the first scene line, leaving three parts in order:
		// paused, resumed, and the menu after Exit.
		string[] parts = output.Split("scene: ").Skip(1).ToArray();

		Assert.StartsWith("Test_101", parts[0]);
		Assert.Contains("Canvas/Settings/Panel/Background/Continue/Text: CONTINUE", parts[0]);
		Assert.Contains("Canvas/PausePopup/Panel/TimeOut/Text: Time out: 2", parts[0]);
		// Two clock readings taken 90 frames apart while paused must match, so the clock stood
		// still.
		var paused = Regex.Matches(parts[0], @"Canvas/Scoreboard/GameClock: (\S+)");
		Assert.Equal(2, paused.Count);
		Assert.Equal(paused[0].Value, paused[1].Value);
		// The resumed part's clock differs from the paused one, so Continue restarted it.
		Assert.NotEqual(HostRun.Clock(parts[0]), HostRun.Clock(parts[1]));
		Assert.StartsWith("ScreenTest", parts[2]);
	}

	/// <summary>
	/// Waits up to 900 steps for the ball to be in hand, so the returned manager is already in live
	/// play.
	/// </summary>
	static BSGameManager StartMatch(int quarter)
	{
		var manager = HostRun.LoadMatch(quarter);
		HostRun.StepUntil(() => InPlay(manager), 900);
		return manager;
	}

	/// <summary>Play is on and a player has the ball in hand.</summary>
	static bool InPlay(BSGameManager manager)
	{
		return manager.isPlay && manager.ball.currentStatusID == BallController.StatusID.Handled;
	}

	/// <summary>Through the loading scene's tap to the named scene.</summary>
	static void LoadThrough(string scene)
	{
		// Waits up to 120 steps for the loading scene, taps it, then checks that the expected
		// scene is the one that loaded.
		HostRun.StepUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 120);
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
		HostRun.StepUntil(() => InPlay(manager) && ball.ownerPlayer.IsCurrentState(PlayerController.ActionStateID.Control), 3000);
		var shooter = ball.ownerPlayer;
		shooter.position = new Vector3(shooter.courtBasketID * 1f, 0f, 0f);
		ball.position = shooter.position + Vector3.up * 2f;
		ball.Shot(shooter);
		// Steps until the ball leaves the Shot status, which is when the basket has been scored
		// and counted.
		HostRun.StepUntil(() => ball.currentStatusID != BallController.StatusID.Shot, 90);
		Assert.Equal(3, BSGameManager.teamAStats.GetOverallScore());
		// Waits for play to resume after the basket, with the shot clock run down below 20.
		HostRun.StepUntil(() => InPlay(manager) && manager.shotClock < 20f, 900);

		Engine.HoldKey(KeyCode.Escape);
		Engine.Step();
		// The snapshot is taken after the pause step, so these are the values the resumed period
		// must restore.
		float gameClock = manager.gameClock, shotClock = manager.shotClock;
		string clockText = manager.scoreboardDisplay.gameClockLabel.text;
		int possession = ball.teamID;
		int scoreA = BSGameManager.teamAStats.GetOverallScore(), scoreB = BSGameManager.teamBStats.GetOverallScore();
		// The pause popup's TIME OUT.
		Engine.Tap(640, 60);
		Engine.Step(2);
		// The popup started with two time-outs, so using one leaves one.
		Assert.Equal(1, BSGameManager.TimeOutRemaining);
		LoadThrough("TimeOutScene");
		// The time-out scene ends its current-time label with the scoreboard's clock text captured
		// before the pause.
		Assert.EndsWith(clockText, UnityEngine.Object.FindObjectOfType<TimeOutManager>().currentTimeText.text);

		// The user's first player out, the first player of the roster strip in; the lineup names him.
		AvatarLineup.instance.selectableAvatars[0].OnClick();
		var pick = AvatarLineup.instance.avatarSelection.container.GetComponentsInChildren<SelectableAvatar>()[0];
		BasketPlayer substitute = pick.avatarLoader.playerInfo.player;
		pick.OnClick();
		Engine.Step();
		// The substitute now holds the team's first player slot.
		Assert.Same(substitute, TeamPlayerSelectionManager.Instance.Team1Player1);
		Assert.Equal(substitute.firstName + "\n" + substitute.lastName, AvatarLineup.instance.slots[0].Find("PlayerNameHolder(Clone)/Name").GetComponent<Text>().text);
		UnityEngine.Object.FindObjectOfType<TimeOutScreen>().Play();
		LoadThrough("Test_101");

		// The scene was reloaded, so the old manager reference is stale and the new one must be
		// found.
		manager = UnityEngine.Object.FindObjectOfType<BSGameManager>();
		Engine.Step();
		Assert.Equal(2, BSGameManager.quarter);
		Assert.Equal(gameClock, manager.gameClock);
		Assert.Equal(shotClock, manager.shotClock);
		Assert.Equal(possession, manager.ball.teamID);
		Assert.Equal(scoreA, BSGameManager.teamAStats.GetOverallScore());
		Assert.Equal(scoreB, BSGameManager.teamBStats.GetOverallScore());
		// The new player must be on court under the user's control, matched by his roster index.
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<PlayerController>(), p => p.id == substitute.currentIndex && manager.IsUser(p));
		// The inbound restarts play with the same clocks, which then run on.
		HostRun.StepUntil(() => manager.isPlay, 900);
		Assert.Equal(gameClock, manager.gameClock);
		Assert.Equal(shotClock, manager.shotClock);
		// Thirty steps after the inbound, both clocks have counted down from the saved values.
		Engine.Step(30);
		Assert.True(manager.gameClock < gameClock);
		Assert.True(manager.shotClock < shotClock);
	}

	[Fact]
	public void TheJerseyToggleDressesTheUsersTeamAwayAndTheOpponentsHome()
	{
		StartMatch(1);
		// Loads the time-out scene directly rather than through the pause popup, because only the
		// lineup's jersey display is under test.
		SceneManager.LoadScene("TimeOutScene");
		Engine.Step();
		var avatars = AvatarLineup.instance.selectableAvatars;
		// Before the toggle, the user's team wears home.
		Assert.True(avatars[0].avatarLoader.playerInfo.isHome);

		Engine.Tap(80, 530);
		Engine.Step(2);

		// After the toggle, the jersey index is 1, the user's team wears away and the opponents
		// wear home.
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
		// The count is zeroed only after the pause, so the popup is already open when TimeOut is
		// called.
		BSGameManager.TimeOutRemaining = 0;

		UnityEngine.Object.FindObjectOfType<PausePopup>().TimeOut();
		// Ninety frames give any scene change time to start, yet the count stays at 0, the
		// time-out flag stays off and the match scene stays active.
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
		// Gaining focus leaves the clock running and the settings panel hidden.
		Engine.SendApplicationFocus(true);
		Engine.Step(30);
		Assert.True(manager.gameClock < clock);
		Assert.False(SettingsPanel.Instance().settingsPanelObject.activeSelf);

		Engine.SendApplicationFocus(false);
		Engine.Step();
		// The clock is read after the frame in which focus is lost, so the next 30 frames must
		// leave it unchanged while the settings panel shows.
		clock = manager.gameClock;
		Engine.Step(30);

		Assert.Equal(clock, manager.gameClock);
		Assert.True(SettingsPanel.Instance().settingsPanelObject.activeSelf);
	}
}
