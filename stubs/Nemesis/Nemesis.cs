// Stand-in for the Nemesis multiplayer challenge SDK (Nemesis): its server is not here; startNemesisApp opens a local practice challenge: it raises the events the game waits for (mode changed, joined, can prepare, started), counts the challenge time down while the game runs, records scores and messages, and ends the game when the player finishes.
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
		/// <summary>The challenge length in seconds.</summary>
		public static float GameTime = 180f;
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

	/// <summary>Opens a practice challenge (the only kind that runs without the server and an opponent).</summary>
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
		Data.GameMode = Data.NemesisGameMode.PRACTICE;
		Log("challenge opened: " + Data.GameMode + ", " + Data.GameTime + " s, seed " + Data.RandomSeed, Loglevel.INFO);
		if (OnGameModeChanged != null) OnGameModeChanged();
		if (OnGameJoined != null) OnGameJoined();
		if (OnGameCanPrepare != null) OnGameCanPrepare();
		// The argument is the start status: 0 means the server is ready and the clock runs.
		Data.GameIsRunning = true;
		if (OnGameStarted != null) OnGameStarted(0);
	}

	public static void clientLoaded()
	{
		Log("client loaded", Loglevel.INFO);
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
			Data.RemainingTimeRaw = Mathf.Max(0f, Data.RemainingTimeRaw - Time.deltaTime);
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
