/*
 * Runs the campaign front end: choosing a team, choosing a conference, the elimination and playoff
 * screens, and the hand-off to the versus screen or the championship scene. Campaign progress is
 * read and written through the CampaignManager.instance singleton, and the team being looked at
 * always comes from the roster controller's current selection. Awake hooks ShowTeamProgress to the
 * roster's scroll snap, so the progress panel refreshes each time the roster settles on a team.
 * LoadData waits for the manager's isDoneInitializing flag before it fills the difficulty list and
 * the panel. The four screen objects are switched by the GoTo methods, and GetState reads back
 * which one is active.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QUAVITIACampaignController : MonoBehaviour
{
    /// <summary>
    /// Values reported by GetState, one for each of the four screen objects.
    /// </summary>
    public enum CampaignScreenStatus
    {
        TeamSelection,
        CampaignSelection,
        Elimination,
        PlayOffs
    }

    /// <summary>
    /// Campaign IDs accepted by SetChosenCampaign; any other number leaves the conference field
    /// unchanged.
    /// </summary>
    const int AllFilipino = 1;
    const int Governors = 2;
    const int Commissioners = 3;
    const int Renrivik = 4;
    const int Christmas = 5;

    /// <summary>
    /// Cached in Awake from CampaignManager.instance, so it relies on that singleton being assigned
    /// before this Awake runs.
    /// </summary>
    private CampaignManager campaignManager;

    /// <summary>
    /// Set by SetChosenCampaign and read by ProceedToEliminationScreen when it creates the new
    /// conference.
    /// </summary>
    public Conference conference;

    #region UI Controls

    public QUAVITIATeamRosterController teamRosterController;
    public StandingsController standingsController;

    public Text campaignText;
    public Text progressText;
    public Text winText;
    public Text loseText;

    public Button resetButton;
    public Text startButtonText;

    public OptionListButton difficultyOption;
    /// <summary>
    /// One scroll view per difficulty, in the same order as the difficulty option list;
    /// DifficultyChanged keeps only the matching one active.
    /// </summary>
    public List<GameObject> scrollViews;

    #endregion

    #region Screens

    public GameObject teamSelection;
    public GameObject campaignSelection;
    public GameObject eliminations;
    public GameObject playOffs;
    #endregion

    public ScreenManager screenManager;

    #region Initiailization

    /// <summary>
    /// Assigned in Awake, so if more than one controller wakes, the last one to wake is the one
    /// returned.
    /// </summary>
    static QUAVITIACampaignController instance = null;
    public static QUAVITIACampaignController Instance { get { return instance; } }

    void Awake()
    {
        instance = this;

        campaignManager = CampaignManager.instance;

        // Runs whenever the roster snaps to a team (the roster plays that team's announcer itself).
        teamRosterController.GetComponent<UIScrollSnap>().OnLerpDoneAction += ShowTeamProgress;
    }

    private void Initialize()
    {
        CheckPlaylist();
        LoadData();
    }

    /// <summary>
    /// Loads save slot 1 only when no save data is current yet, then defers the UI refresh until
    /// the manager reports it has finished initializing.
    /// </summary>
    public void LoadData()
    {
        Debug.Log("Loaded Local Data");

        // Slot 1 unless a slot has been chosen or loaded already.
        if (CampaignManager.instance.CurrentSaveData == null)
        {
            CampaignManager.instance.LoadCampaign(CampaignManager.SAVE_1);
        }


        StartCoroutine(CheckCampaignManagerFinishInitializing());
    }
    IEnumerator CheckCampaignManagerFinishInitializing()
    {
        // Polls once per frame, so the difficulty list and progress panel are never filled from a
        // half-loaded manager.
        while(!CampaignManager.instance.isDoneInitializing)
        {
            yield return null;
        }

        difficultyOption.Load(new System.String[] { "rookie", "veteran", "legend", "hardcore" });
        // The stored level is one-based while the option index is zero-based: level 2 gives index
        // 1, the second entry in the list.
        difficultyOption.index = BSGameplaySettings.campaign_difficulty_level - 1;

        Debug.Log("campaign controller started " + CampaignManager.instance.CurrentTeam);

        ShowTeamProgress();
        
    }

    /// <summary>
    /// Points the roster at the given team and then reloads campaign data for it.
    /// </summary>
    public void InitializeForTeam(BasketballTeam basketballTeam)
    {
        Teams team = basketballTeam.TeamID;

        UIScrollSnap snap = teamRosterController.GetComponent<UIScrollSnap>();

        // The snap is initialized before the roster is reordered, so the screen index set below
        // applies to the new layout.
        snap.Init();

        teamRosterController.CenterTeamInList(team);
        teamRosterController.ArrangeTeamOrder();

        // The index is taken after ArrangeTeamOrder, because reordering can move the team to a
        // different position.
        int iScreenIndex = teamRosterController.GetIndexByTeam(team);
        snap.StartingScreen = iScreenIndex;
        snap.setScreen(iScreenIndex);

        teamRosterController.ChangeAlpha(team, false, false);

        CheckPlaylist();
        LoadData();
    }

    /// <summary>
    /// Switches the playlist named "Liga" to "LigaNgMgaBida" and restarts playback; any other
    /// playlist is left playing.
    /// </summary>
    public void CheckPlaylist()
    {
        string currentPlaylistName = MasterAudio.OnlyPlaylistController.PlaylistName;
        if (currentPlaylistName == "Liga")
        {
            MasterAudio.ChangePlaylistByName("LigaNgMgaBida", true);
        }
    }
    #endregion

    #region Progress Stuffs
    /// <summary>
    /// Fills the progress panel for the roster's selected team, in one of three states: no team
    /// data, team data without a conference in progress, or a conference in elimination or
    /// playoffs.
    /// </summary>
    public void ShowTeamProgress()
    {
        BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("ShowTeamProgress");
        TeamData teamData = CampaignManager.instance.GetTeamData(basketballTeam.TeamID);

        //No Team Data is available
        if (teamData == null)
        {
            SetTeamData("not started", "none", "0", "0");

            resetButton.interactable = false;
            startButtonText.text = "Start Campaign";
        }
        else
        {
            startButtonText.text = "Continue Campaign";
            resetButton.interactable = true;

            string campaign = "not started";
            string progress = "none";
            string win = "0";
            string lose = "0";

            ConferenceData conferenceData = CampaignManager.instance.GetInprogressConference(teamData);

            //no conference data available
            if (conferenceData == null)
            {
                campaign = "not started";
            }
            else
            {
                campaign = conferenceData.conference.ToString();

                Elimination elimination = conferenceData.elimination;
                Playoffs playoffs = conferenceData.playoffs;

                // Elimination is checked before playoffs; if neither is in progress, the panel
                // shows "none" with 0 wins and 0 losses.
                if (elimination.status == EliminationStatus.Inprogress)
                {
                    progress = "Elimination";

                    EliminationTeam eliminationTeam = GetMyTeamOnElimination(elimination);
                    win = eliminationTeam.wins + "";
                    lose = eliminationTeam.lose + "";
                }
                else if (playoffs.status == PlayOffsStatus.Inprogress)
                {
                    progress = "PlayOffs - " + playoffs.currentRound;

                    // In a playoff series the wins are the selected team's series wins and the
                    // losses are the opponent's: if the team is teamA with teamAWins 2 and
                    // teamBWins 1, the panel shows 2 and 1.
                    RoundBracket myBracket = GetMyRoundBracket(playoffs);

                    if (myBracket != null)
                    {
                        if (myBracket.teamA == playoffs.team)
                        {
                            win = myBracket.teamAWins + "";
                            lose = myBracket.teamBWins + "";
                        }
                        else if (myBracket.teamB == playoffs.team)
                        {
                            win = myBracket.teamBWins + "";
                            lose = myBracket.teamAWins + "";
                        }
                    }
                }
                // The difficulty name goes on a second line under the conference name.
                campaign = campaign + "\n" + conferenceData.difficultyName.ToString();
            }

            SetTeamData(campaign, progress, win, lose);
        }


    }
    /// <summary>
    /// Picks the bracket list for the current round and returns the first bracket in which
    /// playoffs.team is either side, or null if it plays in none.
    /// </summary>
    RoundBracket GetMyRoundBracket(Playoffs playoffs)
    {
        List<RoundBracket> rounds = null;
        switch (playoffs.currentRound)
        {
            case PlayOffRound.Quarter:
                rounds = playoffs.quarterBracket;
                break;
            case PlayOffRound.Semi:
                rounds = playoffs.semiBracket;
                break;
            case PlayOffRound.Finals:
                rounds = playoffs.finalBracket;
                break;

        }

        foreach (RoundBracket bracket in rounds)
        {
            if (bracket.teamA == playoffs.team)
            {
                return bracket;
            }
            else if (bracket.teamB == playoffs.team)
            {
                return bracket;
            }
        }

        return null;
    }
    /// <summary>
    /// Matches against the roster's current selection, not a team stored in the elimination, and
    /// returns null when no entry matches.
    /// </summary>
    EliminationTeam GetMyTeamOnElimination(Elimination elim)
    {
        BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("GetMyTeamOnElimination");
        List<EliminationTeam> list = elim.elimTeams;
        foreach (EliminationTeam team in list)
        {
            if (team.team == basketballTeam.TeamID)
            {
                return team;
            }
        }

        return null;
    }

    private void SetTeamData(string campaign, string progress, string win, string lose)
    {
        campaignText.text = campaign;
        progressText.text = progress;
        winText.text = win;
        loseText.text = lose;
    }

    #endregion

    /// <summary>
    /// Starts or resumes a campaign for the selected team, sending the player to campaign
    /// selection, eliminations or playoffs depending on the saved progress.
    /// </summary>
    public void StartCampaign()
    {
        BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("StartCampaign");
        campaignManager.SetSelectedTeam(basketballTeam.TeamID);

        // Reloads the data and refreshes the roster before the team data is read below.
        InitializeForTeam(basketballTeam);

        TeamData teamData = campaignManager.GetTeamData(basketballTeam.TeamID);

        if (teamData == null)
        {
            campaignManager.SetSelectedTeam(basketballTeam.TeamID);
            GoToCampaignSelection();
        }
        else
        {
            campaignManager.LoadTeam(basketballTeam.TeamID);

            ConferenceData conferenceData = campaignManager.GetInprogressConference(teamData);

            if (conferenceData == null)
            {
                GoToCampaignSelection();
            }
            else
            {
                // The conference is loaded before the elimination screen is initialized, and its
                // roster items are cleared afterwards.
                campaignManager.LoadConference();

                Elimination elimination = conferenceData.elimination;
                Playoffs playoffs = conferenceData.playoffs;

                //initialize for elimination and playoffs
                eliminations.GetComponent<EliminationScreen>().Initialize();
                eliminations.GetComponent<EliminationScreen>().ReInitScrollSnap();

                ClearEliminationData();


                // If neither stage is in progress, no screen change is made here and the current
                // screen stays active.
                if (elimination.status == EliminationStatus.Inprogress)
                {
                    GoToEliminations();
                }
                else if (playoffs.status == PlayOffsStatus.Inprogress)
                {
                    Debug.Log("going to playoff screen");
                    GoToPlayOffsScreen();
                }
                
            }
        }
    }

    /// <summary>
    /// Maps a campaign ID to a conference, for example 2 gives Conference.Governors.
    /// </summary>
    public void SetChosenCampaign(int campaignID)
    {
        if (campaignID == AllFilipino)
        {
            conference = Conference.AllFilipinoCup;
        }
        else if (campaignID == Governors)
        {
            conference = Conference.Governors;
        }
        else if (campaignID == Commissioners)
        {
            conference = Conference.Commisioner;
        }
        else if (campaignID == Renrivik)
        {
            conference = Conference.Renrivik;
        }
        else if (campaignID == Christmas)
        {
            conference = Conference.Christmas;
        }
    }

    /// <summary>
    /// Creates team data only if the team has none, then always creates a new conference from the
    /// chosen one before showing the eliminations.
    /// </summary>
    public void ProceedToEliminationScreen()
    {
        BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("ProceedToEliminationScreen");
        if (CampaignManager.instance.GetTeamData(basketballTeam.TeamID) == null)
            CampaignManager.instance.CreateTeamData(basketballTeam.TeamID);
        CampaignManager.instance.CreateConference(conference);
        GoToEliminations();
    }

    /// <summary>
    /// Clears the team's saved campaign and shows the panel in its not-started state without
    /// reloading from the manager.
    /// </summary>
    public void ResetTeamCampaign()
    {
        BasketballTeam basketballTeam = teamRosterController.GetCurrentTeamSelected("ResetTeamCampaign");
        campaignManager.ResetTeamData(basketballTeam.TeamID);

        SetTeamData("not started", "none", "0", "0");
        resetButton.interactable = false;
    }

    #region Go to Screens

    /// <summary>
    /// Hides the other three screens first, so only team selection is left active.
    /// </summary>
    public void GoToTeamSelection()
    {
        campaignSelection.gameObject.SetActive(false);
        eliminations.gameObject.SetActive(false);
        playOffs.gameObject.SetActive(false);

        teamSelection.gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaves the eliminations screen's active state as it is.
    /// </summary>
    public void GoToCampaignSelection()
    {
        teamSelection.gameObject.SetActive(false);
        campaignSelection.gameObject.SetActive(true);
        playOffs.gameObject.SetActive(false);
    }

    public void GoToEliminations()
    {
        teamSelection.gameObject.SetActive(false);
        campaignSelection.gameObject.SetActive(false);
        playOffs.gameObject.SetActive(false);

        // The elimination screen is initialized and its scroll snap rebuilt before the screen
        // becomes active.
        EliminationScreen eliminationScreen = eliminations.GetComponent<EliminationScreen>();
        eliminationScreen.Initialize();
        eliminationScreen.ReInitScrollSnap();

        eliminations.gameObject.SetActive(true);
    }

    public void GoToPlayOffsScreen()
    {
        teamSelection.gameObject.SetActive(false);
        campaignSelection.gameObject.SetActive(false);
        eliminations.gameObject.SetActive(false);

        playOffs.gameObject.SetActive(true);

        // The playoff simulator is initialized only after its screen has been activated.
        PlayOffSimulator playSim = playOffs.GetComponent<PlayOffSimulator>();
        playSim.Init();
    }


    #endregion

    public void ClearEliminationData()
    {
        EliminationScreen eliminationScreen = eliminations.GetComponent<EliminationScreen>();
        eliminationScreen.ClearRosterItems();
    }

    /// <summary>
    /// Marks campaign mode and sets the screen state to EliminationScreen, then swaps the campaign
    /// UI for a versus screen between the current team and this round's opponent.
    /// </summary>
    public void GoToVSScreenFromElimination()
    {
        ScreenManagerSingleton.Instance.isOnCampaignMode = true;

        EliminationSimulator eliminationSimulator = eliminations.GetComponent<EliminationSimulator>();
        Teams myTeam = campaignManager.CurrentTeam;
        Teams team = eliminationSimulator.EnemyThisRound;

        Debug.Log(myTeam + " vs " + team);

        // switch UI
        screenManager.GetComponent<CampaignScreen>().HideCampaignScreen();
        screenManager.GetComponent<VersusScreen>().ShowVersusScreen(false, myTeam, team);
       
        //get versus screen and get ready for fight
        screenManager.GetComponent<VersusScreen>().ShowVersusScreenFromEliminationScreen();

        ClearEliminationData();

        ScreenManagerSingleton.Instance.screenState = ScreenManagerSingleton.ScreenState.EliminationScreen;
    }

    /// <summary>
    /// Works like GoToVSScreenFromElimination, but takes the opponent from the playoff simulator,
    /// sets the PlayOffs screen state and does not clear elimination data.
    /// </summary>
    public void GoToVSScreenFromPlayOffs()
    {
        PlayOffSimulator pOffSim = playOffs.GetComponent<PlayOffSimulator>();

        Teams myTeam = campaignManager.CurrentTeam;
        Teams team = pOffSim.enemyTeam;

        Debug.Log(myTeam + " vs " + team);

        // switch UI
        ScreenManagerSingleton.Instance.isOnCampaignMode = true;
        ScreenManagerSingleton.Instance.screenState = ScreenManagerSingleton.ScreenState.PlayOffs;
        
        screenManager.GetComponent<CampaignScreen>().HideCampaignScreen();
        screenManager.GetComponent<VersusScreen>().ShowVersusScreen(false, myTeam, team);

        //get versus screen and get ready for fight
        screenManager.GetComponent<VersusScreen>().ShowVersusScreenFromEliminationScreen();

        Debug.Log("isonCampaign mode " + ScreenManagerSingleton.Instance.isOnCampaignMode);
    }

    /// <summary>
    /// Maps the finished conference to its cup type, passes it with the difficulty level and
    /// current team to the championship scene, and loads that scene.
    /// </summary>
    public void FinalsDone()
    {
        // Stays NONE when the conference matches none of the five checked below.
        CupType cupType = CupType.NONE;
        CampaignManager campaignManager = CampaignManager.instance;
        ConferenceData data = campaignManager.GetCurrentConferenceData();
        if (data.conference == Conference.AllFilipinoCup)
        {
            cupType = CupType.ALLFILIPINO_CUP;
        }
        else if (data.conference == Conference.Commisioner)
        {
            cupType = CupType.COMMISSIONERS_CUP;
        }
        else if (data.conference == Conference.Governors)
        {
            cupType = CupType.GOVERNORS_CUP;
        }
        else if (data.conference == Conference.Renrivik)
        {
            cupType = CupType.RENRIVIK_CUP;
        }
        else if (data.conference == Conference.Christmas)
        {
            cupType = CupType.CHRISTMAS_CUP;
        }

        int level = BSGameplaySettings.campaign_difficulty_level;
        Teams team = campaignManager.CurrentTeam;

        ChampionSceneController.Setup(cupType, level, team);
        ScreenManagerSingleton.Instance.screenState = ScreenManagerSingleton.ScreenState.TitleScreen;

        // These loader flags are cleared although the scene is then loaded directly through
        // SceneManager.
        SceneLoader.showAd = false;
        SceneLoader.tapToStart = false;

        SceneManager.LoadScene("Championship_scene");
    }

    /// <summary>
    /// Checks the screens in a fixed order and returns the first active one; when none is active it
    /// reports TeamSelection.
    /// </summary>
    public CampaignScreenStatus GetState()
    {
        if (teamSelection.activeSelf)
        {
            return CampaignScreenStatus.TeamSelection;
        }
        if (campaignSelection.activeSelf)
        {
            return CampaignScreenStatus.CampaignSelection;
        }
        if (eliminations.activeSelf)
        {
            return CampaignScreenStatus.Elimination;
        }
        if (playOffs.activeSelf)
        {
            return CampaignScreenStatus.PlayOffs;
        }
        return CampaignScreenStatus.TeamSelection;
    }

    /// <summary>
    /// Shows only the scroll view for the chosen difficulty and stores the level.
    /// </summary>
    public void DifficultyChanged()
    {
        int index = difficultyOption.index;

        for(int i = 0; i < scrollViews.Count; i++)
        {
            if(i == index)
                scrollViews[i].SetActive(true);
            else
                scrollViews[i].SetActive(false);
        }
        Debug.Log(index);
        // Stored one-based: index 0 (rookie) becomes level 1 and index 3 (hardcore) becomes level
        // 4.
        BSGameplaySettings.campaign_difficulty_level = index + 1;
    }

}
