using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
using System;
using DG.Tweening;
using Facebook.Unity;
using DarkTonic.MasterAudio;

public class QuarterScreen : MonoBehaviour {

	public Animator quarterPanel;
	public Animator halftimePanel;
	public QuarterRecap quarterRecap;
	public HalfTimeFinalRecap halftimefinalrecap;

	public bool isShown = false;
	public System.Action hideCallback;
	public TeamStatsTracker teamA;
	public TeamStatsTracker teamB;

	public int scoreA;
	public int scoreB;

	public static int numberOfGameFinished = 2;

	public GameObject ChooseSubs;
	public QUAVITIATeamPlayer player1,player2,player3,player4;
	public PlayerRosterContoller playerRosterController;

	private PlayerConfig playerConfig;
	private TeamConfig teamConfig;
	private BasketballTeam team1Stats;
	private BasketballTeam team2Stats;

	private bool adLoaded = true;

	private bool isDebug =false;

	void Awake() {
#if UNITY_IOS || UNITY_ANDROID
		FB.Init(SetInit, OnHideUnity);
#endif
	}

	private void SetInit() {
		if(FB.IsLoggedIn) {
		} else {
		}
	}

	private void OnHideUnity(bool isGameShown) {
		if (!isGameShown) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}


	// Use this for initialization
	void Start () {


		teamConfig = Resources.Load("Teams/Teams") as TeamConfig;
		playerConfig = Resources.Load("Players/Players") as PlayerConfig;
		playerRosterController.OnSubstitute += ReloadPlayers;

		if(isDebug) {
			teamA = new TeamStatsTracker ();
			teamB = new TeamStatsTracker ();

			BasketPlayer player1 = playerConfig.GetPlayersOfTeam(Teams.Purefoods)[0];
			BasketPlayer player2 = playerConfig.GetPlayersOfTeam(Teams.Purefoods)[1];
			BasketPlayer player3 = playerConfig.GetPlayersOfTeam(Teams.Ginebra)[0];
			BasketPlayer player4 = playerConfig.GetPlayersOfTeam(Teams.Ginebra)[1];
			TeamPlayerSelectionManager.Instance.SetTeam1(teamConfig.GetTeam(Teams.Purefoods),player1, player2);
			TeamPlayerSelectionManager.Instance.SetTeam2(teamConfig.GetTeam(Teams.Ginebra), player3, player4);

		} else {
			teamA = BSGameManager.teamAStats;
			teamB = BSGameManager.teamBStats;

		}
				




		if (TeamPlayerSelectionManager.Instance.Team1 != null) {
			teamA.SetTeam (TeamPlayerSelectionManager.Instance.Team1.TeamID);
			teamB.SetTeam (TeamPlayerSelectionManager.Instance.Team2.TeamID);
		} else {
			teamA.SetTeam (Teams.Purefoods);
			teamB.SetTeam (Teams.Ginebra);
		}

		List<BasketPlayer> team2Players = null;
		if (ScreenManagerSingleton.Instance.isOnCampaignMode) {
			ConferenceData conferenceData = CampaignManager.instance.GetCurrentConferenceData();
			if (conferenceData != null) {
				team2Players = playerConfig.GetActivePlayersOfTeamInConference(teamB.GetTeam(), conferenceData.conference);
			}
		} else {
			team2Players = playerConfig.GetActivePlayersOfTeam(teamB.GetTeam());
		}

		if (team2Players != null) {
			team2Players.Shuffle();
			if (team2Players.Count > 0) {
				TeamPlayerSelectionManager.Instance.Team2Player1 = team2Players[0];
			}

			if (team2Players.Count > 1) {
				TeamPlayerSelectionManager.Instance.Team2Player2 = team2Players[1];
			}
		}

		team1Stats = teamConfig.GetTeam(teamA.GetTeam());
		team2Stats = teamConfig.GetTeam(teamB.GetTeam());
		player1.TeamChanged(teamA.GetTeam(), true);
		player2.TeamChanged(teamA.GetTeam(), true);
		player3.TeamChanged(teamB.GetTeam(), true);
		player4.TeamChanged(teamB.GetTeam(), true);

		scoreA = teamA.GetOverallScore ();
		scoreB = teamB.GetOverallScore ();

		quarterRecap.homeLogo.sprite = Resources.Load<Sprite> (team1Stats.logoLocation);
		quarterRecap.awayLogo.sprite = Resources.Load<Sprite> (team2Stats.logoLocation);

		halftimefinalrecap.homeLogo.sprite = quarterRecap.homeLogo.sprite;
		halftimefinalrecap.awayLogo.sprite = quarterRecap.awayLogo.sprite;
		

		quarterRecap.HomeScore.text = scoreA + "";
		quarterRecap.AwayText.text = scoreB + "";

		halftimefinalrecap.homeScore.text = scoreA + "";
		halftimefinalrecap.awayScore.text = scoreB + "";

		halftimefinalrecap.homeName.text = team1Stats.displayName;
		halftimefinalrecap.awayName.text = team2Stats.displayName;

		halftimefinalrecap.homeQuarterScores [0].text = teamA.GetQuarterScore (1) + "";
		halftimefinalrecap.homeQuarterScores [1].text = teamA.GetQuarterScore (2) + "";
		halftimefinalrecap.homeQuarterScores [2].text = teamA.GetQuarterScore (3) + "";
		halftimefinalrecap.homeQuarterScores [3].text = teamA.GetQuarterScore (4) + "";

		halftimefinalrecap.awayQuarterScores [0].text = teamB.GetQuarterScore (1) + "";
		halftimefinalrecap.awayQuarterScores [1].text = teamB.GetQuarterScore (2) + "";
		halftimefinalrecap.awayQuarterScores [2].text = teamB.GetQuarterScore (3) + "";
		halftimefinalrecap.awayQuarterScores [3].text = teamB.GetQuarterScore (4) + "";

		halftimefinalrecap.homeTotalScore.text = scoreA + "";
		halftimefinalrecap.awayTotalScore.text = scoreB + "";

		ShowQuarterScreen (teamA.GetTeam (), scoreA, teamB.GetTeam (), scoreB, BSGameManager.quarter);

		ReloadPlayers();

		if (!isDebug) {
			GetMVPs();
			GetMVPs();
		}


		if (((BSGameManager.quarter - 1) == 2) || ((BSGameManager.quarter - 1) >= 4 && scoreA != scoreB)) {

			if ((BSGameManager.quarter - 1) == 2) {
				//Half Time FINAL PLAYER RECAP SCREEN - STATISTICS VIEW
				BSGameManager.ChangeCourt ();
				halftimefinalrecap.HalftimeLogo.SetActive (true);	
				halftimePanel.SetTrigger ("startShow");
			}
			else {				
				//Quarter FINAL PLAYER RECAP SCREEN - STATISTICS VIEW
				EndGameReward ();

				ShowEndGameBonusRequest ();

				halftimefinalrecap.FinalLogo.SetActive (true);

				AdBuddizBinding.ShowAd();
				numberOfGameFinished++;

				if(SaveCore.PlayerSaveData.HadRatedGame == 0 && numberOfGameFinished > 2) {
					ShowRateGameRequest ();
					numberOfGameFinished = 0;
				}



				halftimePanel.SetTrigger ("startShow");
			}

		} else {
			//QUARTER PLAYER RECAP SCREEN
			quarterPanel.SetTrigger ("startShow");
		}
	}

	public void Update() {
		if (!playSound) {
			playSound = true;
				CheckPlaylist ();
		}
	}


	bool playSound = false;

	public void CheckPlaylist() {
		PlaylistController playlistController = MasterAudio.OnlyPlaylistController;
		/*
		* Do not always call playlistController.ControllerIsReady since it can have a delay.
		* Ping ControllerIsReady only when you need to call its methods in the
		* single frame (except for Update).
		*/
		if (playlistController.ControllerIsReady) {
			string playlistName = playlistController.PlaylistName; // note: this doesn't ping ControllerIsReady.

			if(ScreenManagerSingleton.Instance.isOnPlaySigleGame) {
					MasterAudio.ChangePlaylistByName("Liga", true);
			} else if (ScreenManagerSingleton.Instance.isOnCampaignMode) {
					MasterAudio.ChangePlaylistByName("LigaNgMgaBida", true);
			}
		} else {
			// Not ready yet: Update checks again on the next frame.
			playSound = false;
		}
	}
				
	private void ShowRateGameRequest() {
		ModalPanel.Show ("HOW ARE YOU LIKING THE GAME? TELL US WHAT YOU THINK",
			null,
			RemindMeLater, ShowRateGame, null,
			"REMIND ME LATER", "RATE THE GAME!", null,
			"RATE", "");
	}

	private void ShowRateGame() {
		SaveCore.PlayerSaveData.HadRatedGame = 1;
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.phslam");
		AnalyticsManager.instance.RatingsTapped ("Yes");
	}

	private void RemindMeLater() {
		AnalyticsManager.instance.RatingsTapped ("No");
	}

	private void ShowEndGameBonusRequest() {
		bool isRemoveAdsEnabled = false;
		if(PlayerPrefs.HasKey ("removeAds") && PlayerPrefs.GetInt ("removeAds", 0) == 1) {
			isRemoveAdsEnabled = true;
		}

		if(isRemoveAdsEnabled) {
			return;
		}

		if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
			ModalPanel.Show ("DOUBLE YOUR COINS?",
				(RewardConfig.instance.coinReward.image.LoadAsSprite ()),
				ShowEndGameAds, null, null,
				"WATCH VIDEO", "CANCEL", null,
				"BONUS REWARD", "");
		}
	}

	private void ShowEndGameAds() {
		MasterAudio.MuteAllPlaylists ();
		UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions ();
		options.resultCallback = (result) => {
			MasterAudio.UnmuteAllPlaylists();
			if(result == UnityEngine.Advertisements.ShowResult.Finished) {
				EndGameBonusReward();
			}
		};
		UnityEngine.Advertisements.Advertisement.Show (null, options);
	}

	private void EndGameBonusReward() {
		bool playerTeamIsWinner = teamA.GetOverallScore() > teamB.GetOverallScore();
		int difficulty = BSGameplaySettings.GetDifficulty;
		if (playerTeamIsWinner) {

			if	(difficulty == 1)
				UserModel.instance.RewardViaCode("rookie_win_bonus");
			else if (difficulty == 2)
				UserModel.instance.RewardViaCode("veteran_win_bonus");
			if (difficulty == 3)
				UserModel.instance.RewardViaCode("legend_win_bonus");
			if (difficulty == 4)
				UserModel.instance.RewardViaCode("hardcore_win_bonus");
		}
		else {
			if	(difficulty == 1)
				UserModel.instance.RewardViaCode("rookie_lose_bonus");
			else if (difficulty == 2)
				UserModel.instance.RewardViaCode("veteran_lose_bonus");
			if (difficulty == 3)
				UserModel.instance.RewardViaCode("legend_lose_bonus");
			if (difficulty == 4)
				UserModel.instance.RewardViaCode("hardcore_lose_bonus");
		}
	}

	private void EndGameReward() {
		bool playerTeamIsWinner = teamA.GetOverallScore() > teamB.GetOverallScore();
		int difficulty = BSGameplaySettings.GetDifficulty;
		if (playerTeamIsWinner) {

			if	(difficulty == 1) {
				AchievementModel.UnlockAchievement(CloudOnce.CloudIDs.AchievementIDs.WinvsRookie);
				UserModel.instance.RewardViaCode("rookie_win");
			}
			else if (difficulty == 2) {
				AchievementModel.UnlockAchievement(CloudOnce.CloudIDs.AchievementIDs.WinvsVeteran);
				UserModel.instance.RewardViaCode("veteran_win");
			}
			else if (difficulty == 3) {
				AchievementModel.UnlockAchievement(CloudOnce.CloudIDs.AchievementIDs.WinvsLegend);
				UserModel.instance.RewardViaCode("legend_win");
			}
			else if (difficulty == 4) {
				AchievementModel.UnlockAchievement(CloudOnce.CloudIDs.AchievementIDs.WinvsHardcore);
				UserModel.instance.RewardViaCode("hardcore_win");
			}
		}
		else {
			if	(difficulty == 1)
				UserModel.instance.RewardViaCode("rookie_lose");
			else if (difficulty == 2)
				UserModel.instance.RewardViaCode("veteran_lose");
			if (difficulty == 3)
				UserModel.instance.RewardViaCode("legend_lose");
			if (difficulty == 4)
				UserModel.instance.RewardViaCode("hardcore_lose");
		}

		bool isRemoveAdsEnabled = false;
		if(PlayerPrefs.HasKey ("removeAds") && PlayerPrefs.GetInt ("removeAds", 0) == 1) {
			isRemoveAdsEnabled = true;
		}

		if (!isRemoveAdsEnabled && ThankYouAdsChecker.hasWatchedAds) {
			UserModel.instance.RewardViaCode("thank_you_bonus");
		}
	}



	public void GetMVPs() {
		PlayerStatsTracker MVP = teamA.GetMVP ();
		BasketPlayer player = playerConfig.GetPlayer(MVP.GetID());
		halftimefinalrecap.homePlayerName.text = player.formatedName;
		Debug.Log (teamA.GetTeam());
		Debug.Log (player.getTeamPlayerData(teamA.GetTeam()));
		Debug.Log (player.getTeamPlayerData(teamA.GetTeam()).portraitLocation);

		if (player.currentIndex >= 1000000) {
			halftimefinalrecap.homeMVP.sprite = Resources.Load<Sprite> ("portraits/defaultpic");
		}
		else {
			halftimefinalrecap.homeMVP.sprite = Resources.Load<Sprite> (player.getTeamPlayerData(teamA.GetTeam()).portraitLocation);
		}

		halftimefinalrecap.homeFGs.text = Mathf.RoundToInt(MVP.fieldGoalPercentage * 100)  + "%";
		halftimefinalrecap.home3pts.text = MVP.threePointsScored + "";
		halftimefinalrecap.homeDunks.text = MVP.dunksSuccess + "";
		halftimefinalrecap.homePTS.text = MVP.score + "";
		halftimefinalrecap.homeAssist.text = MVP.assist + "";
		halftimefinalrecap.homeSteal.text = MVP.stealSuccess + "";
		halftimefinalrecap.homeBlocks.text = MVP.blockSuccess + "";
		halftimefinalrecap.homeRebound.text = MVP.reboundSuccess + "";


		MVP = teamB.GetMVP ();
		player = playerConfig.GetPlayer(MVP.GetID());
		halftimefinalrecap.awayPlayerName.text = player.formatedName;
		if (player.currentIndex >= 1000000) {
			halftimefinalrecap.awayMVP.sprite = Resources.Load<Sprite> ("portraits/defaultpic");
		}
		else {
			halftimefinalrecap.awayMVP.sprite = Resources.Load<Sprite> (player.getTeamPlayerData(teamB.GetTeam()).portraitLocation);
		}


		halftimefinalrecap.awayFGs.text = Mathf.RoundToInt(MVP.fieldGoalPercentage * 100)  + "%";
		halftimefinalrecap.away3pts.text = MVP.threePointsScored + "";
		halftimefinalrecap.awayDunks.text = MVP.dunksSuccess + "";
		halftimefinalrecap.awayPTS.text = MVP.score + "";
		halftimefinalrecap.awayAssist.text = MVP.assist + "";
		halftimefinalrecap.awaySteal.text = MVP.stealSuccess + "";
		halftimefinalrecap.awayBlocks.text = MVP.blockSuccess + "";
		halftimefinalrecap.awayRebound.text = MVP.reboundSuccess + "";
	}

	public void ReloadPlayers() {
		TeamPlayerSelectionManager selectionManager = TeamPlayerSelectionManager.Instance;
		quarterRecap.homePlayer1Text.text = selectionManager.Team1Player1.formatedName;
		quarterRecap.homePlayer2Text.text = selectionManager.Team1Player2.formatedName;
		quarterRecap.awayPlayer1Text.text = selectionManager.Team2Player1.formatedName;
		quarterRecap.awayPlayer2Text.text = selectionManager.Team2Player2.formatedName;
	}

	public void ShowPlayerRoster() {
		ChooseSubs.SetActive (true);
	}

	public void HidePlayerRoster() {
		ChooseSubs.SetActive (false);
	}

	public void HalfTimeFinalHide () {
		if (!FBButton.gameObject.activeSelf)
			return;

		if ((BSGameManager.quarter - 1) >= 4 && scoreA != scoreB) {			
			if(ScreenManagerSingleton.Instance.isOnCampaignMode) {

				MatchInfo matchInfo = new MatchInfo();
				matchInfo.teamAScore = BSGameManager.teamAStats.GetOverallScore();
				matchInfo.teamBScore = BSGameManager.teamBStats.GetOverallScore();

				CampaignManager.instance.matchInfo = matchInfo;
			} else {
				CampaignManager.instance.matchInfo = null;
			}

			SceneLoader.LoadScene ("ScreenTest");
		} else {
			halftimePanel.SetTrigger ("startHide");	
			quarterPanel.SetTrigger ("startShow");
		}
	}

	public void Hide() {
		SceneLoader.LoadScene ("Test_101");
	}

	public void ShowQuarterScreen(Teams homeTeam, int homeScore, Teams awayTeam, int awayScore, int quarter) {

		quarterRecap.UpdateInfo(quarter-1);

	}

	// Facebook Integration

	private bool isProcessing = false;

	public void ShareOnFacebook() {
		FBButton.gameObject.SetActive (false);
		if (!FB.IsLoggedIn) {
			FB.LogInWithPublishPermissions (new List<string> () { "publish_actions" }, OnSSLoginComplete);

		} else {
			StartCoroutine (ShareScreenshot ());
		}

	}

	public void OnSSLoginComplete(IResult result) {
		if (result.Error != null) {
			Debug.Log(result.Error);
			FBButton.gameObject.SetActive (true);
		} else {
			if (FB.IsLoggedIn) {
				StartCoroutine (ShareScreenshot ());
			} else {
				FBButton.gameObject.SetActive (true);
			}
		}
	}

	IEnumerator ShareScreenshot()
	{

		if (isProcessing == false) {
			isProcessing = true;
			yield return new WaitForEndOfFrame ();

			Texture2D screenTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
			screenTexture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
			screenTexture.Apply ();

			byte[] dataToSave = screenTexture.EncodeToPNG ();
			Destroy (screenTexture);
			string destination = Path.Combine (Application.persistentDataPath, System.DateTime.Now.ToString ("yyyy-MM-dd-HHmmss") + ".png");
			File.WriteAllBytes (destination, dataToSave);

			WWWForm wwwForm = new WWWForm ();
			wwwForm.AddBinaryData ("image", dataToSave, "Screenshot.png");
			FB.API ("me/photos", Facebook.Unity.HttpMethod.POST, ShareScreenShotCallback, wwwForm);
			isProcessing = false;
		}
	}

	void ShareScreenShotCallback(IResult result) {
		if (result.Error != null) {
			FBButton.gameObject.SetActive (true);
			ModalPanel.Show ("SCREENSHOT HAS NOT BEEN POSTED TO YOUR WALL",
				null,
				null, null, null,
				"OK", null, null, "ERROR", "");
		} else {
			FBButton.gameObject.SetActive (true);
			ModalPanel.Show ("SCREENSHOT HAS BEEN POSTED TO YOUR WALL SUCCESSFULLY",
				null,
				null, null, null,
				"OK", null, null, "SUCCESS", "");
		}
	}

	void UpdateFBFeedStrings() {
		bool isGameFinished = false;
		if ((BSGameManager.quarter - 1) >= 4 && scoreA != scoreB) {
			isGameFinished = true;
		}

		if (isGameFinished) {
			if (scoreA > scoreB) {
				FeedLinkDescription = string.Format ("I played {0} and WON against {1} with the final score of {2} to {3}!.", TeamPlayerSelectionManager.Instance.Team1.displayName, TeamPlayerSelectionManager.Instance.Team2.displayName, (scoreA + ""), (scoreB + ""));
				FeedLinkCaption = "Experience the same thrill in QUAVITIA Philippine Slam! The first official game of the QUAVITIA.";
			} else {
				FeedLinkDescription = string.Format("I played {0} and LOST against {1} with the final score of {2} to {3}!.", TeamPlayerSelectionManager.Instance.Team1.displayName, TeamPlayerSelectionManager.Instance.Team2.displayName, scoreA + "", scoreB + "");
				FeedLinkCaption = "Experience the same thrill in QUAVITIA Philippine Slam! The first official game of the QUAVITIA.";
			}
		} else {
			FeedLinkName = "QUAVITIA Slam! Halftime!";
			FeedLinkDescription = string.Format("Its Halftime and I'm playing {0} against {1}. ", TeamPlayerSelectionManager.Instance.Team1.displayName, TeamPlayerSelectionManager.Instance.Team2.displayName );
			FeedLinkCaption = "Experience the same thrill in QUAVITIA Philippine Slam! The first official game of the QUAVITIA.";
		}
	}


	private string FeedToId = string.Empty,
	FeedLink = "www.slamgame.example",
	FeedLinkName = "QUAVITIA Philippine Slam",
		FeedLinkCaption = ("Download QUAVITIA Philippine Slam!"),
		FeedLinkDescription = "QUAVITIA Philippine Slam! is the Official mobile game of the QUAVITIA!",
		FeedPicture = "http://www.studio.example/shareimg.png",
		FeedMediaSource = string.Empty,
		FeedActionName = string.Empty,
		FeedActionLink = string.Empty,
		FeedReference = string.Empty;
	private bool IncludeFeedProperties;
	private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

	public Button FBButton;

	void CallFBFeed() {
		UpdateFBFeedStrings ();
		
		Dictionary<string, string[]> feedProperties = null;
		if (IncludeFeedProperties)
		{
			feedProperties = FeedProperties;
		}
	}

	protected void Callback(IResult result) {

	}

	void CallFBLogin() {
		FB.LogInWithReadPermissions(new List<string> (){"public_profile", "email", "user_friends"}, LoginCallback);
		return;
	}

	void LoginCallback(IResult result) {
		if (FB.IsLoggedIn) {
			CallFBFeed ();
		} else {
		}
	}

	void OnEnable () {
		AdBuddizManager.didFailToShowAd += didFailToShowAd;
		AdBuddizManager.didShowAd += didShowAd;
		AdBuddizManager.didHideAd += didHideAd;
	}
	
	void OnDisable () {
		AdBuddizManager.didFailToShowAd -= didFailToShowAd;
		AdBuddizManager.didShowAd -= didShowAd;
		AdBuddizManager.didHideAd -= didHideAd;
	}

	void didFailToShowAd(string adBuddizError) {
		AdBuddizBinding.LogNative ("DidFailToShowAd: " + adBuddizError);
		Debug.Log("Unity: DidFailToShowAd: " + adBuddizError);
	}
	
	void didShowAd() {
		AdBuddizBinding.LogNative ("DidShowAd");
		Debug.Log("Unity: DidShowAd");
	}
	
	void didHideAd() {
		AdBuddizBinding.LogNative ("DidHideAd");
		Debug.Log("Unity: DidHideAd");
	}
}
