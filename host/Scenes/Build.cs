// Helpers the scene builders use to lay out objects the way the game's Unity scenes held them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Build
{
	/// <summary>A plain object under a parent (or a root when parent is null).</summary>
	public static GameObject Node(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>A root UI canvas covering the 1280x720 screen.</summary>
	public static GameObject Canvas(string name)
	{
		var go = new GameObject(name);
		go.AddComponent<Canvas>();
		var rect = go.AddComponent<RectTransform>();
		rect.sizeDelta = new Vector2(Screen.width, Screen.height);
		rect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		return go;
	}

	/// <summary>A UI object of the given size centred at (x, y) from its parent's centre.</summary>
	public static GameObject Panel(string name, Transform parent, float x = 0, float y = 0, float width = 100, float height = 100)
	{
		var go = new GameObject(name);
		var rect = go.AddComponent<RectTransform>();
		go.transform.SetParent(parent, false);
		rect.sizeDelta = new Vector2(width, height);
		rect.anchoredPosition = new Vector2(x, y);
		return go;
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		var label = Panel(name, parent, 0, 0, 200, 40).AddComponent<Text>();
		label.text = text;
		return label;
	}

	public static Button Button(string name, Transform parent, float x, float y, float width, float height)
	{
		var go = Panel(name, parent, x, y, width, height);
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	/// <summary>Binds an action to a pointer or drag event of the object through its EventTrigger.</summary>
	public static void On(GameObject go, EventTriggerType type, UnityAction action)
	{
		var trigger = go.GetComponent<EventTrigger>();
		if (trigger == null) trigger = go.AddComponent<EventTrigger>();
		var entry = new EventTrigger.Entry { eventID = type };
		entry.callback.AddListener(data => action());
		trigger.triggers.Add(entry);
	}
}
