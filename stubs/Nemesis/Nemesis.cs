// Stand-in for the Nemesis multiplayer challenge SDK (Nemesis): its server is not here; startNemesisApp opens a local challenge in the mode the setting GAME_NEMESIS_MODE names (practice by default, "multiplayer" on request) and raises the events of a session in order: mode changed; in multiplayer also joined and can prepare, then started once the client has loaded the game; it counts the challenge time down while the game runs, records scores and messages, and ends the game when the player finishes.
using System;
using UnityEngine;

public class NemesisGUI
{
	public GameObject MatchScreen;
}

public class NemesisPlayerData
{
	public string nick;
	public string scoreText;
}

public class Nemesis : MonoBehaviour
{
	public enum Loglevel { DEBUG, INFO }

	public static class Data
	{
		public enum NemesisGameMode { SINGLEPLAYER, MULTIPLAYER, PRACTICE }

		/// <summary>SINGLEPLAYER until the Nemesis app opens a challenge.</summary>
		public static NemesisGameMode GameMode = NemesisGameMode.SINGLEPLAYER;
		public static Texture player1AvatarTexture;
		public static Texture player2AvatarTexture;
		public static bool GameIsRunning;
		/// <summary>The challenge length in seconds (the game's "2 minute highscore game").</summary>
		public static float GameTime = 120f;
		/// <summary>Seconds left; counts down with Time while GameIsRunning.</summary>
		public static float RemainingTimeRaw;
		public static int RandomSeed;

		internal static readonly string[] nicks = { "Player", "Opponent" };
		internal static readonly int[] scores = new int[2];

		public static NemesisPlayerData getPlayersData(int index)
		{
			return new NemesisPlayerData { nick = nicks[index], scoreText = scores[index].ToString() };
		}
	}

	public static Nemesis instance;

	public static event Action OnGameModeChanged;
	public static event Action OnGameJoined;
	public static event Action OnGameCanPrepare;
	public static event Action<int> OnGameStarted;
	public static event Action OnGameOver;
	public static event Action<string> OnMessageArrived;
	public static event Action OnOpponentStateChanged;
	public static event Action OnPlayerAvatarLoaded;
	public static event Action OnOpponentAvatarLoaded;

	public NemesisGUI GUI;

	bool gameOver;

	/// <summary>Opens a challenge in the mode the setting names; a multiplayer one has a stand-in opponent that only joins.</summary>
	public static void startNemesisApp()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("Nemesis");
			DontDestroyOnLoad(go);
			GameObject matchScreen = new GameObject("MatchScreen");
			matchScreen.transform.SetParent(go.transform, false);
			instance = go.AddComponent<Nemesis>();
			instance.GUI = new NemesisGUI { MatchScreen = matchScreen };
		}
		instance.gameOver = false;
		Data.scores[0] = Data.scores[1] = 0;
		Data.RemainingTimeRaw = Data.GameTime;
		Data.RandomSeed = new System.Random().Next();
		Data.GameIsRunning = false;
		bool multiplayer = string.Equals(Environment.GetEnvironmentVariable("GAME_NEMESIS_MODE"), "multiplayer", StringComparison.OrdinalIgnoreCase);
		Data.GameMode = multiplayer ? Data.NemesisGameMode.MULTIPLAYER : Data.NemesisGameMode.PRACTICE;
		Log("challenge opened: " + Data.GameMode + ", " + Data.GameTime + " s, seed " + Data.RandomSeed, Loglevel.INFO);
		if (OnGameModeChanged != null) OnGameModeChanged();
		if (!multiplayer) return;
		if (OnGameJoined != null) OnGameJoined();
		if (OnGameCanPrepare != null) OnGameCanPrepare();
	}

	/// <summary>The client has loaded the game: the multiplayer challenge starts and its clock runs.</summary>
	public static void clientLoaded()
	{
		Log("client loaded", Loglevel.INFO);
		if (Data.GameMode != Data.NemesisGameMode.MULTIPLAYER || Data.GameIsRunning || instance.gameOver) return;
		// The argument is the start status: 0 means the server is ready and the clock runs.
		Data.GameIsRunning = true;
		if (OnGameStarted != null) OnGameStarted(0);
	}

	public static void addScoreDelta(int delta)
	{
		Data.scores[0] += delta;
		Log("score " + (delta >= 0 ? "+" : "") + delta + " = " + Data.scores[0], Loglevel.INFO);
	}

	public static void sendMessage(string message, int playerId, bool reliable)
	{
		Log("message to player " + playerId + ": " + message, Loglevel.INFO);
	}

	/// <summary>The player is done; with no opponent to wait for, the challenge is over.</summary>
	public static void playerFinishedTheGame()
	{
		if (instance == null || instance.gameOver) return;
		instance.gameOver = true;
		Data.GameIsRunning = false;
		Log("player finished, game over, score " + Data.scores[0], Loglevel.INFO);
		if (OnGameOver != null) OnGameOver();
	}

	public static void Log(string message, Loglevel level)
	{
		Debug.Log("[Nemesis " + level + "] " + message);
	}

	void Update()
	{
		if (Data.GameIsRunning && !gameOver)
		{
			// The server's clock: game pauses and time scale do not stop it.
			Data.RemainingTimeRaw = Mathf.Max(0f, Data.RemainingTimeRaw - Time.unscaledDeltaTime);
		}
	}

	void OnDestroy()
	{
		// The session ends with its object: the game is single-player again.
		if (instance == this)
		{
			Data.GameMode = Data.NemesisGameMode.SINGLEPLAYER;
			Data.GameIsRunning = false;
		}
	}
}
