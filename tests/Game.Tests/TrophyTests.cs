/*
 * Checks won trophies in two ways. Through the host, a saved profile with two Ginebra Governors
 * Cup wins must show one gold trophy in Ginebra's room and none in Alaska's, and a tap on the
 * stand must open a pop-up naming the cup and the best difficulty. In-process, GetBestTrophy must
 * return the highest difficulty won by a team in a cup, or NONE.
 */
using UnityEngine;
using Xunit;

public class TrophyTests
{
	[Fact]
	public void AWonTrophyStandsInItsTeamsRoomAndATapOnItNamesCupAndDifficulty()
	{
		string dataDir = HostRun.FreshGame();
		UserModel.instance.unlockedTrophies.UnlockTrophy(Teams.Ginebra, CupType.GOVERNORS_CUP, (int)Difficulty.VETERAN);
		UserModel.instance.unlockedTrophies.UnlockTrophy(Teams.Ginebra, CupType.GOVERNORS_CUP, (int)Difficulty.LEGEND);
		// The host run reads this data directory, so the profile and PlayerPrefs are written out
		// before it starts.
		UserModel.instance.SaveLocal();
		PlayerPrefs.Save();

		// Title, main menu, the trophy room through the loading scene; Alaska's room (60, 660), then Ginebra's
		// (160, 560); a tap on each room's Governors stand (660, 360); the pop-up closed; back to the menu.
		string output = HostRun.Run(dataDir, "tap 640 360", "press MainScreen.GoToTrophyRoom", "tap 640 360", "scene",
			"tap 60 660", "tap 660 360", "show", "tap 160 560", "show", "tap 660 360", "show",
			"tap 1180 660", "show", "tap 60 40", "tap 640 360", "scene");
		// Each show prints the Back label, so the pieces after the trophy room's scene line follow
		// the shows in order: Alaska's room, Ginebra's room, the pop-up, and the menu after
		// closing it.
		string[] shows = output.Split("scene: TrophiesMain")[1].Split("Canvas/Back/Text: Back");

		Assert.Contains("UI Root/BannerALASKA: ALASKA", shows[1]);
		// Alaska won nothing, so neither a trophy nor a pop-up label appears after the tap on its
		// stand.
		Assert.DoesNotContain(" trophy", shows[1]);
		Assert.DoesNotContain("trophylabel", shows[1]);
		Assert.Contains("UI Root/BannerGINEBRA: GINEBRA", shows[2]);
		Assert.Contains("Trophies/GOVERNORS_CUP/Gold: Gold trophy", shows[2]);
		// Splitting into two pieces means exactly one trophy shows, so the two wins appear as a
		// single gold trophy.
		Assert.Equal(2, shows[2].Split(" trophy").Length);
		// LEGEND is named rather than VETERAN because the pop-up shows the best difficulty won.
		Assert.Contains("Canvas/TrophyPopUp/trophylabel: GOVERNORS CUP - LEGEND", shows[3]);
		Assert.Contains("Canvas/TrophyPopUp/GOVERNORS_CUP/Gold: Gold trophy", shows[3]);
		Assert.DoesNotContain("TrophyPopUp", shows[4]);
		Assert.Contains("scene: ScreenTest", shows[4]);
	}

	[Fact]
	public void TheBestTrophyIsTheHighestDifficultyWonByThatTeamInThatCup()
	{
		// A new UnlockableTrophy starts with no unlocks, so only the three calls below count.
		var trophies = new UnlockableTrophy();
		trophies.UnlockTrophy(Teams.Ginebra, CupType.GOVERNORS_CUP, (int)Difficulty.HARDCORE);
		trophies.UnlockTrophy(Teams.Ginebra, CupType.GOVERNORS_CUP, (int)Difficulty.ROOKIE);
		trophies.UnlockTrophy(Teams.Ginebra, CupType.CHRISTMAS_CUP, (int)Difficulty.VETERAN);

		// Unlocking ROOKIE after HARDCORE does not lower the best. TrophyTeam.GINEBRA.ToTeams()
		// must map to the same team as Teams.Ginebra.
		Assert.Equal(Difficulty.HARDCORE, trophies.GetBestTrophy(TrophyTeam.GINEBRA.ToTeams(), CupType.GOVERNORS_CUP));
		Assert.Equal(Difficulty.VETERAN, trophies.GetBestTrophy(Teams.Ginebra, CupType.CHRISTMAS_CUP));
		// A cup this team never won, and a team that never won this cup, both give NONE.
		Assert.Equal(Difficulty.NONE, trophies.GetBestTrophy(Teams.Ginebra, CupType.ALLFILIPINO_CUP));
		Assert.Equal(Difficulty.NONE, trophies.GetBestTrophy(TrophyTeam.STARSHOTS.ToTeams(), CupType.GOVERNORS_CUP));
	}
}
