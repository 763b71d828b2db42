/*
 * Runs the pre-match versus screen. ShowVersusScreen picks default teams for the two roster
 * updaters, turns on the versus visuals and writes a label built from the difficulty and campaign
 * progress. StartGame then plays a three-part matchup announcement and, once it finishes, either
 * shows the tutorial or loads the gameplay scene. GoToMainScreen hides the visuals and routes back
 * using flags on ScreenManagerSingleton. Awake publishes the instance in the static SP and loads
 * the team config that ShowVersusScreen reads, so Awake must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class VersusScreen : MonoBehaviour {
    public GameObject lightning;
    public GameObject vsText;
    public GameObject playSingleGameText;
    public GameObject configButton;

    public QUAVITIATeamPlayer player1;
    public QUAVITIATeamPlayer player2;
    public QUAVITIATeamPlayer player3;
    public QUAVITIATeamPlayer player4;

    public Text p1TapToChange, p2TapToChange;
    public Text gameModeText;

    /// <summary>
    /// Graphics that disableRaycast makes non-interactable while the matchup audio plays.
    /// </summary>
    public List<GraphicIgnoreRaycast> uiBehind = new List<GraphicIgnoreRaycast>();
    /// <summary>
    /// Graphics turned on for the normal entry and off for the elimination entry.
    /// </summary>
    public List<GraphicIgnoreRaycast> eliminationUIDisabled = new List<GraphicIgnoreRaycast>();

    public GameObject vsScreenFront;
    public GameObject vsScreenBack;

    public GameObject playerSelectionCanvas;

    public PlayerRosterContoller playerRosterController;

    public QUAVITIATeamRosterUpdater team1;
    public QUAVITIATeamRosterUpdater team2;

    private TeamConfig teamConfig;

    public TutorialPanel tutorialPanel;

    public static VersusScreen SP;

    public void Awake() {
        SP = this;
        teamConfig = Resources.Load ("Teams/Teams") as TeamConfig;
    }

    public void Start () {
        lightning.gameObject.SetActive (false);
    }

    /// <summary>
    /// The label has up to three lines: mode, stage and difficulty. Example: campaign in the
    /// Governors conference, elimination completed, Semi round, Veteran gives Governors Cup, Semi
    /// Finals and Veteran on separate lines. An unmatched difficulty leaves the last line empty.
    /// </summary>
    void ShowGameModeText () {
        string difficultyString = string.Empty;
        int difficultyId = BSGameplaySettings.GetDifficulty;
        if (difficultyId == (int)Difficulty.ROOKIE) {
            difficultyString = "Rookie";
        } else if (difficultyId == (int)Difficulty.VETERAN) {
            difficultyString = "Veteran";
        } else if (difficultyId == (int)Difficulty.LEGEND) {
            difficultyString = "Legend";
        } else if (difficultyId == (int)Difficulty.HARDCORE) {
            difficultyString = "Hardcore";
        }

        string versusText = "Single Game";

        // The text stays Single Game unless campaign mode has current conference data.
        if (ScreenManagerSingleton.Instance.isOnCampaignMode) {
            CampaignManager manager = CampaignManager.instance;
            ConferenceData currentConferenceData = manager.GetCurrentConferenceData();
            if (currentConferenceData != null) {
                versusText = string.Empty;
                if (currentConferenceData.conference == Conference.Philippines)
                    versusText += "All Filipino Cup";
                else if (currentConferenceData.conference == Conference.Commisioner)
                    versusText += "Commisioners";
                else if (currentConferenceData.conference == Conference.Governors)
                    versusText += "Governors Cup";
                else if (currentConferenceData.conference == Conference.Ranida)
                    versusText += "Ranida Cup";

                // Once elimination is completed the playoff round is shown; an unmatched round
                // adds no second line.
                if (currentConferenceData.elimination.status == DataStatus.completed) {
                    if (currentConferenceData.playoffs.currentRound == PlayOffRound.Quarter) {
                        versusText += "\nQuarter Finals";
                    } else if (currentConferenceData.playoffs.currentRound == PlayOffRound.Semi) {
                        versusText += "\nSemi Finals";
                    } else if (currentConferenceData.playoffs.currentRound == PlayOffRound.Finals) {
                        versusText += "\nFinals";
                    }
                } else {
                    versusText += "\nElimination";
                }
            }
        }

        gameModeText.text = versusText + "\n" + difficultyString;
    }

    /// <summary>
    /// Passes true for randomStarterTeam, so the Alaska arguments are ignored and both sides start
    /// random.
    /// </summary>
    public void ShowVersusScreen() {
        ShowVersusScreen (true, Teams.Alaska, Teams.Alaska);
        enableDisableRaycast (eliminationUIDisabled, true);
        p1TapToChange.gameObject.SetActive (true);
        p2TapToChange.gameObject.SetActive (true);
    }

    /// <summary>
    /// Precedence for the default teams: the saved last teams when isLoadLastTeamAndPlayer is set,
    /// else t1 and t2 when randomStarterTeam is false, else two random distinct teams. The random
    /// picks are made in every case and are simply overwritten when another source applies.
    /// </summary>
    public void ShowVersusScreen(bool randomStarterTeam, Teams t1, Teams t2) {
    	List<BasketballTeam> teams = teamConfig.GetSortedTeams;
      int totalTeams = teams.Count;
      // Random.Range with ints excludes the upper bound, so indices stay within the list.
      int teamOneIndex = Random.Range (0, totalTeams);
      team1.defaultTeam = teams [teamOneIndex].TeamID;

      int teamTwoIndex = Random.Range (0, totalTeams);
      // Redraws until the two indices differ, which needs at least two teams to end.
      while (teamOneIndex == teamTwoIndex) {
        teamTwoIndex = Random.Range(0, totalTeams);
      }

      team2.defaultTeam = teams [teamTwoIndex].TeamID;

      if (!randomStarterTeam) {
        team1.defaultTeam = t1;
        team2.defaultTeam = t2;
      }

      if (ScreenManagerSingleton.Instance.isLoadLastTeamAndPlayer) {
        TeamPlayerSelectionManager selectionManager = TeamPlayerSelectionManager.Instance;
        team1.defaultTeam = selectionManager.Team1.TeamID;
        team1.player1.isUsingPreviousPlayer = true;
        team1.player2.isUsingPreviousPlayer = true;

        team2.defaultTeam = selectionManager.Team2.TeamID;
        team2.player1.isUsingPreviousPlayer = true;
        team2.player2.isUsingPreviousPlayer = true;

        // Cleared so the saved teams are restored only on this one showing.
        ScreenManagerSingleton.Instance.isLoadLastTeamAndPlayer = false;
      }

        lightning.gameObject.SetActive (true);
        
        vsScreenFront.SetActive (true);
        vsScreenBack.SetActive (true);
        vsText.SetActive (true);

        ShowGameModeText ();
    }

    /// <summary>
    /// Elimination entry: disables the graphics in eliminationUIDisabled, sets the settings panel
    /// to pregame mode with timer settings but no difficulty settings, and hides player two's
    /// tap-to-change label.
    /// </summary>
    public void ShowVersusScreenFromEliminationScreen () {
      enableDisableRaycast (eliminationUIDisabled, false);

      if (SettingsPanel.Instance ()) {
        SettingsPanel.Instance ().isPregamePanel = true;
        SettingsPanel.Instance ().hasDifficultySettings = false;
        SettingsPanel.Instance ().hasTimerSettings = true;
      }
        p2TapToChange.gameObject.SetActive (false);
    }

    /// <summary>
    /// Activates the object before playing so a hidden object can animate; PlayAnimationBackward
    /// does not activate it.
    /// </summary>
    private PBAUIAnimationEvent PlayAnimation (string name, GameObject gameobject) {
      gameobject.SetActive (true);
      PBAUIAnimationEvent animationEvent = gameobject.GetComponent<PBAUIAnimationEvent>();
      animationEvent.Play(name);

      return animationEvent;
    }

    /// <summary>
    /// Hides the versus visuals and clears the previous-player flags. In campaign mode it leaves
    /// campaign mode, returns to the elimination or playoffs view matching screenState, then sets
    /// screenState to TitleScreen. In single-game mode it clears that flag and shows the main
    /// screen. With neither flag set, only the visuals are hidden.
    /// </summary>
    public void GoToMainScreen() {
        lightning.gameObject.SetActive (false);
        vsText.gameObject.SetActive (false);
        vsScreenBack.SetActive (false);
        vsScreenFront.SetActive (false);

        team1.player1.isUsingPreviousPlayer = false;
        team1.player2.isUsingPreviousPlayer = false;

        team2.player1.isUsingPreviousPlayer = false;
        team2.player2.isUsingPreviousPlayer = false;

        if (ScreenManagerSingleton.Instance.isOnCampaignMode) {
            ScreenManagerSingleton.Instance.isOnCampaignMode = false;
            Debug.Log ("isonCampaign mode " + ScreenManagerSingleton.Instance.isOnCampaignMode);
            if (ScreenManagerSingleton.Instance.screenState == ScreenManagerSingleton.ScreenState.EliminationScreen) {
                GetComponent<CampaignScreen> ().ShowCampaignScreenEliminationFromVersusScreen ();
            } else if (ScreenManagerSingleton.Instance.screenState == ScreenManagerSingleton.ScreenState.PlayOffs) {
                GetComponent<CampaignScreen> ().ShowCampaignScreenPlayOffsFromVersusScreen ();
            }
            ScreenManagerSingleton.Instance.screenState = ScreenManagerSingleton.ScreenState.TitleScreen;
        } else if (ScreenManagerSingleton.Instance.isOnPlaySigleGame) {
            ScreenManagerSingleton.Instance.isOnPlaySigleGame = false;
            GetComponent<MainScreen> ().ShowMainScreen ();
        }
    }

    /// <summary>
    /// Looks up each side's currently selected team and maps it to its audio group name before
    /// starting the announcement.
    /// </summary>
    public void PlayMatchupSound () {
      QUAVITIATeamRosterController p1TeamRController = team1.GetComponent<QUAVITIATeamRosterController> ();
      QUAVITIATeamRosterController p2TeamRController = team2.GetComponent<QUAVITIATeamRosterController> ();

      string teamSoundName1 = GetTeamGroupName(p1TeamRController.GetCurrentTeamSelected ("PlayMatchupSound+GetTeamGroupName").TeamID);
      string teamSoundName2 = GetTeamGroupName(p2TeamRController.GetCurrentTeamSelected ("PlayMatchupSound+GetTeamGroupName").TeamID);

      StartCoroutine (PlayMatchup(teamSoundName1, teamSoundName2));
    }

    /// <summary>
    /// Blocks input on uiBehind, then plays team one's name, the matchup sound and team two's name
    /// in turn, each waiting for the previous one to finish, and only then changes scene.
    /// </summary>
    IEnumerator PlayMatchup(string teamName1, string teamName2) {
       disableRaycast();
       yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(teamName1));
       yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished("matchup"));
       yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(teamName2));

       ChangeScene ();
    }

    /// <summary>
    /// StartCoroutine runs PlayMatchup up to its first yield before returning, so input is already
    /// blocked when the ads flag is reset.
    /// </summary>
    public void StartGame () {
        PlayMatchupSound ();
        ThankYouAdsChecker.hasWatchedAds = false;
    }

    private void ChangeScene() {
      // When QUAVITIAPref.FirstTime() is true the tutorial is shown and no scene loads.
      if (QUAVITIAPref.FirstTime ()) {
        tutorialPanel.ShowTutorial(true);
      } else {
        vsText.gameObject.SetActive (false);
        // Resets BSGameManager and sets SceneLoader.showAd before the gameplay scene loads.
        BSGameManager.Reset ();
        SceneLoader.showAd = true;
        SceneLoader.LoadScene ("Test_101");
      }
    }

    public void ShowPlayerSelectionCanvas () {
        playerSelectionCanvas.SetActive (true);
    }

    public void hidePlayerSelectionCanvas () {
        playerSelectionCanvas.SetActive (false);
    }

    private PBAUIAnimationEvent PlayAnimationBackward (string name, GameObject gameobject) {
      PBAUIAnimationEvent animationEvent = gameobject.GetComponent<PBAUIAnimationEvent>();
      animationEvent.PlayBackward(name);

      return animationEvent;
    }

  /// <summary>
  /// Maps a team to its audio group name; any team without a case gets an empty string.
  /// </summary>
  public string GetTeamGroupName(Teams team) {
    string groupName = string.Empty;
    switch (team) {
    case Teams.Alaska:
      groupName = "teamname_alaska";
      break;
    case Teams.BarakoBull:
      groupName = "teamname_barakobull";
      break;
    case Teams.Blackwater:
      groupName = "teamname_blackwater";
      break;
    case Teams.GlobalPort:
      groupName = "teamname_globalport";
      break;
    case Teams.Kia:
      groupName = "teamname_kia_carnival";
      break;
    case Teams.Meralco:
      groupName = "teamname_meralco";
      break;
    case Teams.NLEX:
      groupName = "teamname_NLEX";
      break;
    case Teams.Purefoods:
      groupName = "teamname_purefoods";
      break;
    case Teams.RainOrShine:
      groupName = "teamname_rainorshine";
      break;
    case Teams.SanMiguel:
      groupName = "teamname_sanmiguel";
      break;
    case Teams.TalkNText:
      groupName = "teamname_tnt";
      break;
    case Teams.Ginebra:
      groupName = "teamname_ginebra";
      break;
    case Teams.Gilas1:
      groupName = "teamname_gilas";
      break;
    case Teams.Gilas2:
      groupName = "teamname_gilas2";
      break;
    case Teams.Gilas3:
      groupName = "teamname_gilas3";
      break;
    case Teams.Gilas4:
      groupName = "teamname_gilas4";
      break;
    case Teams.North2015:
      groupName = "teamname_allstarsnorth";
      break;
    case Teams.South2015:
      groupName = "teamname_allstarssouth";
      break;
    case Teams.North2016:
      groupName = "teamname_allstarsnorth2016";
      break;
    case Teams.South2016:
      groupName = "teamname_allstarssouth2016";
      break;
    }

    return groupName;
  }

    public void disableRaycast () {
      for (int i = 0; i < uiBehind.Count; i++) {
        uiBehind [i].interactable = false;
      }
    }

    /// <summary>
    /// Sets interactable on every graphic in the given list; disableRaycast does the same for
    /// uiBehind, with false only.
    /// </summary>
    public void enableDisableRaycast (List<GraphicIgnoreRaycast> list, bool enable) {
        foreach (GraphicIgnoreRaycast item in list) {
            item.interactable = enable;
        }
    }


}
