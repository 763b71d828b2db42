// Runs the host the way a player does: commands on standard input, what it prints read back.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// In-process tests share the game's statics, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: HostRun.RemoveDataDirs]

public static class HostRun
{
	static readonly List<string> dataDirs = new List<string>();

	/// <summary>The data folders a test made are removed after it.</summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class RemoveDataDirs : Xunit.Sdk.BeforeAfterTestAttribute
	{
		public override void After(System.Reflection.MethodInfo test)
		{
			dataDirs.ForEach(dir => Directory.Delete(dir, true));
			dataDirs.Clear();
		}
	}

	public static string NewDataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gamedata-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		dataDirs.Add(dir);
		return dir;
	}

	public static string Run(string dataDir, params string[] commands)
	{
		return Run(new Dictionary<string, string> { { "GAME_DATA_DIR", dataDir } }, commands);
	}

	/// <summary>The host with these environment settings (GAME_DATA_DIR among them) given the commands: what it printed.</summary>
	public static string Run(Dictionary<string, string> environment, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		foreach (var setting in environment) start.Environment[setting.Key] = setting.Value;
		using (var host = Process.Start(start))
		{
			foreach (string command in commands) host.StandardInput.WriteLine(command);
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			return output;
		}
	}

	/// <summary>The title, a single game of the teams the versus screen offers, its tutorial and the loading scene
	/// tapped through to the match; then the commands.</summary>
	public static string[] Match(params string[] commands)
	{
		var all = new List<string> { "tap 640 360", "press PlayUIController.OnClickStartGame", "press VersusScreen.StartGame",
			"frames 120", "tap 640 360", "tap 640 360", "tap 640 360", "tap 640 360" };
		all.AddRange(commands);
		return all.ToArray();
	}

	/// <summary>The match's game clock as the first scoreboard shown in the output gives it.</summary>
	public static string Clock(string shown)
	{
		return Regex.Match(shown, @"Canvas/Scoreboard/GameClock: (\S+)").Groups[1].Value;
	}

	/// <summary>In-process: a fresh engine with the host's scenes on the data folder (a new one unless given) and the
	/// user model read anew; gives the folder.</summary>
	public static string FreshGame(string dir = null)
	{
		dir = dir ?? NewDataDir();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Engine.Reset();
		UserModel.instance = null;
		Scenes.RegisterAll();
		return dir;
	}

	/// <summary>In-process: frames until done, at most the given number.</summary>
	public static void StepUntil(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	/// <summary>In-process: a fresh game at the given quarter, Ginebra against Kia with their starters; gives the
	/// two pairs of starters.</summary>
	public static List<BasketPlayer>[] NewGame(int quarter)
	{
		FreshGame();
		UnityEngine.Random.InitState(4);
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
