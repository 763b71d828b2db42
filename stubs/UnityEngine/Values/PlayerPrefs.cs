// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory and saved as JSON in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each key holds one int, float or string. The file is PlayerPrefs.json: one JSON object where ints are
	/// whole numbers, floats always have a decimal point and strings are strings. It is read at first use and
	/// by Reload, written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Dictionary<string, object> Values
		{
			get { if (values == null) Reload(); return values; }
		}

		/// <summary>Drops what is in memory and reads the saved file again (nothing saved: empty).</summary>
		public static void Reload()
		{
			values = new Dictionary<string, object>();
			string path = FilePath;
			if (!File.Exists(path)) return;
			foreach (var p in JObject.Parse(File.ReadAllText(path)).Properties())
			{
				if (p.Value.Type == JTokenType.Integer) values[p.Name] = (int)p.Value;
				else if (p.Value.Type == JTokenType.Float) values[p.Name] = (float)p.Value;
				else if (p.Value.Type == JTokenType.String) values[p.Name] = (string)p.Value;
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, ToJson());
		}

		/// <summary>The saved form of all keys, sorted by name.</summary>
		internal static string ToJson()
		{
			var o = new JObject();
			var keys = new List<string>(Values.Keys);
			keys.Sort(System.StringComparer.Ordinal);
			foreach (string k in keys) o[k] = new JValue(values[k]);
			return o.ToString(Formatting.Indented);
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) => Values.Remove(key);

		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value ?? "";

		public static int GetInt(string key, int defaultValue = 0) =>
			Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) =>
			Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") =>
			Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	}
}
