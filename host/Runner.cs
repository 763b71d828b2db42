// The host's runner: starts the game at its first scene and carries out one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Commands name their targets by hierarchy path, the slash-joined names from the scene root that
/// PathOf builds and Find and Show use.
/// </summary>
public static class Runner
{
	public const string FirstScene = "splash";
	// Frames run after each input command, so that what it starts can be seen (one second).
	public const int SettleFrames = 30;

	/// <summary>
	/// Scenes are registered before the first load, and then twice the settle count (60 frames) is
	/// stepped so that the splash can start.
	/// </summary>
	public static void Start()
	{
		Scenes.RegisterAll();
		SceneManager.LoadScene(FirstScene);
		Engine.Step(SettleFrames * 2);
	}

	public static void Execute(string line)
	{
		// RemoveEmptyEntries makes runs of spaces act as one separator. A blank line, or one whose
		// first word starts with "#", does nothing.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0])
		{
			case "frames": Engine.Step(int.Parse(words[1])); break;
			case "key":
				// The hold defaults to 1 frame, and the step covers the hold plus the settle, so
				// "key Space 5" steps 35 frames. Enum.Parse ignores case here, so "space" works
				// too.
				int held = words.Length > 2 ? int.Parse(words[2]) : 1;
				Engine.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), held);
				Engine.Step(held + SettleFrames);
				break;
			case "axis": Engine.SetAxis(words[1], Number(words[2])); Engine.Step(1); break;
			case "tap": Engine.Tap(Number(words[1]), Number(words[2])); Engine.Step(SettleFrames); break;
			case "drag":
			case "pinch":
				// With the default of 10 moves, the step is 10 + 2 + 30 = 42 frames.
				int moves = words.Length > 5 ? int.Parse(words[5]) : 10;
				float x = Number(words[1]), y = Number(words[2]), a = Number(words[3]), b = Number(words[4]);
				if (words[0] == "drag") Engine.Drag(x, y, a, b, moves); else Engine.Pinch(x, y, a, b, moves);
				Engine.Step(moves + 2 + SettleFrames);
				break;
			// Every value other than "0" sends focus gained.
			case "focus": Engine.SendApplicationFocus(words[1] != "0"); Engine.Step(SettleFrames); break;
			case "press": Press(words[1], words.Skip(2).ToArray()); Engine.Step(SettleFrames); break;
			case "click": Find(words[1]).GetComponent<Button>().onClick.Invoke(); Engine.Step(SettleFrames); break;
			case "type":
				// The words after the path are joined again with single spaces, so repeated spaces
				// in the typed text are not kept.
				Find(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
				Engine.Step(SettleFrames);
				break;
			case "scene": Console.WriteLine("scene: " + SceneManager.GetActiveScene().name); break;
			case "show": Console.Write(Show()); break;
			case "prefs": Console.Write(Prefs()); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	/// <summary>
	/// The invariant culture reads "0.5" as a half whatever the machine's locale is.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>What a UI button bound to the public method Type.Method of the scene's component does.</summary>
	static void Press(string target, string[] args)
	{
		// A target reads "Type.Method", split at the last dot. The type is looked up in the
		// assembly that holds ScreenManager, and the true flag makes an unknown type throw.
		int dot = target.LastIndexOf('.');
		Type type = typeof(ScreenManager).Assembly.GetType(target.Substring(0, dot), true);
		object component = UnityEngine.Object.FindObjectOfType(type);
		if (component == null) throw new Exception("no active " + type.Name + " in the scene");
		// The first public method with that name and the same parameter count wins, so overloads
		// are told apart only by count. When none matches, First throws.
		MethodInfo method = type.GetMethods().First(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Length);
		// Enum parameters are parsed by member name. Other parameters go through
		// Convert.ChangeType with the invariant culture, so "1.5" becomes a float or a double as
		// the parameter needs.
		object[] values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
			? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		method.Invoke(component, values);
	}

	public static string PathOf(Transform t)
	{
		// The path is built root first, e.g. "Canvas/MainMenu/Play". Siblings with the same name
		// share one path, and Find takes whichever one FindObjectsOfType lists first.
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	public static GameObject Find(string path)
	{
		Transform found = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => PathOf(t) == path);
		if (found == null) throw new Exception("no active object at " + path);
		return found.gameObject;
	}

	/// <summary>The active UI texts (UI Text and NGUI UILabel) of the scene under their object paths.</summary>
	public static string Show()
	{
		var text = new StringBuilder();
		var texts = UnityEngine.Object.FindObjectsOfType<Text>().Select(t => (t.transform, t.text))
			.Concat(UnityEngine.Object.FindObjectsOfType<UILabel>().Select(t => (t.transform, t.text)));
		// Inactive objects and empty texts are skipped. Newlines become spaces so that each label
		// is one output line, and the ordinal sort keeps the order the same from run to run.
		foreach (var label in texts.Where(t => t.transform.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text))
			.Select(t => PathOf(t.transform) + ": " + t.text.Replace("\n", " ")).OrderBy(s => s, StringComparer.Ordinal))
			text.AppendLine(label);
		return text.ToString();
	}

	public static string Prefs()
	{
		// Saving first puts values set this frame into the file under persistentDataPath before
		// that file is read.
		PlayerPrefs.Save();
		return System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")) + "\n";
	}
}
