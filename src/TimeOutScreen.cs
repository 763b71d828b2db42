/*
 * Sets up the time-out screen when it starts: it picks the two teams, draws a random away pair for
 * the coming period, and fills in the logos, scores, clock and player names. Then it triggers the
 * panel's show animation and shows the active lineup. In debug mode it builds new stat trackers
 * and a fixed home and away selection instead of using the game manager's trackers. Each
 * substitution from the roster controller calls ReloadPlayers, so the name labels follow the
 * selection. From the first Update on, it switches the music playlist by game mode once the
 * playlist controller is ready.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections.Generic;
using UnityEngine;
public class TimeOutScreen : MonoBehaviour
{
    public Animator timeOutPanel;
    public TimeOutManager timeOutManager;
    public bool isShown;
    [HideInInspector]
    public TeamStatsTracker teamA;
    [HideInInspector]
    public TeamStatsTracker teamB;
    public int scoreA;
    public int scoreB;
    public static int numberOfGameFinished = 2;
    public GameObject ChooseSubs;
    public QUAVITIATeamPlayer player1;
    public QUAVITIATeamPlayer player2;
    public QUAVITIATeamPlayer player3;
    public QUAVITIATeamPlayer player4;
    public PlayerRosterContoller playerRosterController;
    [SerializeField]
    private bool isDebug;
    private bool playSound;
    private PlayerConfig playerConfig;
    private TeamConfig teamConfig;
    private BasketballTeam team1Stats;
    private BasketballTeam team2Stats;
    private bool adLoaded = true;
    /// <summary>
    /// Counts as true only when the stored removeAds preference is exactly 1. A missing key reads
    /// as 0.
    /// </summary>
    public bool IsRemoveAds
    {
        get
        {
            return PlayerPrefs.GetInt("removeAds", 0) == 1;
        }
    }
    private void Start()
    {
        this.teamConfig = (Resources.Load("Teams/Teams") as TeamConfig);
        this.playerConfig = (Resources.Load("Players/Players") as PlayerConfig);
        // Each substitution refreshes the four name labels.
        this.playerRosterController.OnSubstitute += new Action(this.ReloadPlayers);
        if (this.isDebug)
        {
            this.teamA = new TeamStatsTracker();
            this.teamB = new TeamStatsTracker();
            // These indexes need at least three home players and two away players in the config.
            BasketPlayer homePlayer1 = this.playerConfig.GetPlayersOfTeam(Teams.Purefoods)[0];
            BasketPlayer homePlayer2 = this.playerConfig.GetPlayersOfTeam(Teams.Purefoods)[2];
            BasketPlayer awayPlayer1 = this.playerConfig.GetPlayersOfTeam(Teams.Ginebra)[0];
            BasketPlayer awayPlayer2 = this.playerConfig.GetPlayersOfTeam(Teams.Ginebra)[1];
            TeamPlayerSelectionManager.Instance.SetTeam1(this.teamConfig.GetTeam(Teams.Purefoods), homePlayer1, homePlayer2);
            TeamPlayerSelectionManager.Instance.SetTeam2(this.teamConfig.GetTeam(Teams.Ginebra), awayPlayer1, awayPlayer2);
        }
        else
        {
            this.teamA = BSGameManager.teamAStats;
            this.teamB = BSGameManager.teamBStats;
        }
        // When no home team has been selected, both teams fall back to the fixed pair. Team2 is
        // read only when Team1 is set.
        if (TeamPlayerSelectionManager.Instance.Team1 != null)
        {
            this.teamA.SetTeam(TeamPlayerSelectionManager.Instance.Team1.TeamID);
            this.teamB.SetTeam(TeamPlayerSelectionManager.Instance.Team2.TeamID);
        }
        else
        {
            this.teamA.SetTeam(Teams.Purefoods);
            this.teamB.SetTeam(Teams.Ginebra);
        }
        // This stays null in campaign mode when there is no current conference, and then the away
        // selection is left as it was.
        List<BasketPlayer> awayPlayers = null;
        if (ScreenManagerSingleton.Instance.isOnCampaignMode)
        {
            ConferenceData currentConferenceData = CampaignManager.instance.GetCurrentConferenceData();
            if (currentConferenceData != null)
            {
                // quarter - 1 is the period just played. After the first, fourth or later period,
                // the away pair is drawn from the starters, and at other times from all active
                // players.
                if (BSGameManager.quarter - 1 == 1 || BSGameManager.quarter - 1 >= 4)
                {
                    awayPlayers = this.playerConfig.GetStarters(this.teamB.GetTeam(), currentConferenceData.conference);
                }
                else
                {
                    awayPlayers = this.playerConfig.GetActivePlayersOfTeamInConference(this.teamB.GetTeam(), currentConferenceData.conference);
                }
            }
        }
        else if (BSGameManager.quarter - 1 == 1 || BSGameManager.quarter - 1 >= 4)
        {
            awayPlayers = this.playerConfig.GetStarters(this.teamB.GetTeam());
        }
        else
        {
            awayPlayers = this.playerConfig.GetActivePlayersOfTeam(this.teamB.GetTeam(), null);
        }
        if (awayPlayers != null)
        {
            // The list is shuffled and its first two entries taken. With one player only
            // Team2Player1 changes, and with none both stay as they were.
            awayPlayers.Shuffle<BasketPlayer>();
            if (awayPlayers.Count > 0)
            {
                TeamPlayerSelectionManager.Instance.Team2Player1 = awayPlayers[0];
            }
            if (awayPlayers.Count > 1)
            {
                TeamPlayerSelectionManager.Instance.Team2Player2 = awayPlayers[1];
            }
        }
        this.team1Stats = this.teamConfig.GetTeam(this.teamA.GetTeam());
        this.team2Stats = this.teamConfig.GetTeam(this.teamB.GetTeam());
        this.player1.TeamChanged(this.teamA.GetTeam(), true, false);
        this.player2.TeamChanged(this.teamA.GetTeam(), true, false);
        this.player3.TeamChanged(this.teamB.GetTeam(), true, false);
        this.player4.TeamChanged(this.teamB.GetTeam(), true, false);
        this.scoreA = this.teamA.GetOverallScore();
        this.scoreB = this.teamB.GetOverallScore();
        this.timeOutManager.homeLogo.sprite = Resources.Load<Sprite>(this.team1Stats.logoLocation);
        this.timeOutManager.awayLogo.sprite = Resources.Load<Sprite>(this.team2Stats.logoLocation);
        // string.Concat turns each integer score into its text.
        this.timeOutManager.HomeScore.text = string.Concat(this.scoreA);
        this.timeOutManager.AwayText.text = string.Concat(this.scoreB);
        // This also activates the time-out object inside TimeOutManager before the clock check
        // runs.
        this.timeOutManager.UpdateInfo(BSGameManager.static_GameClock, BSGameManager.static_ShotTime);
        // This runs after the away pair is drawn, so the labels show the new draw. All four
        // selections must be non-null.
        this.ReloadPlayers();
        this.timeOutPanel.SetTrigger("startShow");
        AvatarLineup.instance.ShowActiveLineup();
    }
    private void Update()
    {
        // The playlist check runs on the first frame after Start, until the controller is ready.
        if (!this.playSound)
        {
            this.playSound = true;
            this.CheckPlaylist();
        }
    }
    public void Play()
    {
        // Loads the scene named "Test_101".
        SceneLoader.LoadScene("Test_101");
    }
    public void CheckPlaylist()
    {
        PlaylistController onlyPlaylistController = MasterAudio.OnlyPlaylistController;
        // If the controller isn't ready on that frame, Update checks again on the next one.
        if (onlyPlaylistController.ControllerIsReady)
        {
            string playlistName = onlyPlaylistController.PlaylistName;
            // A single game switches to "Liga" and campaign mode to "LigaNgMgaBida". In any other
            // mode the current playlist keeps playing.
            if (ScreenManagerSingleton.Instance.isOnPlaySigleGame)
            {
                MasterAudio.ChangePlaylistByName("Liga", true);
            }
            else if (ScreenManagerSingleton.Instance.isOnCampaignMode)
            {
                MasterAudio.ChangePlaylistByName("LigaNgMgaBida", true);
            }
        }
        else
        {
            this.playSound = false;
        }
    }
    /// <summary>
    /// Copies the formatted names of the four selected players into the panel's labels.
    /// </summary>
    public void ReloadPlayers()
    {
        TeamPlayerSelectionManager selectionManager = TeamPlayerSelectionManager.Instance;
        this.timeOutManager.homePlayer1Text.text = selectionManager.Team1Player1.formatedName;
        this.timeOutManager.homePlayer2Text.text = selectionManager.Team1Player2.formatedName;
        this.timeOutManager.awayPlayer1Text.text = selectionManager.Team2Player1.formatedName;
        this.timeOutManager.awayPlayer2Text.text = selectionManager.Team2Player2.formatedName;
    }
    /// <summary>
    /// The substitute chooser is shown and hidden by toggling its GameObject.
    /// </summary>
    public void ShowPlayerRoster()
    {
        this.ChooseSubs.SetActive(true);
    }
    public void HidePlayerRoster()
    {
        this.ChooseSubs.SetActive(false);
    }
}
