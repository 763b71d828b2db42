// The debug menu panel of the match scene (BSDebuggerMenu).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The rows BSDebuggerMenu instantiates into its content: assets, rebuilt after Engine.Reset.
	static GameObject debugSliderPrefab, debugTogglePrefab;

	/// <summary>A DEBUG button (top left) bound to Show(); the panel with its content, name field and
	/// Load/Save/Upload/Close buttons; the shot read-out shown while playing.</summary>
	static void DebugMenuSet(Transform canvas)
	{
		if (debugSliderPrefab == null)
		{
			debugSliderPrefab = DebugRow("DebugSlider", "CaptionText");
			debugSliderPrefab.AddComponent<Slider>();
			debugTogglePrefab = DebugRow("DebugToggle", "Label");
			debugTogglePrefab.AddComponent<Toggle>();
		}
		var menu = Build.Panel("DebugMenu", canvas, 0, 0, Screen.width, Screen.height).AddComponent<BSDebuggerMenu>();
		menu.sliderPrefab = debugSliderPrefab;
		menu.togglePrefab = debugTogglePrefab;
		menu.InControl = GameObject.Find("InControl");
		var open = Build.Button("DebugButton", menu.transform, -590, 310, 80, 60);
		Build.Label("Text", open.transform, "DEBUG");
		open.onClick.AddListener(menu.Show);

		// The panel: rows are laid out by the menu from its content's place (70, -45 per row).
		menu.menuPanel = Build.Panel("Panel", menu.transform, 0, 0, 1000, 600);
		menu.menuPanel.AddComponent<Image>();
		Transform panel = menu.menuPanel.transform;
		menu.menuContent = Build.Panel("Content", panel, -300, 250);
		menu.deviceIdText = Build.Label("DeviceId", panel);
		menu.deviceIdText.rectTransform.anchoredPosition = new Vector2(250, 220);
		menu.nameText = Build.Panel("Name", panel, 250, 160, 300, 40).AddComponent<InputField>();
		DebugButton("Load", panel, 150, 60).onClick.AddListener(menu.LoadLocal);
		DebugButton("Save", panel, 350, 60).onClick.AddListener(menu.SaveLocal);
		DebugButton("Upload", panel, 150, -20).onClick.AddListener(menu.Upload);
		DebugButton("Close", panel, 350, -20).onClick.AddListener(menu.Show);

		menu.shootDisplayPanel = Build.Panel("ShootDisplay", menu.transform, 420, 0, 400, 300);
		menu.shootDisplayText = Build.Label("Text", menu.shootDisplayPanel.transform);
		menu.shootDisplayText.raycastTarget = false;
		menu.shootDisplayPanel.SetActive(false);
	}

	/// <summary>A 300x36 row asset with its caption to the left (children first, then the row's control).</summary>
	static GameObject DebugRow(string name, string caption)
	{
		GameObject row = Engine.CreatePrefab(name);
		row.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 36);
		Build.Label(caption, row.transform).rectTransform.anchoredPosition = new Vector2(-260, 0);
		row.AddComponent<Image>();
		return row;
	}

	static Button DebugButton(string name, Transform parent, float x, float y)
	{
		Button button = Build.Button(name, parent, x, y, 180, 60);
		Build.Label("Text", button.transform, name.ToUpper());
		return button;
	}
}
