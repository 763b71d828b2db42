// Runs the host the way a player does: commands on standard input, what it prints read back.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// In-process tests share the game's statics, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class HostRun
{
	public static string NewDataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gamedata-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static string Run(string dataDir, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		start.Environment["GAME_DATA_DIR"] = dataDir;
		using (var host = Process.Start(start))
		{
			foreach (string command in commands) host.StandardInput.WriteLine(command);
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			return output;
		}
	}

	/// <summary>In-process: a fresh engine with the host's scenes and a new game at the given quarter, Ginebra
	/// against Kia with their starters; gives the two pairs of starters.</summary>
	public static System.Collections.Generic.List<BasketPlayer>[] NewGame(int quarter)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", NewDataDir());
		Engine.Reset();
		UnityEngine.Random.InitState(4);
		Scenes.RegisterAll();
		BSGameManager.Reset();
		BSGameManager.quarter = quarter;
		var teams = Resources.Load<TeamConfig>("Teams/Teams");
		var players = Resources.Load<PlayerConfig>("Players/Players");
		var home = players.GetStarters(Teams.Ginebra);
		var away = players.GetStarters(Teams.Kia);
		TeamPlayerSelectionManager.Instance.SetTeam1(teams.GetTeam(Teams.Ginebra), home[0], home[1]);
		TeamPlayerSelectionManager.Instance.SetTeam2(teams.GetTeam(Teams.Kia), away[0], away[1]);
		return new[] { home, away };
	}

	/// <summary>In-process: Test_101 loaded for a new game at the given quarter.</summary>
	public static BSGameManager LoadMatch(int quarter)
	{
		NewGame(quarter);
		SceneManager.LoadScene("Test_101");
		return UnityEngine.Object.FindObjectOfType<BSGameManager>();
	}
}
