/*
 * Drives the campaign end to end through the host, and checks its rules in-process. Host tests run
 * the game on a data folder with scripted commands and read the printed UI state. They then run
 * again on the same folder to check what was saved. In-process tests build a Governors conference
 * save with NewConference, drive EliminationLogic, PlayOffsLogic, PlayOffSimulator or
 * ChampionSceneController directly, and read the results back through CampaignManager.instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CampaignTests
{
	/// <summary>
	/// Shared prefix of every host run here: a tap on the title, then the campaign and start-game
	/// handlers pressed by name.
	/// </summary>
	static readonly string[] OpenCampaign = { "tap 640 360", "press PlayUIController.OnClickCampaignButton", "press PlayUIController.OnClickStartGame" };

	[Fact]
	public void AWonEliminationGameIsCountedWithTheRoundsOtherGamesAndKeptAfterARestart()
	{
		// A new data folder keeps saves from leaking between tests, and the second run below
		// reuses it to prove that progress persists.
		string data = HostRun.NewDataDir();
		// The run starts a team, picks the Governors conference, proceeds to eliminations and
		// plays. A forced win and a tap bring it back, and show prints the UI.
		string output = HostRun.Run(data, OpenCampaign.Concat(new[] {
			"click Canvas/Campaign/TeamSelection/StartButton",
			"click Canvas/Campaign/CampaignSelection/Conferences1/Governors",
			"click Canvas/Campaign/CampaignSelection/Proceed",
			"click Canvas/Campaign/Eliminations/Play",
			"press BSStoreMenu.TestCampaignWin",
			"tap 640 360",
			"show" }).ToArray());

		Assert.Contains("Canvas/Campaign/Eliminations/Record: W: 1 L: 0", output);
		Assert.Contains("Canvas/Campaign/Eliminations/Round: ROUND 2", output);
		// The player's game and the five other games of the round: six winners, six losers.
		Assert.Equal(6, Regex.Matches(output, @"Eliminations/Standings/\w+/Win: 1").Count);
		Assert.Equal(6, Regex.Matches(output, @"Eliminations/Standings/\w+/Lose: 1").Count);

		// This run uses the same folder and only reopens the campaign, so everything asserted must
		// come from the save rather than from memory.
		string restarted = HostRun.Run(data, OpenCampaign.Concat(new[] { "show" }).ToArray());

		Assert.Contains("Canvas/Campaign/TeamSelection/StartButton/Text: Continue Campaign", restarted);
		Assert.Contains("Canvas/Campaign/TeamSelection/Campaign: Governors ROOKIE", restarted);
		Assert.Contains("Canvas/Campaign/TeamSelection/Progress: Elimination", restarted);
		Assert.Contains("Canvas/Campaign/TeamSelection/Win: 1", restarted);
	}

	[Fact]
	public void ACampaignStartedAfterChoosingSave2IsKeptInSave2AndReopenedFromIt()
	{
		string data = HostRun.NewDataDir();
		// Choosing save 2 before starting sends the new campaign into that slot instead of the
		// default one.
		string[] save2 = { "click Canvas/Campaign/TeamSelection/SavesButton", "click Canvas/Campaign/SavePage/Save2" };
		HostRun.Run(data, OpenCampaign.Concat(save2).Concat(new[] {
			"click Canvas/Campaign/TeamSelection/StartButton",
			"click Canvas/Campaign/CampaignSelection/Conferences1/Commissioners",
			"click Canvas/Campaign/CampaignSelection/Proceed" }).ToArray());

		// The first show reads the default slot, which must still be unstarted. Choosing save 2
		// then reopens the campaign at round 1.
		string restarted = HostRun.Run(data, OpenCampaign.Concat(new[] { "show" }).Concat(save2).Concat(new[] { "show" }).ToArray());

		Assert.Contains("Canvas/Campaign/TeamSelection/Campaign: not started", restarted);
		Assert.Contains("Canvas/Campaign/Eliminations/Round: ROUND 1", restarted);
	}

	/// <summary>A fresh campaign save with the team's conference just created.</summary>
	static CampaignManager NewConference(Teams team)
	{
		HostRun.FreshGame();
		CampaignManager manager = CampaignManager.instance;
		manager.LoadCampaign(CampaignManager.SAVE_1);
		manager.CreateTeamData(team);
		manager.CreateConference(Conference.Governors);
		return manager;
	}

	/// <summary>
	/// Every team gets 11 minus its enum index in wins, so (Teams)0 has 11 and (Teams)7 has 4.
	/// Higher indices have fewer, which makes indices 0 to 7 exactly the top eight. The method
	/// returns whatever ComputeEliminationResults gives for the player's team.
	/// </summary>
	static List<Teams> EliminationAfterWins(Teams team)
	{
		NewConference(team);
		var logic = new GameObject("Eliminations").AddComponent<EliminationLogic>();
		logic.InitializeTeams();
		foreach (EliminationTeam elimTeam in logic.elimTeams) elimTeam.wins = 11 - (int)elimTeam.team;
		return logic.ComputeEliminationResults();
	}

	[Fact]
	public void TheTopEightAreSeededIntoThePlayoffsUnlessThePlayerIsOut()
	{
		List<Teams> seeds = EliminationAfterWins(Teams.Meralco);

		// With the player among the top eight, the seeds come back in win order, the eliminations
		// are marked completed and the quarter pairs are built.
		Assert.Equal(Enumerable.Range(0, 8).Select(i => (Teams)i), seeds);
		Playoffs playoffs = CampaignManager.instance.GetPlayoffsInfo();
		Assert.Equal(DataStatus.completed, CampaignManager.instance.GetEliminationInfo().status);
		Assert.Equal(new[] { "Alaska-NLEX", "BarakoBull-Meralco", "Blackwater-Kia", "Ginebra-GlobalPort" },
			playoffs.quarterBracket.Select(b => b.teamA + "-" + b.teamB));

		// With the player's team outside the top eight the result is null, the eliminations stay
		// ongoing and no quarter bracket is built.
		Assert.Null(EliminationAfterWins(Teams.RainOrShine));
		Assert.Equal(DataStatus.ongoing, CampaignManager.instance.GetEliminationInfo().status);
		Assert.Empty(CampaignManager.instance.GetPlayoffsInfo().quarterBracket);
	}

	[Fact]
	public void ARetriedBestOfThreeIsDecidedAtTwoWinsAndTheRoundMovesOn()
	{
		CampaignManager manager = NewConference(Teams.Alaska);
		List<Teams> seeds = Enumerable.Range(0, 8).Select(i => (Teams)i).ToList();
		// Starting once, faking a leftover round number and starting again checks that a retry
		// resets the playoffs.
		manager.StartingPlayoffs(seeds);
		manager.GetPlayoffsInfo().currentRoundNumber = 4; // left by a final lost in four games
		manager.StartingPlayoffs(seeds);                   // the retry
		var logic = new GameObject("PlayOffs").AddComponent<PlayOffsLogic>();
		// A value of 3 means best of three, so two wins decide a series; the final is best of
		// five.
		logic.quarterRound = 3;
		logic.semiRound = 3;
		logic.finalRound = 5;
		logic.InitializeTeams(() => { }, () => { });

		// One win out of three leaves the series ongoing and the round still at the quarter.
		logic.SubmitScoreWithOthers(80, 70);
		RoundBracket mine = logic.quarterBracket[0];
		Assert.Equal(BracketStatus.OnGoing, mine.status);
		Assert.Equal(PlayOffRound.Quarter, logic.currentRound);
		logic.SubmitScoreWithOthers(80, 70);

		Assert.Equal(BracketStatus.TeamAWinner, mine.status);
		Assert.Equal(2, mine.teamAWins);
		// SubmitScoreWithOthers also plays the other quarter series, so all four end at two wins.
		// The round then moves to the semi, with the player's team as team A of the first bracket.
		Assert.All(logic.quarterBracket, b => Assert.Equal(2, Math.Max(b.teamAWins, b.teamBWins)));
		Assert.Equal(PlayOffRound.Semi, manager.GetPlayoffsInfo().currentRound);
		Assert.Equal(Teams.Alaska, manager.GetPlayoffsInfo().semiBracket[0].teamA);
	}

	[Fact]
	public void AFinalLostByThePlayerEndsInEliminationAlsoAfterOneMoreGame()
	{
		CampaignManager manager = NewConference(Teams.Alaska);
		manager.StartingPlayoffs(Enumerable.Range(0, 8).Select(i => (Teams)i).ToList());
		Playoffs playoffs = manager.GetPlayoffsInfo();
		playoffs.currentRound = PlayOffRound.Finals;
		// Team B already has two of the three wins a best of five needs, so the player's next loss
		// decides the final.
		playoffs.finalBracket.Add(new RoundBracket { teamA = Teams.Alaska, teamB = Teams.Ginebra, teamBWins = 2 });
		var set = new GameObject("PlayOffs");
		var logic = set.AddComponent<PlayOffsLogic>();
		logic.finalRound = 5;
		var simulator = set.AddComponent<PlayOffSimulator>();
		// The window is a bare GameObject, so its activeSelf can be read after each game.
		simulator.eliminatedWindow = new GameObject("EliminatedWindow");
		logic.InitializeTeams(() => { }, () => { });

		logic.SubmitScoreWithOthers(70, 80); // the third loss decides the final
		// Hiding the window stands for the player choosing to continue. The next game must show it
		// again and leave the playoffs ongoing.
		simulator.HideEliminatedWindow();
		logic.SubmitScoreWithOthers(70, 80); // "Continue Campaign" and one more game

		Assert.True(simulator.eliminatedWindow.activeSelf);
		Assert.Equal(DataStatus.ongoing, playoffs.status);
	}

	[Fact]
	public void TheChampionshipRewardIsPaidOnceAndLeavingEndsCampaignMode()
	{
		HostRun.FreshGame();
		int coins = UserModel.instance.coins.GetAmount(), gems = UserModel.instance.gems.GetAmount();
		ScreenManagerSingleton.Instance.isOnCampaignMode = true;
		ChampionSceneController.Setup(CupType.GOVERNORS_CUP, 2, Teams.Ginebra);
		var scene = new GameObject("Champion");
		// Components added to an inactive object get their Awake only at SetActive(true), so
		// textFx and trophies are set before the controller starts.
		scene.SetActive(false);
		var champion = scene.AddComponent<ChampionSceneController>();
		champion.textFx = scene.AddComponent<TextFx.TextFxNative>();
		champion.trophies = new List<ChampionSceneController.Trophy>();
		scene.SetActive(true);

		// The controller is clicked twice, yet the asserts below expect 2000 coins and 10 gems
		// paid once and campaign mode switched off.
		champion.Click();
		champion.Click();

		Assert.Equal("YOU ARE THE GOVERNORS CUP", champion.textFx.m_text);
		Assert.True(UserModel.instance.unlockedTrophies.IsUnlockedTrophy(Teams.Ginebra, CupType.GOVERNORS_CUP, 2));
		Assert.Equal(coins + 2000, UserModel.instance.coins.GetAmount());
		Assert.Equal(gems + 10, UserModel.instance.gems.GetAmount());
		Assert.False(ScreenManagerSingleton.Instance.isOnCampaignMode);
	}
}
