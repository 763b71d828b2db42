// The settings panel (menu and match): option rows, volume sliders, pregame and in-game parts,
// the commentary of each language, the float unit, and the settings button that opens it.
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The scene's one SettingsPanel; with menuButton, the settings button that opens it (menu scenes).</summary>
	static SettingsPanel SettingsSet(Transform canvas, bool menuButton = true)
	{
		var open = menuButton ? Build.Button("SettingsButton", canvas, 600, 230, 70, 70) : null;
		var floatUnit = Build.Panel("FloatUnit", canvas, -540, -260, 160, 160).AddComponent<FloatUnitLoader>();
		floatUnit.floatUnit = Build.Panel("Unit", floatUnit.transform, 0, 0, 160, 160).AddComponent<RawImage>();
		floatUnit.floatUnit.gameObject.SetActive(false);
		var settings = Build.Panel("Settings", canvas, 0, 0, Screen.width, Screen.height).AddComponent<SettingsPanel>();
		settings.floatUnitLoader = floatUnit;
		if (open != null)
		{
			Build.Label("Text", open.transform, "SETTINGS");
			open.onClick.AddListener(() => settings.Display(false));
		}

		settings.settingsPanelObject = Build.Panel("Panel", settings.transform, 0, 0, Screen.width, Screen.height);
		settings.settingsPanelObject.AddComponent<Image>();
		settings.backgroundPanelObject = Build.Panel("Background", settings.settingsPanelObject.transform, 0, 0, 1000, 700);
		settings.backgroundPanelObject.AddComponent<Image>();
		var panel = settings.backgroundPanelObject.transform;
		Build.Label("Title", panel, "SETTINGS").rectTransform.anchoredPosition = new Vector2(0, 320);

		settings.graphicOption = OptionRow(panel, "Graphics", 260, settings.SetGraphicIndex, "LOW", "MEDIUM", "HIGH");
		settings.languageOption = OptionRow(panel, "Language", 205, settings.SetLanguageIndex, "ENGLISH", "TAGLISH");
		settings.musicSlider = SliderRow(panel, "Music", 150, settings.SetMusicVolume);
		settings.soundSlider = SliderRow(panel, "Sound", 95, settings.SetSoundVolume);
		// The sound slider shows the stored mixer volume whenever it opens; the panel's own handlers
		// write the volumes, music and sound apart.
		settings.soundSlider.gameObject.AddComponent<SoundController>();
		settings.analogTypeOption = OptionRow(panel, "Analog", 40, settings.SetAnalogType, "FIXED", "RELATIVE");

		settings.pregamePanel = Build.Panel("Pregame", panel, 0, 0, 1000, 700);
		var pregame = settings.pregamePanel.transform;
		settings.difficultyOption = OptionRow(pregame, "Difficulty", -15, settings.SetDifficulty, "rookie", "veteran", "legend", "hardcore");
		settings.quarterLengthOption = OptionRow(pregame, "Quarter", -70, settings.SetQuarterLength,
			"1 MIN", "2 MIN", "3 MIN", "4 MIN", "5 MIN", "6 MIN", "7 MIN");

		settings.replayEnableOption = OptionRow(panel, "Replay", -125, settings.SetReplayEnable, "OFF", "ON");
		settings.replayTypeOption = OptionRow(panel, "Coverage", -180, settings.SetReplayType, "HIGHLIGHTS", "FULL GAME");
		settings.replayFacecamOption = OptionRow(panel, "Facecam", -235, settings.SetReplayFacecam, "OFF", "ON");

		settings.ingamePanel = Build.Panel("Ingame", panel, 0, 0, 1000, 700);
		var exit = Build.Button("Exit", settings.ingamePanel.transform, -200, -300, 240, 70);
		exit.onClick.AddListener(settings.ConfirmExit);
		Build.Label("Text", exit.transform, "EXIT");
		var resume = Build.Button("Continue", panel, 200, -300, 240, 70);
		resume.onClick.AddListener(settings.Continue);
		Build.Label("Text", resume.transform, "CONTINUE");
		settings.continueEvent = new UnityEvent();
		settings.exitEvent = new UnityEvent();

		// The commentary of each language (a MasterAudio each); the panel keeps the chosen one on.
		settings.masterAudioEnglish = Build.Node("MasterAudioEnglish", settings.transform);
		settings.masterAudioEnglish.AddComponent<MasterAudio>();
		settings.masterAudioTaglish = Build.Node("MasterAudioTaglish", settings.transform);
		settings.masterAudioTaglish.AddComponent<MasterAudio>();
		return settings;
	}

	/// <summary>A settings row: its label first, then a left/right picker over the options.</summary>
	static OptionListButton OptionRow(Transform parent, string name, float y, UnityAction changed, params string[] options)
	{
		var row = Build.Panel(name, parent, 0, y, 800, 50).transform;
		Build.Label("Label", row, name.ToUpper()).rectTransform.anchoredPosition = new Vector2(-250, 0);
		var option = Build.Panel("Option", row, 150, 0, 360, 50).AddComponent<OptionListButton>();
		option.text = Build.Label("Value", option.transform);
		option.leftButton = Build.Button("Left", option.transform, -150, 0, 60, 50);
		option.leftButton.onClick.AddListener(option.OnLeftClick);
		option.rightButton = Build.Button("Right", option.transform, 150, 0, 60, 50);
		option.rightButton.onClick.AddListener(option.OnRightClick);
		option.optionList = new List<string>(options);
		option.OnIndexChanged = new UnityEvent();
		option.OnIndexChanged.AddListener(changed);
		return option;
	}

	/// <summary>A volume row: label, a 0..1 slider, and the slider's value as text.</summary>
	static Slider SliderRow(Transform parent, string name, float y, UnityAction changed)
	{
		var row = Build.Panel(name, parent, 0, y, 800, 50).transform;
		Build.Label("Label", row, name.ToUpper()).rectTransform.anchoredPosition = new Vector2(-250, 0);
		var slider = Build.Panel("Slider", row, 150, 0, 300, 40).AddComponent<Slider>();
		var value = Build.Label("Value", row).gameObject.AddComponent<TextValueChanger>();
		value.GetComponent<RectTransform>().anchoredPosition = new Vector2(370, 0);
		slider.onValueChanged.AddListener(value.OnSliderChanged);
		slider.onValueChanged.AddListener(v => changed());
		return slider;
	}
}
