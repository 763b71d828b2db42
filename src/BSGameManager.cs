/*
 * Runs one period of a two-on-two basketball match and carries its state into the next period.
 * Awake loads the configs and clock lengths and subscribes to the ball's events. Start resolves
 * the teams and lineups, spawns the four player controllers through InitializeGame, applies
 * cosmetics, and then opens the period with a jump ball, a quarter inbound or a time-out resume.
 * Each frame, Update handles pause input, and once play has started Play runs the game clock and
 * shot clock down. Ball events update per-player stats, the two team scores and the momentum that
 * lights a ring. The static fields (quarter, team scores, momentum, jump-ball winner, paused
 * clocks) outlive the scene, so the period loaded after the quarter recap continues from them, and
 * Reset clears them for a new match.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using InControl;
using RAIN.BehaviorTrees;
using CloudOnce;
using UnityEngine;
using UnityEngine.UI;

public class BSGameManager : MonoBehaviour
{
	/// <summary>
	/// Shown by UpdateTimerPopup while under 15 seconds remain and the period has not ended.
	/// </summary>
	public GameObject timerPopup;
	public Text timerPopupText;
	
	/// <summary>
	/// May be left unassigned; OnBlock plays it at the ball's position only when it is set.
	/// </summary>
	public ParticleSystem ballImpact;
	
	public GameObject BasketballPrefab;
	public GameObject PlayerIndicatorPrefab;
	public GameObject PlayerControllerPrefab;

	/// <summary>
	/// Given to each spawned player's AI mind in CreatePlayers.
	/// </summary>
	public BTAsset aiBehaviorTree;
	public EndGame endGameDisplay;

	/// <summary>
	/// Loaded from Resources in Awake; teamConfig is read again in Start and in ShowQuaterWindow.
	/// </summary>
	TeamConfig teamConfig;
	PlayerConfig playerConfig;
	AdsConfig adsConfig;
    
	/// <summary>
	/// Overwritten in Start from the selection manager, so values set in the inspector do not
	/// survive.
	/// </summary>
	public Teams team1;
	public Teams team2;

	public BallController ball;
	
	/// <summary>
	/// Period length in seconds, read from the gameplay settings in Awake.
	/// </summary>
	public float gameTime;
	public float shotTime;
	/// <summary>
	/// True from OnReadyForInbound until all four players report ready in OnPlayerInboundReady.
	/// </summary>
	public bool isInbound;
	/// <summary>
	/// Still true while the fourth-quarter "last two minutes" call has not been played; Update
	/// clears it after playing the call.
	/// </summary>
	public bool isTwoMins = true;

	private float _gameClock;

    /// <summary>
    /// In multiplayer the getter returns the session's time, so writes to the backing field (Play's
    /// decrement, resumes, period starts) do not change what is read in that mode.
    /// </summary>
    public float gameClock
	{
		get
		{
			if (NemesisPHSlam.IsMultiplayer())
			{
				return NemesisPHSlam.instance.gameTime;
			}

			return _gameClock;
		}

		set { _gameClock = value; }
	}

	public float shotClock;
	
	/// <summary>
	/// isPlay gates the shot clock and, outside multiplayer, the game clock; isStarted is set at
	/// the tip or at the first completed inbound, and Play only runs once it is set.
	/// </summary>
	public bool isPlay;
	public bool isStarted;

	/// <summary>
	/// One ready report from each of the four controllers.
	/// </summary>
	int playerReadyCountNeeded = 4;
	
	public Vector3 startingPositionTeam1Player1;
	public Vector3 startingPositionTeam1Player2;
	public Vector3 startingPositionTeam2Player1;
	public Vector3 startingPositionTeam2Player2;

	/// <summary>
	/// Players with courtBasketID 1 attack rightRing, and those with -1 attack leftRing.
	/// </summary>
	public BasketController leftRing;
	public BasketController rightRing;

	/// <summary>
	/// Created in InitializeGame; t1 controllers are the user's team, and t1p1 is the one under
	/// direct control.
	/// </summary>
	PlayerController t1p1Controller;
	PlayerController t1p2Controller;
	PlayerController t2p1Controller;
	PlayerController t2p2Controller;
	
	/// <summary>
	/// Update does not run the clocks until InitializeGame has finished.
	/// </summary>
	bool isCompletelyInitialized;
	
	/// <summary>
	/// Filled in Start; InitializeGame may swap the two players within a team before applying them.
	/// </summary>
	BasketballTeam team1Stats;
	BasketballTeam team2Stats;
	BasketPlayer t1p1Stats;
	BasketPlayer t1p2Stats;
	BasketPlayer t2p1Stats;
	BasketPlayer t2p2Stats;
	
	/// <summary>
	/// Shared by the jump-ball and inbound ready callbacks; each phase resets it before counting up
	/// to playerReadyCountNeeded.
	/// </summary>
	int playersReadyCount;

	/// <summary>
	/// Static so the scores survive the scene reload between quarters; Awake only creates them when
	/// null, and a null teamAStats marks the first period of a match.
	/// </summary>
	public static TeamStatsTracker teamAStats;
	public static TeamStatsTracker teamBStats;

	/// <summary>
	/// quarter runs 1 to 4 in regulation and is above 4 in overtime; jumpballWinnerID holds the tip
	/// winner's courtBasketID, either 1 or -1.
	/// </summary>
	public static int quarter = 1;
	public static int jumpballWinnerID = 1;
	static int _userJerseyIndex;
	/// <summary>
	/// Raises onUserJerseyIndexChanged on every set, so open lineups can swap jerseys.
	/// </summary>
	public static int userJerseyIndex
	{
		get { return _userJerseyIndex; }
		set
		{
			_userJerseyIndex = value;
			if (onUserJerseyIndexChanged != null) onUserJerseyIndexChanged(value);
		}
	}
	public static event System.Action<int> onUserJerseyIndexChanged;
	public static int TimeOutRemaining { get; set; }
	// The clocks and the ball's side when play was last paused: the time-out screen shows the clocks,
	// and the period resumes from all three after a time-out.
	public static float static_GameClock;
	public static float static_ShotTime;
	public static int static_BallTeamID;
	public static int opponentShoeIndex;

	/// <summary>
	/// Refreshed every frame in Update from the active input device.
	/// </summary>
	private InputDevice inputDevice;
	public ScoreboardDisplay scoreboardDisplay;
	public PerlinShake cameraShake;
	public MeshRenderer courtFloor;
	/// <summary>
	/// Next whole-second threshold for the countdown beep, starting at 10. Each beep lowers it by
	/// one, so beeps sound near 10, 9, ... 1 seconds. With gameClock at 0.5 the last beep drops the
	/// threshold to 0, and the check "gameClock &gt; 0 and &lt;= 0" can no longer pass.
	/// </summary>
	float CountdownBeep = 10f;

	/// <summary>
	/// Set to 1 or 2 with equal odds on every inbound.
	/// </summary>
	public int randomInbounder = 1;
	/// <summary>
	/// Set by Play when the game clock reaches zero; from then on, every Update calls PreEndGame.
	/// </summary>
	public bool quarterHasEnded;
	public GameObject InControl;
	public QuarterScreen quarterScreen;
	/// <summary>
	/// Makes PrepQuarterRestart run at most once per scene.
	/// </summary>
	bool gameEnded;

	public RefereeController refereeController;

	/// <summary>
	/// Clears the match-level statics for a new game. Clearing isTimeOut stops the next
	/// InitializeGame from resuming a paused period, and zeroing opponentShoeIndex lets Start pick
	/// a new opponent shoe.
	/// </summary>
	public static void Reset()
	{
		quarter = 1;
		momentumSide = 0;
		teamAStats = null;
		teamBStats = null;
		opponentShoeIndex = 0;
		TimeOutRemaining = 2;
		ScreenManagerSingleton.Instance.isTimeOut = false;
	}

	/// <summary>
	/// True only when Awake had to create teamAStats, which happens on the first period after
	/// Reset; it gates the team-selection analytics.
	/// </summary>
	private bool isNewGame;
	
    void Awake()
    {
	    QUAVITIAPref.LoadUserSettings();
	    
	    // teamAStats alone decides isNewGame; teamBStats is created independently of it.
	    if (teamAStats == null)
	    {
		    isNewGame = true;
		    teamAStats = new TeamStatsTracker();
	    }
	    if (teamBStats == null)
	    {
		    teamBStats = new TeamStatsTracker();
	    }
	    
		// "as" yields null when the loaded asset is missing or of another type.
		playerConfig = Resources.Load("Players/Players") as PlayerConfig;
		teamConfig = Resources.Load("Teams/Teams") as TeamConfig;
		adsConfig = Resources.Load("Ads/AdsConfig") as AdsConfig;
		
		isPlay = false;

		gameTime = BSGameplaySettings.GetGameTimeInSeconds;
		
		// Clocks start full here, and InitializeGame may later replace them with a resumed or
		// quarter-start value.
		gameClock = gameTime;
		shotTime = 24f;

		shotClock = shotTime;
		
		// The scoreboard shows a full period before Start runs.
		scoreboardDisplay.UpdateGameClock(gameTime);
		BSDebugger.Log("UpdateClockB");
		scoreboardDisplay.UpdateShotClock(shotClock);

		// These handlers run whenever the ball raises the matching event, for the whole life of
		// this manager.
		ball.OnReadyForInbound += OnReadyForInbound;
		ball.OnRebound += OnRebound;
		ball.OnSteal += OnSteal;
		ball.OnBlock += OnBlock;
		ball.OnDunking += OnDunking;
		ball.OnShooting += OnShooting;
		ball.OnDunkSuccess += OnDunkSuccess;
		ball.OnAttemptTwo += OnAttemptTwo;
		ball.OnAttemptThree += OnAttemptThree;
		ball.OnScoreTwo += OnScoreTwo;
		ball.OnScoreThree += OnScoreThree;
		ball.OnAssist += OnAssist;
		ball.OnTurnover += OnTurnover;
		ball.OnJumpballTip += OnJumpballTip;
		ball.OnShotMissed += OnShotMissed;
		if (SettingsPanel.Instance())
		{
			SettingsPanel.Instance().isIngamePanel = true;
			SettingsPanel.Instance().isPregamePanel = false;
		}
    }

    /// <summary>
    /// Counts the dunk attempt, gives an electrified dunk a 3-second dunk camera, and records a
    /// 3-second highlight for the user's team outside the Nemesis mode.
    /// </summary>
    private void OnDunking(PlayerController player)
    {
	    if (player != null)
	    {
		    player.statsTracker.dunksAttempt++;
		    if (player.IsElectrified() == true)
		    {
			    cameraFollow.ChangeFocus(SimpleCameraFollow.FocusType.Dunk, 3f, player);
		    }
	    }
	    
	    if (NemesisPHSlam.IsActivated() == false && player.tendency.IsUser() == true)
	    {
			EveryplayRecorder.RecordHighlights(3f);
	    }
    }

	/// <summary>
	/// Records a 3-second highlight when a user-team player shoots, except in the Nemesis mode.
	/// </summary>
	private void OnShooting(PlayerController player)
	{
		if (NemesisPHSlam.IsActivated() == false && player.tendency.IsUser() == true)
		{
			EveryplayRecorder.RecordHighlights(3f);
		}
	}

	// Use this for initialization
	void Start ()
	{
		// With no team picked, a default matchup is built from each team's first two starters and
		// written back to the selection manager, so the reads below always find a lineup.
		if(TeamPlayerSelectionManager.Instance.Team1 == null)
		{
			team1 = Teams.Ginebra;
			team2 = Teams.Kia;
			team1Stats = teamConfig.GetTeam(team1);
			team2Stats = teamConfig.GetTeam(team2);
			List<BasketPlayer> team1Starters = playerConfig.GetStarters(team1);
			t1p1Stats = team1Starters[0];
			t1p2Stats = team1Starters[1];
			List<BasketPlayer> team2Starters = playerConfig.GetStarters(team2);
			t2p1Stats = team2Starters[0];
			t2p2Stats = team2Starters[1];
			TeamPlayerSelectionManager.Instance.SetTeam1(team1Stats, t1p1Stats, t1p2Stats);
			TeamPlayerSelectionManager.Instance.SetTeam2(team2Stats, t2p1Stats, t2p2Stats);
		}
		
		team1 = TeamPlayerSelectionManager.Instance.Team1.TeamID;
		team2 = TeamPlayerSelectionManager.Instance.Team2.TeamID;
		teamAStats.SetTeam(team1);
		teamBStats.SetTeam(team2);
		team1Stats = teamConfig.GetTeam(team1);
		team2Stats = teamConfig.GetTeam(team2);
		scoreboardDisplay.UpdateTeamLabel(team1Stats.displayName, team2Stats.displayName);
		scoreboardDisplay.UpdateTeamCourtLabel(team1Stats.abbrevName, team2Stats.abbrevName);

		t1p1Stats = TeamPlayerSelectionManager.Instance.Team1Player1;
		t1p2Stats = TeamPlayerSelectionManager.Instance.Team1Player2;
		t2p1Stats = TeamPlayerSelectionManager.Instance.Team2Player1;
		t2p2Stats = TeamPlayerSelectionManager.Instance.Team2Player2;

		// Analytics run only on a match's first period, not again after each quarter reload.
		if (isNewGame)
		{
			AnalyticsManager.instance.SingleTeamSelect(team1, team2);
			AnalyticsManager.instance.TeamSelect(t1p1Stats.formatedName, t1p2Stats.formatedName, t2p1Stats.formatedName, t2p2Stats.formatedName);			
		}
		
		// Must run before the cosmetics below, which read the four controllers it creates.
		InitializeGame();
		// The rings show the momentum the statics carry into this period.
		UpdateMomentum();

		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Crowd_cheer);
		
		UpdateQuarterDisplay();
		
		scoreboardDisplay.UpdateScoreLeft(teamAStats.GetOverallScore());
		scoreboardDisplay.UpdateScoreRight(teamBStats.GetOverallScore());
		
		virtualControl.Initialize();
		
		virtualControl.UpdateAnalogType(BSGameplaySettings.analog_type);
		
		// Difficulty values outside 1 to 4 leave the name empty, so the title then ends in " - ".
		string diffName = string.Empty;

		int diff = BSGameplaySettings.GetDifficulty;
		if (diff == 1)
		{
			diffName = "Rookie";
		}
		else if (diff == 2)
		{
			diffName = "Veteran";
		}
		else if (diff == 3)
		{
			diffName = "Legend";
		}
		else if (diff == 4)
		{
			diffName = "Hardcore";
		}

		// For example, a campaign conference whose elimination is complete and whose playoffs are
		// in the semi round gives the conference name + " - Semi Finals", followed by " - " and
		// the difficulty name.
		string titleName = "Single Game";
		if (ScreenManagerSingleton.Instance.isOnCampaignMode == true)
		{
			CampaignManager campaignMan = CampaignManager.instance;
			ConferenceData currentConference = campaignMan.GetInprogressConference(campaignMan.CurrentTeamData);
			if (currentConference != null)
			{
				titleName = string.Empty;
				if (currentConference.conference == Conference.Pilipinas)
				{
					titleName += "All Filipino Cup";
				}
				else if (currentConference.conference == Conference.Commisioner)
				{
					titleName += "Commisioners";
				}
				else if (currentConference.conference == Conference.Governors)
				{
					titleName += "Governors Cup";
				}
				else if (currentConference.conference == Conference.Ranida)
				{
					titleName += "Ranida Cup";
				}

				if (currentConference.elimination.status == DataStatus.completed)
				{
					if (currentConference.playoffs.currentRound == PlayOffRound.Quarter)
					{
						titleName += " - Quarter Finals";
					}
					else if (currentConference.playoffs.currentRound == PlayOffRound.Semi)
					{
						titleName += " - Semi Finals";
					}
					else if (currentConference.playoffs.currentRound == PlayOffRound.Finals)
					{
						titleName += " - Finals";
					}
				}
				else
				{
					titleName += " - Elimination";
				}
			}
		}

		// The Nemesis mode replaces the title outright and drops the difficulty suffix.
		if (NemesisPHSlam.IsActivated())
		{
			if (Nemesis.Data.GameMode == Nemesis.Data.NemesisGameMode.MULTIPLAYER)
			{
				titleName = "DUEL - CHALLENGE";
			}
			else
			{
				titleName = "PRACTICE";
			}
			NemesisPHSlam.instance.UpdateScoreDisplay();

			scoreboardDisplay.titleLabel.text = titleName;
		}
		else
		{
			scoreboardDisplay.titleLabel.text = titleName + " - " + diffName;	
		}

		ItemConfig itemConfig = ItemConfig.instance;

		BallSurfaceItem ballSurfaceItem = itemConfig.GetBallSurfaceItem(UserModel.instance.activeBallSurfaceItemID);
		// Each ring effect is replaced only when the item supplies that asset; otherwise the ring
		// keeps its own.
		if (ballSurfaceItem != null)
		{
			ball.ChangeBallSurface(ballSurfaceItem.prefab.asset as GameObject);
			if (ballSurfaceItem.explosionParticle.asset != null)
			{
				leftRing.ReplaceExplosionParticle(ballSurfaceItem.explosionParticle.asset);
				rightRing.ReplaceExplosionParticle(ballSurfaceItem.explosionParticle.asset);
			}
			if (ballSurfaceItem.ringParticle.asset != null)
			{
				leftRing.ReplaceRingParticle(ballSurfaceItem.ringParticle.asset);
				rightRing.ReplaceRingParticle(ballSurfaceItem.ringParticle.asset);
			}
			if (ballSurfaceItem.boardParticle.asset != null)
			{
				leftRing.ReplaceBoardParticle(ballSurfaceItem.boardParticle.asset);
				rightRing.ReplaceBoardParticle(ballSurfaceItem.boardParticle.asset);
			}
		}

		CourtFloorItem courtFloorItem = itemConfig.GetCourtFloorItem(UserModel.instance.activeCourtFloorItemID);
		// In multiplayer the court always comes from team2's team court, whatever floor the user
		// has equipped.
		if (NemesisPHSlam.IsMultiplayer())
		{
			courtFloorItem = itemConfig.GetTeamCourt(team2);
		}
		if (courtFloorItem != null)
		{
			courtFloor.GetComponent<Renderer>().material.mainTexture =
				courtFloorItem.mainTexture.asset as Texture2D;
		}

		ShoeItem shoeItem = itemConfig.GetShoeItem(UserModel.instance.activeShoeItemID);
		CapeItem capeItem;
		GameObject cape1;
		GameObject cape2;
		Texture tex;
		// The user's equipped shoe goes on both shoes of both user-team players; the left-shoe
		// material of t1p1 is fetched first and textured last.
		if (shoeItem != null)
		{
			Material matPlayer = t1p1Controller.GetComponentInChildren<GameObjectHolder>().leftShoeRenderer.material;
			
			tex = shoeItem.mainTexture.asset as Texture;
			t1p1Controller.GetComponentInChildren<GameObjectHolder>().rightShoeRenderer.material.mainTexture = tex; 
			t1p2Controller.GetComponentInChildren<GameObjectHolder>().leftShoeRenderer.material.mainTexture = tex;
			t1p2Controller.GetComponentInChildren<GameObjectHolder>().rightShoeRenderer.material.mainTexture = tex;
			matPlayer.mainTexture = tex;
		}

		// Zero means no pick yet, so the random opponent shoe is kept across periods. A roll of 0
		// is rolled again in the next period. Range excludes shoes.Count, so the index is always
		// valid.
		if (opponentShoeIndex == 0)
		{
			opponentShoeIndex = UnityEngine.Random.Range(0, itemConfig.shoes.Count);
		}
		Material matOpponent = t2p1Controller.GetComponentInChildren<GameObjectHolder>().leftShoeRenderer.material;
		tex = itemConfig.shoes[opponentShoeIndex].mainTexture.asset as Texture;
		t2p1Controller.GetComponentInChildren<GameObjectHolder>().rightShoeRenderer.material.mainTexture = tex;
		t2p2Controller.GetComponentInChildren<GameObjectHolder>().leftShoeRenderer.material.mainTexture = tex;
		t2p2Controller.GetComponentInChildren<GameObjectHolder>().rightShoeRenderer.material.mainTexture = tex;
		matOpponent.mainTexture = tex;

		capeItem = itemConfig.GetCapeItem(UserModel.instance.activeCapeItemID);
		// The equipped cape is cloned once per user-team player and parented under its head root,
		// at unit scale, turned 90 degrees about the local z axis and at the item's offset.
		if (capeItem != null)
		{
			cape1 = Instantiate(capeItem.prefab.asset) as GameObject;
			cape2 = Instantiate(capeItem.prefab.asset) as GameObject;
			cape1.transform.parent = t1p1Controller.GetComponentInChildren<GameObjectHolder>().headRoot;
			cape2.transform.parent = t1p2Controller.GetComponentInChildren<GameObjectHolder>().headRoot;
			cape1.transform.localScale = cape2.transform.localScale = Vector3.one;
			cape1.transform.localEulerAngles = cape2.transform.localEulerAngles = Vector3.forward*90f;
			cape1.transform.localPosition = cape2.transform.localPosition = capeItem.rotatedOffset;
		}

		if (NemesisPHSlam.IsActivated() == false)
		{
			EveryplayRecorder.BeginRecording();
		}
		scoreboardDisplay.ShowScoreBoard();
		
		// Frees the assets dropped while building the scene before the period begins.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/// <summary>
	/// Maps quarter 1 to 4 to ordinal labels, and any quarter above 4 to "OT".
	/// </summary>
	void UpdateQuarterDisplay()
	{
		string quarterDisplayName = "1st";
		if (quarter == 2)
		{
			quarterDisplayName = "2nd";
		}
		else if (quarter == 3)
		{
			quarterDisplayName = "3rd";
		}
		else if (quarter == 4)
		{
			quarterDisplayName = "4th";
		}
		else if (quarter > 4)
		{
			quarterDisplayName = "OT";
		}

		scoreboardDisplay.UpdateQuarterLabel(quarterDisplayName);
	}

	/// <summary>
	/// The jump ball waits for all four Jumper states to report ready through
	/// OnPlayerReadyTriggered; the count is reset so earlier reports do not carry over.
	/// </summary>
	void StartJumpBall()
	{
		ball.PrepJumpBall();
		ChangeAllPlayersState(PlayerController.ActionStateID.Jumper);

		playersReadyCount = 0;
		t1p1Controller.onReadyTriggered = OnPlayerReadyTriggered;
		t1p2Controller.onReadyTriggered = OnPlayerReadyTriggered;
		t2p1Controller.onReadyTriggered = OnPlayerReadyTriggered;
		t2p2Controller.onReadyTriggered = OnPlayerReadyTriggered;
	}
	
	/// <summary>
	/// Queues the same action state on all four controllers.
	/// </summary>
	void ChangeAllPlayersState(PlayerController.ActionStateID stateID)
	{
		t1p1Controller.QueueActionState(stateID);
		t1p2Controller.QueueActionState(stateID);
		t2p1Controller.QueueActionState(stateID);
		t2p2Controller.QueueActionState(stateID);
	}
	
	/// <summary>
	/// Builds the four players and wires them up. In the first half the user's team holds side 1,
	/// and t1p1 is matched with t2p1, t1p2 with t2p2.
	/// </summary>
	void InitializeGame()
	{
		CreatePlayers(out t1p1Controller, startingPositionTeam1Player1, "Player1");
		CreatePlayers(out t1p2Controller, startingPositionTeam1Player2, "Teammate");
		CreatePlayers(out t2p1Controller, startingPositionTeam2Player1, "MatchUp1");
		CreatePlayers(out t2p2Controller, startingPositionTeam2Player2, "MatchUp2");

		UpdatePlayerController(t1p1Controller, PlayerController.ActionStateID.Control, 1, t1p2Controller, t2p1Controller, 1);
		UpdatePlayerController(t1p2Controller, PlayerController.ActionStateID.AutoControl, 1, t1p1Controller, t2p2Controller, 2);
		UpdatePlayerController(t2p1Controller, PlayerController.ActionStateID.AutoControl, -1, t2p2Controller, t1p1Controller, 1);
		UpdatePlayerController(t2p2Controller, PlayerController.ActionStateID.AutoControl, -1, t2p1Controller, t1p2Controller, 2);

		// Within each team the lower position goes to player 1 and, on equal positions, the
		// shorter player does. For example, positions 3 and 1 are swapped. This ordering decides
		// which controller gets which player's avatar and ratings.
		if (t1p1Stats.position > t1p2Stats.position)
		{
			BasketPlayer tmpStats = t1p1Stats;
			t1p1Stats = t1p2Stats;
			t1p2Stats = tmpStats;
		}
		else if (t1p1Stats.position == t1p2Stats.position)
		{
			if (t1p1Stats.height > t1p2Stats.height)
			{
				BasketPlayer tmpStats = t1p1Stats;
				t1p1Stats = t1p2Stats;
				t1p2Stats = tmpStats;
			}
		}

		if (t2p1Stats.position > t2p2Stats.position)
		{
			BasketPlayer tmpStats = t2p1Stats;
			t2p1Stats = t2p2Stats;
			t2p2Stats = tmpStats;
		}
		else if (t2p1Stats.position == t2p2Stats.position)
		{
			if (t2p1Stats.height > t2p2Stats.height)
			{
				BasketPlayer tmpStats = t2p1Stats;
				t2p1Stats = t2p2Stats;
				t2p2Stats = tmpStats;
			}
		}
		
		// The user's team wears home jerseys when userJerseyIndex is 0, and the opponents wear
		// home jerseys otherwise.
		UpdateAvatar(t1p1Controller, t1p1Stats, team1Stats, userJerseyIndex == 0);
		UpdateAvatar(t1p2Controller, t1p2Stats, team1Stats, userJerseyIndex == 0);
		UpdateAvatar(t2p1Controller, t2p1Stats, team2Stats, userJerseyIndex != 0);
		UpdateAvatar(t2p2Controller, t2p2Stats, team2Stats, userJerseyIndex != 0);

		LoadPlayerRating(t1p1Controller, t1p1Stats);
		LoadPlayerRating(t1p2Controller, t1p2Stats);
		LoadPlayerRating(t2p1Controller, t2p1Stats);
		LoadPlayerRating(t2p2Controller, t2p2Stats);

		// Initialize runs only after the avatar and the ratings are applied.
		t1p1Controller.Initialize();
		t1p2Controller.Initialize();
		t2p1Controller.Initialize();
		t2p2Controller.Initialize();

		// Team A always tracks the user's controllers, whichever court side they hold.
		teamAStats.LoadPlayer(t1p1Controller);
		teamAStats.LoadPlayer(t1p2Controller);
		teamBStats.LoadPlayer(t2p1Controller);
		teamBStats.LoadPlayer(t2p2Controller);

		isCompletelyInitialized = true;
		
		// Back from a time-out taken after the tip, the period goes on where it stopped.
		bool isTimeOut = ScreenManagerSingleton.Instance.isTimeOut;
		ScreenManagerSingleton.Instance.isTimeOut = false;
		// A time-out resumes only when a ball side was saved; with a zero side the period starts
		// as usual.
		if (isTimeOut && static_BallTeamID != 0)
		{
			ResumeFromTimeOut();
		}
		else if (quarter == 1)
		{
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_tip_off);
			StartJumpBall();
		}
		else if (quarter > 4)
		{
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_tip_off);
			StartJumpBall();
		}
		else
		{
			// Quarters 2 and 3 go to the side opposite the tip winner and quarter 4 goes to the
			// winner; StartQuarterInbound sets the same side again.
			if (quarter == 4)
			{
				ball.teamID = jumpballWinnerID;
			}
			else
			{
				ball.teamID = -jumpballWinnerID;
			}
			StartQuarterInbound();
		}
	}

	// The shot clock a time-out left, set again once the inbound that resumes the period is done.
	float resumeShotClock;

	/// <summary>
	/// The team that had the ball inbounds it, and both clocks go on from where the pause stopped
	/// them, not from a full period.
	/// </summary>
	void ResumeFromTimeOut()
	{
		ball.teamID = static_BallTeamID;
		gameClock = static_GameClock;
		// Calls already made this period are not made again.
		CountdownBeep = Mathf.Min(CountdownBeep, Mathf.Floor(gameClock));
		// Uses the same rounding as Update's check. At 119.6 seconds this rounds to 120, so the
		// last-two-minutes call is still due; at 119.4 it is treated as already made.
		isTwoMins = Mathf.Round(gameClock) >= 120;
		// OnReadyForInbound resets the shot clock to full, so the saved value is applied after it.
		// It is also kept in resumeShotClock because TimeOn resets the shot clock again when the
		// inbound completes.
		OnReadyForInbound(null);
		shotClock = resumeShotClock = static_ShotTime;
		UpdateClockDisplay();
	}

	/// <summary>
	/// Starts a regulation quarter after the first with full clocks and an inbound.
	/// </summary>
	void StartQuarterInbound()
	{
		BSDebugger.Log(quarter + "QUARTER");
		if (quarter == 4)
		{
			ball.teamID = jumpballWinnerID;
		}
		else
		{
			ball.teamID = -jumpballWinnerID;
		}
		
		gameClock = gameTime;
		shotClock = shotTime;
		Vector3 pos = BSGameplaySettings.INBOUND_OFF_POSITION_2;
		// The inbound spot is mirrored by the ball's side: with teamID 1, x and z are negated, and
		// with teamID -1 the configured spot is used unchanged. The y value rests the ball on the
		// floor.
		pos.x *= -ball.teamID;
		pos.z *= -ball.teamID;
		pos.y = ball.ballRadius;
		
		ball.ChangePosition(pos);

		if (quarter == 2)
		{
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_2nd_Quarter);
		}
		else if (quarter == 3)
		{
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_3rd_Quarter);
		}
		else if (quarter == 4)
		{
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_4th_Quarter);
		}

		OnReadyForInbound(null);
		refereeController.TossBall();
		refereeController.MoveToInitialDestination(true);

	}
	
	/// <summary>
	/// Applies a player's identity, handedness, height, heads, jersey and body type to a
	/// controller's avatar. The BodyTypeModifier is destroyed right after its one change.
	/// </summary>
	void UpdateAvatar(PlayerController controller, BasketPlayer stats, BasketballTeam teamStats, bool isHome)
	{
		controller.id = stats.currentIndex;
		GameObjectHolder holder = controller.PlayerAvatarGO.GetComponent<GameObjectHolder>();
		Material jerseyHome = Resources.Load(teamStats.homeJerseyLocation) as Material;
		Material jerseyAway = Resources.Load(teamStats.awayJerseyLocation) as Material;

		controller.isLefty = stats.isLefty;
		controller.height = stats.height;
		controller.jumpshotLeap = stats.jumpshotLeap;

		FaceSwapper faceSwapper = controller.PlayerAvatarGO.GetComponent<FaceSwapper>();
		faceSwapper.InitializeHeads(stats.backHead, stats.sideHead, stats.frontHead, stats.exp1Head, stats.exp2Head);

		JerseyModifier jerseyModifier = controller.PlayerAvatarGO.GetComponent<JerseyModifier>();
		TeamPlayerData teamPlayerData = stats.getTeamPlayerData(teamStats.TeamID);
		jerseyModifier.UpdateTextureInfo(teamStats, stats, isHome);
		
		controller.PlayerAvatarGO.GetComponent<BodyTypeModifier>().ChangeBodyType(null, stats.bodyFigureIndex);
		Destroy(controller.PlayerAvatarGO.GetComponent<BodyTypeModifier>());
	}

	/// <summary>
	/// The shoot rating comes from the three-point stat and strength comes from rebound. The height
	/// scale is applied only when a positive height is set.
	/// </summary>
	void LoadPlayerRating(PlayerController controller, BasketPlayer stats)
	{
		controller.rating.dunk.baseValue = stats.dunk;
		controller.rating.shoot.baseValue = stats.threePoints;
		controller.rating.block.baseValue = stats.block;
		controller.rating.dribble.baseValue = stats.dribble;
		controller.rating.pass.baseValue = stats.pass;
		controller.rating.steal.baseValue = stats.steal;
		controller.rating.speed.baseValue = stats.speed;
		controller.rating.strength.baseValue = stats.rebound;

		float height = stats.height;
		if (height > 0)
		{
			controller.thisTransform.localScale = Vector3.one*stats.heightScale;
		}
	}
	
	/// <summary>
	/// After halftime (quarter 3 on) the sides swap: in quarter 3, teamID 1 becomes -1 and the
	/// player attacks leftRing. Each player gets its own indicator, and only the Control state is
	/// set up for direct input.
	/// </summary>
	void UpdatePlayerController(PlayerController controller, PlayerController.ActionStateID actionStateID, int teamID, PlayerController teammate, PlayerController matchup, int playerID)
	{
		BasketController basket = null;
		Vector3 adjustView = Vector3.zero;

		if (quarter > 2)
		{
			teamID *= -1;
		}

		if (teamID == 1)
		{
			basket = rightRing;
		}
		else
		{
			basket = leftRing;
		}

		GameObject indicatorObject = Instantiate(PlayerIndicatorPrefab);
		PlayerIndicator indicator = indicatorObject.GetComponent<PlayerIndicator>();
		controller.playerIndicator = indicator;
		indicator.targetTransform = controller.thisTransform;

		controller.SetupControl(actionStateID == PlayerController.ActionStateID.Control, true, false);
		UpdatePlayerController(controller, basket, actionStateID, teamID, teammate, matchup, playerID);
	}

	/// <summary>
	/// Wires a controller to the ball, its basket, its hands, its teammate and its matchup. The
	/// teamID given here is already side-adjusted and becomes courtBasketID.
	/// </summary>
	void UpdatePlayerController(PlayerController controller, BasketController basket, PlayerController.ActionStateID actionStateID, int teamID,
		PlayerController teammate, PlayerController matchup, int playerID)
	{
		controller.isGrounded = true;
		controller.basketController = basket;
		controller.rightHandTransform = controller.transform.GetComponentInChildren<GameObjectHolder>().RightHandBall; 
		controller.leftHandTransform = controller.transform.GetComponentInChildren<GameObjectHolder>().LeftHandBall;
		controller.ball = ball;
		controller.mainActionStatedID = actionStateID;
		controller.courtBasketID = teamID;
		controller.teammatePlayer = teammate;
		controller.originalMatchup = matchup;
		controller.playerID = playerID;
	}

	/// <summary>
	/// Spawns a controller with the avatar as a child, facing 180 degrees about y. The AI rig is
	/// given the behavior tree before AIAwake and AIStart are called by hand.
	/// </summary>
	void CreatePlayers(out PlayerController playerController, Vector3 startingPosition, string name)
	{
		GameObject avatar = Instantiate(PlayerControllerPrefab);
		playerController = avatar.GetComponent<PlayerController>();
		GameObject playerMain =  Instantiate(BasketballPrefab);
		playerMain.transform.parent = avatar.transform;
		avatar.transform.position = startingPosition;
		avatar.transform.eulerAngles = Vector3.up*180;
		playerController.PlayerAvatarGO = playerMain;
		avatar.name = name;

		playerController.gameManager = this;
		RAIN.Core.AIRig rig = avatar.GetComponent<RAIN.Core.AIRig>();
		((RAIN.Minds.BasicMind)rig.AI.Mind).SetBehavior(aiBehaviorTree, new List<BTAssetBinding>());
		rig.AIAwake();
		rig.AIStart();


	}

	bool isPaused;
	
	/// <summary>
	/// When pausing, saves both clocks and the ball's side to the statics read by the time-out
	/// screen and by ResumeFromTimeOut. Disabling the ball, players and referee stops their updates
	/// until unpaused.
	/// </summary>
	public void Pause(bool willPause)
	{
		isPaused = willPause;
		if (willPause)
		{
			static_GameClock = gameClock;
			static_ShotTime = shotClock;
			static_BallTeamID = ball.teamID;
		}
		ball.enabled = !willPause;
		if (t1p1Controller != null)
			t1p1Controller.enabled = !willPause;
		if (t1p2Controller != null)
			t1p2Controller.enabled = !willPause;
		if (t2p1Controller != null)
			t2p1Controller.enabled = !willPause;
		if (t2p2Controller != null)
			t2p2Controller.enabled = !willPause;
		if (refereeController != null)
			refereeController.enabled = !willPause;
	}

	/// <summary>
	/// Resumes play, closes the pause popup, reapplies the analog setting that may have changed
	/// while paused, and turns the input object back on.
	/// </summary>
	public void Continue()
	{
		Pause(false);
		PausePopup.ClosePanel();
		virtualControl.UpdateAnalogType(BSGameplaySettings.analog_type);
		InControl.SetActive(true);
	}

	/// <summary>
	/// Ends recording before loading the menu scene.
	/// </summary>
	public void Exit()
	{
		EveryplayRecorder.EndRecording();
		SceneLoader.LoadScene("ScreenTest");
	}

	/// <summary>
	/// Does nothing in the Nemesis mode. It pauses only when the settings panel actually opens.
	/// </summary>
	private void PauseWithSettings()
	{
		if (NemesisPHSlam.IsActivated())
		{
			return;
		}

		if (SettingsPanel.Show(true))
		{
			InControl.SetActive(false);
			Pause(true);
			PausePopup.ShowPanel();
			PausePopup.UpdateTimeOutRemainingText();
		}
	}

	/// <summary>
	/// Losing focus or being sent to the background pauses the game through the same settings path.
	/// </summary>
	private void OnApplicationFocus(bool focusStatus)
	{
		if (!focusStatus)
			PauseWithSettings();
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
			PauseWithSettings();
	}

	public SimpleCameraFollow cameraFollow;

    /// <summary>
    /// Holds the touch buttons and the stick. Initialize must run before Rescale, since Rescale
    /// multiplies the offsets recorded at Initialize.
    /// </summary>
    [System.Serializable]
	public class VirtualControl
	{
		public Sprite shoot1Sprite;
		public Sprite evade1Sprite;
		public Sprite pass1Sprite;
		public Sprite block1Sprite;
		public Sprite steal1Sprite;
		public Sprite switch1Sprite;
		public Sprite shoot2Sprite;
		public Sprite evade2Sprite;
		public Sprite pass2Sprite;
		public Sprite block2Sprite;
		public Sprite steal2Sprite;
		public Sprite switch2Sprite;
		
		public TouchButtonControl button1;
		public TouchButtonControl button2;
		public TouchButtonControl button3;

		Vector2 offsetButton1;
		Vector2 offsetButton2;
		Vector2 offsetButton3;
		
		bool isDefense;
	
		public TouchStickControl stickControl;
		Vector2 offsetStick;
		float knobRange;
		
		public void Initialize()
		{
			offsetButton1 = button1.Offset;
			offsetButton2 = button2.Offset;
			offsetButton3 = button3.Offset;
			
			offsetStick = stickControl.Offset;
			knobRange = stickControl.knobRange;
		}
		
		public void Rescale(float scale)
		{
			// Clamps the scale to 0.5 to 1, so 0.3 becomes 0.5. At 0.8, the offsets and the knob
			// range become 80% of their recorded values.
			scale = scale < 0.5f ? 0.5f : scale;
			scale = scale > 1f ? 1f : scale;

			button1.transform.localScale = Vector3.one*scale;
			button2.transform.localScale = Vector3.one*scale;
			button3.transform.localScale = Vector3.one*scale;
			stickControl.transform.localScale = Vector3.one*scale;

			button1.Offset = offsetButton1*scale;
			button2.Offset = offsetButton2*scale;
			button3.Offset = offsetButton3*scale;
			stickControl.Offset = offsetStick*scale;
			stickControl.knobRange = knobRange*scale;
		}

		/// <summary>
		/// Starts at 0, so a first call with type 0 changes nothing and the stick keeps its
		/// authored snap setting.
		/// </summary>
		private int currentAnalogType;
		public void UpdateAnalogType(int type)
		{
			if (currentAnalogType != type)
			{
				currentAnalogType = type;
				// The stick snaps to the first touch for every analog type except Relative.
				stickControl.snapToInitialTouch = type != (int)BSGameplaySettings.AnalogType.Relative;
			}
		}
		
		/// <summary>
		/// Swaps the button sprites only when the role changes. Because isDefense starts false, a
		/// first call with false leaves the authored sprites as they are.
		/// </summary>
		public void UpdateStatus(bool isDefense)
		{
			if (this.isDefense == isDefense)
			{
				return;
			}

			this.isDefense = isDefense;

			if (!isDefense)
			{
				button1.button.IdleSprite = shoot1Sprite;
				button2.button.IdleSprite = evade1Sprite;
				button3.button.IdleSprite = pass1Sprite;
				button1.button.BusySprite = shoot2Sprite;
				button2.button.BusySprite = evade2Sprite;
				button3.button.BusySprite = pass2Sprite;
			}
			else
			{
				button1.button.IdleSprite = block1Sprite;
				button2.button.IdleSprite = steal1Sprite;
				button3.button.IdleSprite = switch1Sprite;
				button1.button.BusySprite = block2Sprite;
				button2.button.BusySprite = steal2Sprite;
				button3.button.BusySprite = switch2Sprite;
			}
		}
	}

	public VirtualControl virtualControl;

	/// <summary>
	/// UpdateMomentum keeps this between -2 and 2.
	/// </summary>
	public static int momentumSide = 0; 	// 1 team1	-1 team2

	/// <summary>
	/// Momentum and the tip winner's side belong to a court side, so their signs flip when teams
	/// switch ends. Zero stays zero.
	/// </summary>
	public static void ChangeCourt()
	{
		if (momentumSide != 0)
		{
			momentumSide *= -1;
		}
		jumpballWinnerID *= -1;
	}
	
	/// <summary>
	/// Score of the given side's team minus the other team's. For example, in quarter 3 with
	/// playerCourtID -1, both tests are false and therefore equal, so team A is "ours".
	/// </summary>
	public int GetPointDifferential(int playerCourtID)
	{
		TeamStatsTracker ourTeam = null;
		TeamStatsTracker oppTeam = null;

		// Team A holds court side 1 in the first half and -1 after halftime, as in IsUser.
		if ((playerCourtID == 1) == (quarter <= 2))
		{
			ourTeam = teamAStats;
			oppTeam = teamBStats;
		}
		else
		{
			ourTeam = teamBStats;
			oppTeam = teamAStats;
		}
		
		return ourTeam.GetOverallScore() - oppTeam.GetOverallScore();
	}

	/// <summary>
	/// Stops the clocks, restores a full shot clock through TimeOff, frees the ball and moves all
	/// four players into inbound states. The four ready reports then go to OnPlayerInboundReady.
	/// </summary>
	void OnReadyForInbound(PlayerController player)
	{
		randomInbounder = Random.value > 0.5 ? 1 : 2;
		TimeOff();
		
		isInbound = true;
		playersReadyCount = 0;
		ball.ownerPlayer = null;
		ball.currentStatusID = BallController.StatusID.Inbound;
		ChangeAllPlayersState(PlayerController.ActionStateID.Inbound);
		t1p1Controller.onReadyTriggered = OnPlayerInboundReady;
		t1p2Controller.onReadyTriggered = OnPlayerInboundReady;
		t2p1Controller.onReadyTriggered = OnPlayerInboundReady;
		t2p2Controller.onReadyTriggered = OnPlayerInboundReady;
	}

	void OnQuarterStartReady()
	{
		
	}

	/// <summary>
	/// The fourth report restarts play. TimeOn sets a full shot clock, which a pending time-out
	/// value then replaces once. The inbound states must have given the ball an owner by now,
	/// because that owner is told to pass.
	/// </summary>
	void OnPlayerInboundReady(PlayerController player)
	{
		playersReadyCount++;
		if (playersReadyCount >= playerReadyCountNeeded)
		{
			isStarted = true;
			playersReadyCount = 0;
			TimeOn();
			if (resumeShotClock > 0)
			{
				shotClock = resumeShotClock;
				resumeShotClock = 0;
			}
			t1p1Controller.ChangeActionState(t1p1Controller.mainActionStatedID);
			t1p2Controller.ChangeActionState(t1p2Controller.mainActionStatedID);
			t2p1Controller.ChangeActionState(t2p1Controller.mainActionStatedID);
			t2p2Controller.ChangeActionState(t2p2Controller.mainActionStatedID);

			ball.ownerPlayer.ChangeActionState(PlayerController.ActionStateID.Pass);

			isInbound = false;
			cameraFollow.ChangeFocus(SimpleCameraFollow.FocusType.Normal);
		}
	}

	/// <summary>
	/// Shakes the camera; called from outside this class.
	/// </summary>
	public void DunkSuccess()
	{
		cameraShake.PlayShake();
	}

	//Trigger once ready to play
	void OnPlayerReadyTriggered(PlayerController player)
	{
		playersReadyCount++;
        if (playersReadyCount >= playerReadyCountNeeded)
		{
            if (NemesisPHSlam.IsMultiplayer())
            {
                Pause(true);
            }
            else
            {
				playersReadyCount = 0;
				ball.Jumpball();
				BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_whistle);
				refereeController.TossBall();
            }
		}
	}

    /// <summary>
    /// Polled from Update while the clock is stopped. It tips off only in multiplayer, once the
    /// server is ready and all four players have reported; resetting the count stops it from firing
    /// again.
    /// </summary>
    void WaitForNemesisReady()
    {
        if (NemesisPHSlam.IsMultiplayer() == false)
        {
            return;
        }

        if (NemesisPHSlam.instance.isServerReady == false)
        {
            return;
        }

        if (playersReadyCount < playerReadyCountNeeded)
        {
            return;
        }

        Pause(false);
        playersReadyCount = 0;
        ball.Jumpball();
        BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_whistle);
		refereeController.TossBall();

        if (NemesisPHSlam.IsActivated())
        {
            NemesisPHSlam.instance.SetTeamName(TeamPlayerSelectionManager.Instance.Team1.displayName);
            NemesisPHSlam.instance.DisplayAvatars();
        }
    }
    
	void OnRebound(PlayerController player)
	{
		// The stat handlers below add to the acting player's own tracker.
		player.statsTracker.reboundSuccess++;
	}

    void OnSteal(PlayerController player)
    {
		player.statsTracker.stealSuccess++;

		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_stolen);
    }

	void OnBlock(PlayerController blockerPlayer)
	{
		blockerPlayer.statsTracker.blockSuccess++;
		if (ballImpact != null)
		{
			ballImpact.transform.position = ball.position;
			ballImpact.Play();
		}
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_blocked);
	}

	void OnAttemptTwo(PlayerController player)
	{
		player.statsTracker.twoPointsAttempt++;
	}

	void OnAttemptThree(PlayerController player)
	{
		player.statsTracker.threePointsAttempt++;
	}

	/// <summary>
	/// A score by the side without momentum first clears the other side's momentum, then adds its
	/// own. For example, -2 followed by a score from side 1 gives 0 + 1 = 1, and another score
	/// gives 2, which lights the right ring. Called with no player, it only refreshes the rings.
	/// </summary>
	void UpdateMomentum(PlayerController player = null)
	{
		if (player != null)
		{
			if (player.courtBasketID > 0 && momentumSide < 0)
			{
				momentumSide = 0;
			}
			else if (player.courtBasketID < 0 && momentumSide > 0)
			{
				momentumSide = 0;				
			}
			momentumSide += player.courtBasketID;
		}

		int capMomentum = 2;
		momentumSide = momentumSide > capMomentum ? capMomentum : momentumSide;
		momentumSide = momentumSide < -capMomentum ? -capMomentum : momentumSide;
		
		if (momentumSide >= capMomentum)
		{
			rightRing.EnableLightning(true);
		}
		else
		{
			rightRing.EnableLightning(false);
		}

		if (momentumSide <= -capMomentum)
		{
			leftRing.EnableLightning(true);
		}
		else
		{
			leftRing.EnableLightning(false);
		}
	}

	/// <summary>
	/// The user's team holds courtBasketID 1 in quarters 1 and 2 and any other side afterwards.
	/// </summary>
	public bool IsUser(PlayerController player)
	{
		return (player.courtBasketID == 1 && quarter <= 2) || (player.courtBasketID != 1 && quarter > 2);
	}
	
	/// <summary>
	/// Raises the scorer's streak, adds the points to the scorer's team for this quarter, updates
	/// that side of the scoreboard, and then applies the taunt and momentum updates.
	/// </summary>
	void BasketScored(PlayerController player, int points)
	{
		player.statsTracker.UpdateStreak(1);
		if (IsUser(player))
		{
			teamAStats.AddScore(points, quarter);
			scoreboardDisplay.UpdateScoreLeft(teamAStats.GetOverallScore());
			
			if (NemesisPHSlam.instance != null)
			{
				NemesisPHSlam.instance.UpdatePlayerScore(points);
			}
		}
		else
		{
			teamBStats.AddScore(points, quarter);
			scoreboardDisplay.UpdateScoreRight(teamBStats.GetOverallScore());
		}
		scoreboardDisplay.ShowScoreBoard();
		
		ScoreTaunt(player);
		
		UpdateMomentum(player);
		System.GC.Collect();
	}

	void ScoreTaunt(PlayerController player)
	{
		// Chances grow with momentum level: level 1 gives 30% taunt and 40% selfie, and level 3
		// gives 90% taunt and a certain selfie. A selfie lasts 5 seconds when a taunt was also
		// rolled and 3 seconds otherwise.
		int level = player.GetTeamMomentumLevel();

		if (level >= 1)
		{
			float tauntChance = level*0.3f;
			float selfieChance = level*0.4f;

			bool doTaunt = Random.value < tauntChance;
			if (doTaunt)
			{
				player.taunt = PlayerController.TauntType.Win;

			}
			if (Random.value < selfieChance)
			{
				float duration = 3f;
				if (doTaunt)
				{
					duration = 5f;
				}

				cameraFollow.ChangeFocus(SimpleCameraFollow.FocusType.Selfie, duration, player);
			}
		}
	}
	
    void OnDunkSuccess(PlayerController player)
	{
		// Dunks landing after the buzzer are not counted.
		if (quarterHasEnded)
		{
			return;
		}

		player.statsTracker.dunksSuccess++;
		// Momentum level 2 or more plays the electrified dunk sound and the basket's debris
		// effect.
		if (player.GetTeamMomentumLevel() >= 2)
		{
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_Electrified_Dunk);
			player.basketController.PlayDebris();
		}

		if (IsUser(player) == true && player.IsElectrified() == true)
		{
			AchievementModel.UnlockAchievement(CloudIDs.AchievementIDs.ElectrifyingDunk);
		}
		BasketScored(player, 2);
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Crowd_cheer);
		// The special call plays when the streak value is still -3 or lower after this score's
		// update; otherwise the regular dunk call plays.
		if (player.statsTracker.scoreStreak <= -3)
		{
			MasterAudio.PlaySound("score_after_missing_consecutive_shots", 1, null, 0);			
		}
		else
		{
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_dunk_success);
		}
	}
	void OnScoreTwo(PlayerController player)
	{
		player.statsTracker.twoPointsScored++;
		BasketScored(player, 2);
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_net);
		if (player.statsTracker.scoreStreak <= -3)
		{
			MasterAudio.PlaySound("score_after_missing_consecutive_shots", 1, null, 0);			
		}
		else
		{
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_2pts_scored);
		}
	}
	void OnScoreThree(PlayerController player)
	{
		player.statsTracker.threePointsScored++;
		BasketScored(player, 3);
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_net);
		if (player.statsTracker.scoreStreak <= -3)
		{
			MasterAudio.PlaySound("score_after_missing_consecutive_shots", 1, null, 0);			
		}
		else
		{
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_3pts_scored);
		}
	}
	void OnAssist(PlayerController player)
	{
		player.statsTracker.assist++;
		BSDebugger.Log("OnAssist " + player.gameObject.name);
	}

	void OnTurnover(PlayerController player)
	{
		player.statsTracker.turnover++;
		BSDebugger.Log("OnTurnover " + player.gameObject.name);

		// A turnover restarts play with a full shot clock while either clock has time left.
		if (shotClock > 0 || gameClock > 0)
		{
			TimeOn();
		}
	}
	
    void OnJumpballTip(PlayerController player)
    {
		BSDebugger.Log("OnJumpballTip " + player.gameObject.name);
        // The winner's side decides the later quarter inbounds and flips with ChangeCourt.
        jumpballWinnerID = player.courtBasketID;
		isStarted = true;
		TimeOn();
    }

    void OnShotMissed(PlayerController player)
    {
		// A miss during play resets the shot clock to full through TimeOn.
		if (isPlay)
		{
			TimeOn();
		}
	    player.statsTracker.UpdateStreak(-1);
	    if (player.statsTracker.scoreStreak <= -3)
	    {
		    MasterAudio.PlaySound("missing_consecutive_shots", 1, null, 0);			
	    }
	    else
	    {
		    BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_missed_shot);			
	    }
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_ring);
    }
    
	// Update is called once per frame
	void Update ()
	{
		if (!isPlay)
		{
			WaitForNemesisReady();
		}
		
		// Runs in this order: multiplayer tip-off wait, pause input, then, when unpaused,
		// controls, beeps, clocks and the end of period.
		inputDevice = InputManager.ActiveDevice;
	
		if (inputDevice.MenuWasPressed)
		{
			PauseWithSettings();
		}

		if (Input.GetKeyDown (KeyCode.Escape) && ModalPanel.IsActive() == false)
		{
			// Dev code
		    if (NemesisPHSlam.IsActivated())
		    {
			    Application.Quit();
		    } 
		    else if (isPaused)
			{
				SettingsPanel.Hide();
				InControl.SetActive(true);
				Pause(false);
			}
			else
			{
				PauseWithSettings();
			}
		}
		
		if (isPaused)
		{
			return;
		}
		
		// dir is the user's side, 1 in the first half and -1 after. The controls show defense when
		// the ball belongs to the other side: in quarter 3, a ball teamID of 1 gives defense.
		int dir = 1;
		if (quarter >= 3)
		{
			dir = -1;
		}

        virtualControl.UpdateStatus(ball.teamID == -dir);

		
		//CHEAT CODES
		if (Input.GetKeyDown(KeyCode.T))
		{
			// 3 is clamped to 2 by UpdateMomentum, which lights the right ring.
			momentumSide = 3;
			UpdateMomentum();
		}
		
		// Puts the game in the fourth quarter, adds 99 to one team and leaves 3 seconds on the
		// clock.
		if (Input.GetKeyDown (KeyCode.U))
		{
			quarter = 4;
		    teamAStats.AddScore(99, 4);
			scoreboardDisplay.UpdateScoreLeft(teamAStats.GetOverallScore());
			gameClock = 3;
		}
		
		if (Input.GetKeyDown (KeyCode.I))
		{
			quarter = 4;
		    teamBStats.AddScore(99, 4);
			scoreboardDisplay.UpdateScoreRight(teamBStats.GetOverallScore());
			gameClock = 3;
		}
		if (Input.GetKeyDown(KeyCode.Space))
		{
			gameClock = 7;
		}

		if (gameClock > 0 && gameClock <= CountdownBeep)
		{
			// Only the first beep, with the threshold still at 10, records a highlight, and only
			// outside the Nemesis mode.
			if (!NemesisPHSlam.IsActivated() && CountdownBeep >= 10f)
			{
				EveryplayRecorder.RecordHighlights(-1);
			}
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_countdown_beep);
			--CountdownBeep;
		}
		
		// The call plays at most once, in the fourth quarter during live play, once under 120
		// rounded seconds remain.
		if (Mathf.Round(gameClock) < 120 && quarter == 4 && isPlay && isTwoMins)
		{
			print("LAST TWO MINUTES!");
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_Last2Minutes);
			isTwoMins = false;
		}
		
		// The gates below keep the clocks stopped until setup is done and while the debug timer
		// switch is on.
		if (!isCompletelyInitialized)
		{
			return;
		}

		if (BSDebugger.instance.offTimer)
		{
			return;
		}

		if (isStarted)
		{
			Play();
		}

		if (quarterHasEnded)
		{
			PreEndGame();
		}
	}

	/// <summary>
	/// The game clock runs during live play, and always in multiplayer. The shot clock runs only
	/// while more game time than shot time remains: with 20 game seconds and 24 shot seconds it
	/// holds still and the display shows 20. The buzzer sounds once when the game clock reaches
	/// zero.
	/// </summary>
	void Play()
	{
		if (gameClock > 0)
		{
			if (isPlay || NemesisPHSlam.IsMultiplayer())
			{
				gameClock -= Time.deltaTime;
			}

			if (isPlay && gameClock > shotClock)
			{
				if (shotClock > 0)
				{
					shotClock -= Time.deltaTime;
				}
				else
				{
					EndShotClock();
				}
			}
		
			UpdateClockDisplay();
		}
		else if (!quarterHasEnded)
		{
			BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_buzzer);
			quarterHasEnded = true;
		}

		UpdateTimerPopup();
	}

	void UpdateTimerPopup()
	{
		float time = gameClock;
		
		if (time < 15 && quarterHasEnded == false)
		{
			if (!timerPopup.activeSelf)
			{
				timerPopup.SetActive(true);
			}
			
			// Truncates toward zero to tenths: 9.87 becomes 98, then 9.8.
			float truncatedTime = ((int)(time*10))/10f;
			
			timerPopupText.text = string.Format("{0:0.0}", truncatedTime);	
		}
		else
		{
			if (timerPopup.activeSelf)
			{
				timerPopup.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The shot-clock display never shows more than the game clock has left.
	/// </summary>
	void UpdateClockDisplay()
	{
		scoreboardDisplay.UpdateGameClock(gameClock);
		if (gameClock > shotClock)
		{
			scoreboardDisplay.UpdateShotClock(shotClock);
		}
		else
		{
			scoreboardDisplay.UpdateShotClock(gameClock);
		}
	}

	/// <summary>
	/// Every start of play gives a full shot clock; OnPlayerInboundReady replaces this afterwards
	/// for a time-out resume.
	/// </summary>
	public void TimeOn()
	{
		isPlay = true;
		
		shotClock = shotTime;
		UpdateClockDisplay();
	}

	public void TimeOff()
	{
		isPlay = false;
		shotClock = shotTime;
		UpdateClockDisplay();
	}

	void EndShotClock()
	{
		// A violation waits while a shot is in the air.
		if (ball.currentStatusID == BallController.StatusID.Shot)
		{
			return;
		}
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_buzzer);
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_shotclock_violation);

		isPlay = false;

		// Possession flips, the holder is charged a turnover and releases the ball, and the ball
		// then drops from where it is. From a height of 2, the fall lasts 0.5 seconds and nextLob
		// is 1.
		ball.teamID = -ball.teamID;

		if (ball.ownerPlayer != null)
		{
			OnTurnover(ball.ownerPlayer);
			ball.ownerPlayer.animatorController.hasBall = false;
			ball.ownerPlayer.animatorController.isBallHandle = false;
		}
		ball.originalPosition = ball.thisTransform.position;
		ball.targetPosition = ball.originalPosition.FloorPosition() + Vector3.up*ball.ballRadius;
		ball.elapsed = 0;
		ball.duration = ball.thisTransform.position.y*0.25f;
		ball.lob = 0;
		ball.nextLob = ball.thisTransform.position.y*0.5f;
		
		OnReadyForInbound(null);
	}

	bool isEndGameInvoked;
	/// <summary>
	/// Waits out a shot in flight and an unowned inbound or loose ball. After that it schedules
	/// EndGame once, 0.25 seconds later.
	/// </summary>
	void PreEndGame()
	{
		if (ball.currentStatusID == BallController.StatusID.Shot ||
		    (ball.currentStatusID == BallController.StatusID.Inbound && ball.ownerPlayer == null) ||
		    (ball.currentStatusID == BallController.StatusID.LooseBall && ball.ownerPlayer == null))
		{
			return;
		}
		

		if (!isEndGameInvoked)
		{
			isEndGameInvoked = true;
			Invoke ("EndGame", 0.25f);
		}
	}

	/// <summary>
	/// Ends the highlight recording outside the Nemesis mode once the period is wrapped up.
	/// </summary>
	void EndGame()
	{
		if (quarter < 4)
		{
			PrepQuarterRestart();
		}
		else
		{
			PrepQuarterRestart();
		}
		
		if (NemesisPHSlam.IsActivated() == false)
		{
			EveryplayRecorder.EndRecording();
		}
	}

	/// <summary>
	/// Runs once per scene. The quarter is advanced before the recap scene loads, so the next scene
	/// opens on the following period. The Nemesis mode stops here instead, and its single-player
	/// form quits the application.
	/// </summary>
	void PrepQuarterRestart()
	{
		if (gameEnded)
		{
			return;
		}

		gameEnded = true;

		quarter++;
		isPlay = false;
	
		if (NemesisPHSlam.IsActivated())
		{
			Pause(true);
			scoreboardDisplay.UpdateGameClock(0);
			scoreboardDisplay.UpdateShotClock(0);
			if (!NemesisPHSlam.IsMultiplayer())
			{
				Application.Quit();
			}
			return;
		}
		
		BSDebugger.Log("END OF QUARTER");
		StartCoroutine(ShowQuaterWindow());
		InControl.SetActive(false);

		Pause(true);
	}

	/// <summary>
	/// A winner is shown only once quarter has passed 4 with one team ahead; a tie shows the
	/// quarter-end screen and leads to overtime. The recap scene loads 5 seconds later.
	/// </summary>
	System.Collections.IEnumerator ShowQuaterWindow()
	{
		yield return new WaitForSeconds(1f);
		BSDebugger.Log("END QUARTER!!!!!!");
		if(quarter > 4 && teamAStats.GetOverallScore() > teamBStats.GetOverallScore())
		{
			BSSoundManager.instance.PlayWInner(team1);
			endGameDisplay.ShowWinner(teamConfig.GetTeam(team1).logoLocation);
		}
		else if(quarter > 4 && teamBStats.GetOverallScore() > teamAStats.GetOverallScore()) {
			BSSoundManager.instance.PlayWInner(team2);
			endGameDisplay.ShowWinner(teamConfig.GetTeam(team2).logoLocation);
		}
		else {
			MasterAudio.PlaySound("quarter_end", 1, null, 0);
			endGameDisplay.ShowEndQuarter();
		}
		yield return new WaitForSeconds(5f);
		BSDebugger.Log("Display quarter screen");
		SceneLoader.LoadScene("quarterrecap");
	}
}
