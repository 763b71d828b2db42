// Stand-in for the Unity engine (UnityEngine): Application (a Linux desktop player), Screen, SystemInfo, QualitySettings, Debug and ScreenCapture.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>Env GAME_DATA_DIR, else ~/.gamedata; created if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gamedata");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>No network is reported: the game's online extras (ads, sharing) stay off.</summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

		public static string loadedLevelName { get { return Engine.s_Scene; } }

		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
		public static void CaptureScreenshot(string filename) { ScreenCapture.CaptureScreenshot(filename); }
	}

	public static class ScreenCapture
	{
		/// <summary>Nothing is drawn here, so the screenshot is a blank screen-sized PNG (relative names go under persistentDataPath).</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		/// <summary>Stable for this machine and user.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(h).ToLowerInvariant();
			}
		}
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
	}
}
