/*
 * Checks the quarter recap: a whole short match through the host, then each recap case in-process.
 * Recap builds a new game at a given quarter number and fixes the statics the recap reads:
 * jump-ball winner, difficulty, games finished and the ad flag. It sets both scores through
 * one-player stat trackers and loads the quarterrecap scene, and the tests read the panels, the
 * dialog text and the saved coins. CloseModal presses a dialog button and steps a frame so the
 * next dialog can appear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A whole match through the host, then the recap's rules in-process (shared engine statics: one at a time).
/// </summary>
[Collection("Engine")]
public class RecapTests
{
	// One period from the recap: Continue (halftime/final), Next period, the loading tap, the period, the loading tap.
	static readonly string[] Period = { "tap 840 70", "tap 1120 60", "tap 640 360", "frames 4000", "tap 640 360", "show" };

	[Fact]
	public void AMatchOfShortPeriodsEndsInTheFinalWhoseRewardIsInTheSavedCoinsAndTheMenu()
	{
		string data = HostRun.NewDataDir();
		// GameTimeIndex 0 picks the shortest period length, so each frames 4000 plays out a whole
		// period.
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{ \"GameTimeIndex\": 0 }");
		// The run starts a match from the title, taps through the pre-game and plays the first
		// period.
		var commands = new List<string> { "tap 640 360", "press PlayUIController.OnClickStartGame", "press VersusScreen.StartGame",
			"frames 120", "tap 640 360", "tap 640 360", "tap 640 360", "tap 640 360", "frames 4000", "tap 640 360", "show" };
		// Three more periods and a spare for an overtime; after the final the spare's taps fall on the menu hub.
		for (int i = 0; i < 4; i++) commands.AddRange(Period);
		// Continue after the final, print the scene, then the tap at 80 660 and show print the hub
		// with the new coin total.
		commands.AddRange(new[] { "tap 840 70", "tap 1120 60", "scene", "tap 80 660", "show" });
		string output = HostRun.Run(data, commands.ToArray());

		Assert.Contains("Canvas/QuarterPanel/Quarter1: END OF 1ST QUARTER", output);
		Assert.Contains("Canvas/HalftimePanel/HalftimeLogo: HALFTIME", output);
		Assert.Contains("Canvas/QuarterPanel/Quarter3: END OF 3RD QUARTER", output);
		string final = output.Substring(output.IndexOf("Canvas/HalftimePanel/FinalLogo: FINAL"));
		// The scores are read only after the final logo, so totals printed after earlier periods
		// are skipped.
		int home = int.Parse(Regex.Match(final, @"homeTotalScore: (\d+)").Groups[1].Value);
		int away = int.Parse(Regex.Match(final, @"awayTotalScore: (\d+)").Groups[1].Value);
		// A tie would go to overtime, so the final must have a winner.
		Assert.NotEqual(home, away);
		int announced = int.Parse(Regex.Match(final, @"You have earned <color=yellow>(\d+) Coins!").Groups[1].Value);
		Assert.Equal(RewardConfig.instance.GetReward(home > away ? "rookie_win" : "rookie_lose").coins, announced);
		// The halftime interstitial's thank-you bonus is paid with the final reward.
		int coins = 1000 + announced + RewardConfig.instance.GetReward("thank_you_bonus").coins;
		Assert.Contains("scene: ScreenTest", final);
		// The format pads with zeros and groups digits, so 1175 appears as 0,001,175, matching the
		// hub's counter.
		Assert.Contains("Canvas/MainMenu/UserPanel/Main/Currency/Coins: " + coins.ToString("0,000,000"), final);

		// Loading the same folder afresh proves the coins were saved, not just shown.
		HostRun.FreshGame(data);
		Assert.Equal(coins, UserModel.instance.coins.GetAmount());
	}

	/// <summary>The recap after the given period has ended (quarter already advanced), at these scores.</summary>
	static QuarterScreen Recap(int quarter, int homeScore, int awayScore, int difficulty = 1)
	{
		// The quarter number is the one after advancing: 3 follows the second period (halftime), 5
		// the fourth, and 6 the first overtime.
		var starters = HostRun.NewGame(quarter);
		BSGameManager.jumpballWinnerID = 1;
		BSGameplaySettings.difficulty_level = difficulty;
		QuarterScreen.numberOfGameFinished = 2;
		ThankYouAdsChecker.hasWatchedAds = false;
		// Each side's total is the single score its one-player tracker is given.
		BSGameManager.teamAStats = Team(starters[0][0], homeScore);
		BSGameManager.teamBStats = Team(starters[1][0], awayScore);
		SceneManager.LoadScene("quarterrecap");
		Engine.Step();
		return UnityEngine.Object.FindObjectOfType<QuarterScreen>();
	}

	static TeamStatsTracker Team(BasketPlayer player, int score)
	{
		var team = new TeamStatsTracker();
		var controller = new GameObject(player.lastName).AddComponent<PlayerController>();
		controller.id = (int)player.currentIndex;
		team.LoadPlayer(controller);
		team.AddScore(score, 1);
		return team;
	}

	/// <summary>
	/// Returns null when no dialog is up, so tests can assert that nothing was asked.
	/// </summary>
	static string ModalText() { return ModalPanel.IsActive() ? ModalPanel.Instance().question.text : null; }

	static void CloseModal(Func<ModalPanel, Button> button)
	{
		button(ModalPanel.Instance()).onClick.Invoke();
		Engine.Step();
	}

	[Fact]
	public void ATieAfterTheFourthPaysNothingAndNextPlaysOvertime()
	{
		// At 20-20 after the fourth there is no final and no reward, so coins stay at the starting
		// 1000, and the quarter panel is shown instead.
		QuarterScreen screen = Recap(5, 20, 20);

		Assert.False(screen.halftimefinalrecap.FinalLogo.activeSelf);
		Assert.True(screen.quarterPanel.GetBool("startShow"));
		Assert.Null(ModalText());
		Assert.Equal(1000, UserModel.instance.coins.GetAmount());
		screen.HalfTimeFinalHide();
		Engine.Step();
		// Hiding the halftime/final part alone stays in the recap. Hide and the loading tap then
		// start overtime in Test_101 at quarter 5 with the score kept.
		Assert.Equal("quarterrecap", SceneManager.GetActiveScene().name);

		screen.Hide();
		Engine.Step();
		Engine.Tap(640, 360);
		Engine.Step(3);
		Assert.Equal("Test_101", SceneManager.GetActiveScene().name);
		Assert.Equal(5, BSGameManager.quarter);
		Assert.Equal(20, BSGameManager.teamAStats.GetOverallScore());
	}

	[Fact]
	public void AWinPaysTheDifficultysRewardSavesItAndWithNoAdOffersNoBonusThenAsksForARating()
	{
		// A 30-24 win at difficulty 2 pays 150 coins, so 1000 becomes 1150.
		QuarterScreen screen = Recap(5, 30, 24, 2);

		Assert.True(screen.halftimefinalrecap.FinalLogo.activeSelf);
		Assert.Equal("30", screen.halftimefinalrecap.homeTotalScore.text);
		Assert.Equal("You have earned <color=yellow>150 Coins!</color>", ModalText());
		Assert.Equal(1150, UserModel.instance.coins.GetAmount());
		// Reloading the prefs and dropping the model makes the next access read the saved 1150.
		PlayerPrefs.Reload();
		UserModel.instance = null;
		Assert.Equal(1150, UserModel.instance.coins.GetAmount());

		CloseModal(m => m.yesButton);
		Assert.Equal("HOW ARE YOU LIKING THE GAME? TELL US WHAT YOU THINK", ModalText());
		CloseModal(m => m.noButton);
		// Declining the rating prompt still marks the game as rated, and no further dialog
		// follows.
		Assert.Equal(1, SaveCore.PlayerSaveData.HadRatedGame);
		Assert.Null(ModalText());
	}

	[Fact]
	public void AFinishedDoubleCoinsAdPaysTheBonusOnTop()
	{
		// The next ad reports finished, so accepting the offer doubles the 25-coin reward for this
		// overtime loss: 1000 + 25 + 25 = 1050.
		Advertisement.TestFinishNextAd = true;
		QuarterScreen screen = Recap(6, 40, 44);
		Assert.Equal("You have earned <color=yellow>25 Coins!</color>", ModalText());

		CloseModal(m => m.yesButton);
		Assert.Equal("DOUBLE YOUR COINS?", ModalText());
		CloseModal(m => m.yesButton);
		Assert.Equal(1050, UserModel.instance.coins.GetAmount());
	}

	[Fact]
	public void HalftimeSwitchesSidesAndThanksForTheInterstitialWithABonus()
	{
		QuarterScreen screen = Recap(3, 10, 6);

		Assert.True(screen.halftimefinalrecap.HalftimeLogo.activeSelf);
		Assert.True(screen.quarterRecap.quarterGO[1].activeSelf);
		// Halftime switches sides, which shows as the jump-ball winner flipped from 1 to -1.
		Assert.Equal(-1, BSGameManager.jumpballWinnerID);
		// The interstitial counts as watched, and the thank-you dialog opens.
		Assert.True(ThankYouAdsChecker.hasWatchedAds);
		Assert.StartsWith("Thank you for watching our sponsors Ads!", ModalText());
		screen.HalfTimeFinalHide();
		Assert.True(screen.quarterPanel.GetBool("startShow"));
		Assert.True(screen.halftimePanel.GetBool("startHide"));
	}

	[Fact]
	public void SharingWithNobodyLoggedInLogsTheErrorAndGivesTheButtonBack()
	{
		QuarterScreen screen = Recap(5, 12, 8);
		var log = new List<string>();
		// Log lines go to a list and the logger is restored in finally, so a failure doesn't leave
		// later tests logging into this list.
		Engine.Log = log.Add;
		try
		{
			screen.ShareOnFacebook();
		}
		finally
		{
			Engine.Log = Console.WriteLine;
		}

		Assert.Contains("Facebook is not available", log);
		// The share fails with nobody logged in, and the button is shown again.
		Assert.True(screen.FBButton.gameObject.activeSelf);
		screen.HalfTimeFinalHide();
		Engine.Step();
		// After the final, leaving the recap goes through the loading scene.
		Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
	}
}
