/*
 * Drives the match overlay and scene flow for online play by reacting to events from the Nemesis
 * service, which it subscribes to once from the single surviving instance. Each game-mode change
 * clears the panels and then shows those the mode needs, or loads a scene. Score, team names and
 * clocks flow through here: local score deltas are sent to Nemesis, and incoming messages and
 * opponent updates refresh the displayed texts. The static helpers IsActivated and IsMultiplayer
 * gate most of this work, so other scenes can call in safely even when no instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class NemesisPHSlam : MonoBehaviour
{
	
	public static NemesisPHSlam instance;
	
	public float	gameTime;
	public string	playerName;
	public string	opponentName;
	
	public bool		isServerReady;
	public bool		playerFinished;
	public bool		opponentFinished;

	public GameObject mainPanel;

	public GameObject playerPanel;
	public GameObject opponentPanel;

	public int playerId;
	public int opponentId;

	public Text playerNameText;

	public Text playerTeamText;

	public Text playerScoreText;

	public RawImage playerImage;

	public Text opponentNameText;
	public Text opponentTeamText;

	public Text opponentScoreText;

	public RawImage opponentImage;

	public	GameObject tutorialPanel;
	public GameObject timerPanel;

	public Text gameTimeText;
	public Text shotClockText;

	public static void UpdateShotClock(string shotClockString)
	{
		if(NemesisPHSlam.IsActivated())
		{
			NemesisPHSlam.instance.shotClockText.text = shotClockString;
		}
	}

	public static void UpdateGameClock(string gameClockString)
	{
		if(NemesisPHSlam.IsActivated())
		{
			NemesisPHSlam.instance.gameTimeText.text = gameClockString;
		}
	}

	/// <summary>
	/// Hides every panel and empties all labels even on a duplicate that Start is about to destroy,
	/// since Awake runs before that check.
	/// </summary>
	public int activeSeed;

	void Awake()
	{
		Clear();
	}

	// Use this for initialization
	void Start ()
	{
		// Only the first instance survives and persists across scene loads; a duplicate is
		// destroyed before subscribing, so each handler is bound to the events just once.
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(instance);
		}
		else
		{
			Destroy(gameObject);
			return;
		}
		Nemesis.OnGameJoined += OnGameJoined;
		Nemesis.OnGameOver += OnGameOver;
		Nemesis.OnGameCanPrepare += OnGameCanPrepare;

		Nemesis.OnGameStarted += OnGameStart;
		Nemesis.OnOpponentStateChanged += OnOpponentStateChanged;
		Nemesis.OnGameModeChanged += OnGameModeChanged;
		Nemesis.OnMessageArrived += OnMessageArrived;

		Nemesis.OnPlayerAvatarLoaded += OnPlayerAvatarLoaded;
		Nemesis.OnOpponentAvatarLoaded += OnOpponentAvatarLoaded;
	}

	public void OnPlayerAvatarLoaded()
	{
		playerImage.texture = Nemesis.Data.player1AvatarTexture;
	}

	public void OnOpponentAvatarLoaded()
	{
		opponentImage.texture = Nemesis.Data.player2AvatarTexture;
	}
	
	// Update is called once per frame
	void Update()
	{
		// RemainingTimeRaw is truncated to whole seconds; the playerFinished flag makes EndGame
		// fire only once when the time reaches zero.
		if(Nemesis.Data.GameIsRunning) 
		{
			gameTime = (int)Nemesis.Data.RemainingTimeRaw;
			if(gameTime <= 0 && !playerFinished)
			{
				EndGame();
			}
		}
	}
	
	public void EndGame()
	{
		playerFinished = true;
		Nemesis.playerFinishedTheGame();
	}
	
	public void OnGameStart(int ready)
	{
		Debug.Log("notify OnServerReady " + ready);
		// Only a ready value of 0 marks the server ready and starts the clock, but the "Started"
		// analytics event is sent for any value.
		if(ready == 0) 
		{
			isServerReady = true;
			Nemesis.Data.GameIsRunning = true;
			gameTime = Nemesis.Data.GameTime;
		}
		AnalyticsManager.instance.NemesisGame("Started");
	}
	
	public void SetTeamName(string teamName)
	{
		playerTeamText.text = teamName;
		// The team name goes to the opponent only in multiplayer; OnMessageArrived on the
		// receiving side shows such a message as the opponent's team.
		if(IsMultiplayer())
		{
			Nemesis.sendMessage(teamName, opponentId, false);
		}
	}

	public	GameObject challengeEndDisplay;

	public void Clear()
	{
		mainPanel.SetActive(false);
		playerPanel.SetActive(false);
		opponentPanel.SetActive(false);
		timerPanel.SetActive(false);
		tutorialPanel.SetActive(false);
		playerNameText.text = string.Empty;
		playerTeamText.text = string.Empty;
		playerScoreText.text = string.Empty;
		opponentNameText.text = string.Empty;
		opponentTeamText.text = string.Empty;
		opponentScoreText.text = string.Empty;
	}
	
	public void ChallengeEnded()
	{
		challengeEndDisplay.SetActive(true);
	}
	
	public void DisplayAvatars()
	{
	}
	
	public void OnGameJoined()
	{
		Nemesis.Log("notify OnGameJoined", Nemesis.Loglevel.INFO);
		// Unsubscribes itself, so names are read from player slots 0 and 1 on the first join only.
		Nemesis.OnGameJoined -= OnGameJoined;
		playerName = Nemesis.Data.getPlayersData(0).nick;
		opponentName = Nemesis.Data.getPlayersData(1).nick;
		playerNameText.text = playerName;
		opponentNameText.text = opponentName;
		UpdateScoreDisplay();
	}
	
	public void OnGameOver()
	{
		Debug.Log("notify OnGameOver");
		ChallengeEnded();
		Nemesis.Data.GameIsRunning = false;
		AnalyticsManager.instance.NemesisGame("Completed");
		// Invoked by its string name, so renaming ForceQuit would silently stop the quit three
		// seconds after the end display appears.
		Invoke("ForceQuit", 3f);
	}
	
	public void ForceQuit()
	{
		Application.Quit();
	}
	
	public void OnGameCanPrepare()
	{
		Nemesis.instance.GUI.MatchScreen.SetActive(false);
		SceneLoader.LoadScene("QuickTeamSelectionScene");
	}
	
	public void OnGameModeChanged()
	{
		Debug.Log("notify OnGameModeChanged " + Nemesis.Data.GameMode);
		// Clear hides everything first, so each case enables only what its mode needs;
		// SINGLEPLAYER and unknown modes both return to the splash scene.
		Clear();
		switch(Nemesis.Data.GameMode)
		{
		case Nemesis.Data.NemesisGameMode.SINGLEPLAYER:
			mainPanel.SetActive(false);
			SceneLoader.LoadScene("splash");
			break;
		case Nemesis.Data.NemesisGameMode.MULTIPLAYER:
			mainPanel.SetActive(true);
			playerPanel.SetActive(true);
			opponentPanel.SetActive(true);
			break;
		
		case Nemesis.Data.NemesisGameMode.PRACTICE:
			mainPanel.SetActive(true);
			playerPanel.SetActive(true);
			opponentPanel.SetActive(false);
			SceneLoader.LoadScene("QuickTeamSelectionScene");
			break;
		default:
			mainPanel.SetActive(false);
			SceneLoader.LoadScene("splash");
			break;
		}
	}
	
	public void OnOpponentStateChanged()
	{
		Debug.Log("notify OnOpponentStateChanged, score received");
		UpdateScoreDisplay();
	}
	
	public void UpdatePlayerScore(int scoreDelta)
	{
		// The delta is sent to Nemesis only in multiplayer or practice mode, but the display is
		// refreshed in every case.
		if(IsActivated())
		{
			Nemesis.addScoreDelta(scoreDelta);
		}
		UpdateScoreDisplay();
	}
	
	public void OnMessageArrived(string message)
	{
		Nemesis.Log("Message arrived: " + message, Nemesis.Loglevel.DEBUG);
		opponentTeamText.text = message;
	}
	
	public void UpdateScoreDisplay()
	{
		playerScoreText.text = Nemesis.Data.getPlayersData(0).scoreText;
		// The opponent score is written only in multiplayer, so in practice mode that label stays
		// as Clear left it.
		if(Nemesis.Data.GameMode == Nemesis.Data.NemesisGameMode.MULTIPLAYER)
		{
			opponentScoreText.text = Nemesis.Data.getPlayersData(1).scoreText;
		}
	}
	
	/// <summary>
	/// Returns true only when both singletons exist and the mode is MULTIPLAYER or PRACTICE.
	/// </summary>
	public static bool IsActivated()
	{
		if(instance == null)
		{
			return false;
		}
		if(Nemesis.instance == null)
		{
			return false;
		}
		return(Nemesis.Data.GameMode == Nemesis.Data.NemesisGameMode.MULTIPLAYER || Nemesis.Data.GameMode == Nemesis.Data.NemesisGameMode.PRACTICE);
	}
	
	public static bool IsMultiplayer()
	{
		if(!IsActivated())
		{
			return false;
		}
		return (Nemesis.Data.GameMode == Nemesis.Data.NemesisGameMode.MULTIPLAYER);
	}

	void OnLevelWasLoaded(int level) {
		// The timer shows only in the "Test_101" scene while activated; in multiplayer the match
		// screen is also shown and Nemesis is told this client has loaded.
		if(Application.loadedLevelName == "Test_101") {
			if(IsMultiplayer()) {
					Nemesis.instance.GUI.MatchScreen.SetActive(true);
					Nemesis.clientLoaded();
					timerPanel.SetActive(true);
			} else if(NemesisPHSlam.IsActivated()) {
				timerPanel.SetActive(true);
			} else {
				timerPanel.SetActive(false);
			}
			
		} else {
			timerPanel.SetActive(false);
		}

		// The tutorial panel shows only in "LoadingScene" during multiplayer and is hidden in
		// every other case.
		if (Application.loadedLevelName == "LoadingScene"){
			if (IsMultiplayer()){
				tutorialPanel.SetActive(true);
			}
			else {
				tutorialPanel.SetActive(false);
			}
		}
		else{
				tutorialPanel.SetActive(false);
		}
	}
}
