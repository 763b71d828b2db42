// Runs the host the way a player does: commands on standard input, what it prints read back.
using System;
using System.Diagnostics;
using System.IO;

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
}
