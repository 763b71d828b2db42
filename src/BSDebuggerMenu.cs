/*
 * Builds a runtime debug menu of sliders and toggles whose callbacks write static values in
 * BSGameplaySettings or flags on the BSDebugger singleton. Start creates every control and hides
 * the panel. Show opens or closes the panel, pausing time while it is open and pushing current
 * values into the controls through Load. LoadLocal and SaveLocal keep the tester name and two
 * tuning values in PlayerPrefs, Upload sends them to a server, and Update mirrors the shot text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Globalization;

public class BSDebuggerMenu : MonoBehaviour
{
	public GameObject InControl;
	public GameObject menuPanel;
	public GameObject menuContent;
	public GameObject sliderPrefab;
	public GameObject togglePrefab;
	public Text deviceIdText;
	public InputField nameText;
	public GameObject shootDisplayPanel;
	public Text shootDisplayText;
	/// <summary>
	/// Controls are looked up by the same key that labels them; parentChilds counts the controls
	/// created under each parent name, shared by sliders and toggles, so they stack.
	/// </summary>
	public Dictionary<string, Slider> sliderSettings;
	public Dictionary<string, Toggle> toggleSettings;
	public Dictionary<string, int> parentChilds;
	public Teams teamWinner, team2;
	public bool playWinner;

	void Start() 
	{
		parentChilds = new Dictionary<string, int>();
		sliderSettings = new Dictionary<string, Slider>();
		toggleSettings = new Dictionary<string, Toggle>();

		// Call order sets the vertical order of the controls; the difficulty slider snaps to the
		// whole numbers 1 or 2.
		AddSlider(menuContent.transform, "*difficulty_level", OnSliderDifficulty, 1f, 2f, true);
		AddToggle(menuContent.transform, "off_timer", OnToggleTimer);
		AddToggle(menuContent.transform, "disable_block", OnToggleBlock);
		AddToggle(menuContent.transform, "disable_steal", OnToggleSteal);
		AddToggle(menuContent.transform, "beck_mode", OnToggleBeck);

		AddToggle(menuContent.transform, "shoot_display", OnToggleShootUI);	
		// Percentage sliders run from 0 to 100 while the settings hold 0 to 1: the callbacks
		// divide by 100 and Load multiplies back, so a slider at 35 stores 0.35.
		AddSlider(menuContent.transform, "*shoot_difficulty", OnSliderShoot, 0f, 100f);
		AddToggle(menuContent.transform, "auto_release", OnToggleAutoRelease);
		AddSlider(menuContent.transform, "*auto_release_error", OnSliderAutoReleaseError, 0f, 100f);

		if (menuPanel.gameObject.activeSelf)
			menuPanel.gameObject.SetActive(false);
	}

	void Update ()
	{
		if (BSDebugger.instance.isShootUI)
		{
			shootDisplayText.text = 
				BSDebugger.instance.shootingInfo + "\n" + 
				BSDebugger.instance.shotInfo;
		}

		// Cleared before playing, so each setting of the flag gives exactly one sound.
		if (playWinner) {
			playWinner = false;
			BSSoundManager.instance.PlayMatchUp(teamWinner, team2);
		}
	}

	/// <summary>
	/// Assigning a slider value or toggle state fires its onValueChanged listener when the value
	/// changes, so each callback writes the value back; a value outside a slider's range is clamped
	/// first, and the clamped value is what gets stored.
	/// </summary>
	void Load()
	{
		UpdateSlider("*difficulty_level", BSGameplaySettings.difficulty_level);
		UpdateToggle("beck_mode", BSDebugger.instance.isBeckMode);
		UpdateToggle("shoot_display", BSDebugger.instance.isShootUI);
		UpdateSlider("*shoot_difficulty", BSGameplaySettings.shoot_difficulty * 100);
		UpdateToggle("auto_release", BSGameplaySettings.isAutoRelease);
		UpdateSlider("*auto_release_error", BSGameplaySettings.autoReleaseError * 100);
		UpdateToggle("off_timer", BSDebugger.instance.offTimer);
		UpdateToggle("disable_block", BSDebugger.instance.disableBlock);
		UpdateToggle("disable_steal", BSDebugger.instance.disableSteal);
		deviceIdText.text = SystemInfo.deviceUniqueIdentifier + string.Empty;
	}

	public void LoadLocal() 
	{
		// The defaults are the current settings, so a missing key leaves that setting unchanged;
		// Load then pushes the values into the controls.
		nameText.text = PlayerPrefs.GetString("tester_name", string.Empty);
		BSGameplaySettings.shoot_difficulty = PlayerPrefs.GetFloat("*shoot_difficulty", BSGameplaySettings.shoot_difficulty);
		BSGameplaySettings.autoReleaseError = PlayerPrefs.GetFloat("*auto_release_error", BSGameplaySettings.autoReleaseError);
		Load();
	}

	/// <summary>
	/// Uses the same keys LoadLocal reads; only the name and the two percentage settings are
	/// stored.
	/// </summary>
	public void SaveLocal() 
	{
		PlayerPrefs.SetString("tester_name", nameText.text + string.Empty);
		PlayerPrefs.SetFloat("*shoot_difficulty", BSGameplaySettings.shoot_difficulty);
		PlayerPrefs.SetFloat("*auto_release_error", BSGameplaySettings.autoReleaseError);
		PlayerPrefs.Save();
	}

	public void Upload()
	{
		StartCoroutine(UploadData());
	}

	IEnumerator UploadData()
	{
		// Backslashes and single quotes are doubled before the name goes into quoted text, so
		// O'Neil becomes O''Neil.
		string name = nameText.text + string.Empty;
		name = name.Replace("\\", "\\\\").Replace("'", "''");
		string url = "http://testserver.example/kitchenchallengeapi/api/player/select_query";
		// Builds an insert that updates the existing row on a duplicate key; the floats use the
		// invariant culture, so 0.35 is written with a point even in locales that use a comma.
		string sql = 
			"INSERT INTO test " +
			"(device_id,name,date_time,shoot_difficulty,auto_release_error) " +
			"VALUES " +
			"('" + SystemInfo.deviceUniqueIdentifier + "'," +
			"'" + name + "'," +
			"NOW()," +
			BSGameplaySettings.shoot_difficulty.ToString(CultureInfo.InvariantCulture) + "," +
			BSGameplaySettings.autoReleaseError.ToString(CultureInfo.InvariantCulture) + ") " +
			"ON DUPLICATE KEY UPDATE " +
			"name = '" + name + "' , " +
			"shoot_difficulty = " + BSGameplaySettings.shoot_difficulty.ToString(CultureInfo.InvariantCulture) + ", " +
			"auto_release_error = " + BSGameplaySettings.autoReleaseError.ToString(CultureInfo.InvariantCulture);
		WWWForm form = new WWWForm();
		form.AddField("sql", sql);
		// EscapeURL writes spaces as '+' and encodes a literal '+' as %2B, so this replace turns
		// only spaces into %20.
		sql = WWW.EscapeURL(sql);
		sql = sql.Replace("+", "%20");
		url += "?sql=" + sql;
		WWW www = new WWW(url);
		// Yielding the request suspends the coroutine until it completes; error is null on
		// success, and either outcome goes to BSDebugger.Log.
		yield return www;
		if (www.error != null)
		{
			BSDebugger.Log("error " + www.error);
		}
		else
		{
			BSDebugger.Log("response " + www.text);
		}
	}

	/// <summary>
	/// Parents the control without keeping its world position and takes the caption from the
	/// prefab's CaptionText child. Only the first slider per key is registered, so UpdateSlider
	/// reaches that one even if a key is added twice.
	/// </summary>
	public void AddSlider(Transform parent, string key, UnityAction<float> onValueChanged, float min, float max, bool whole = false)
	{
		GameObject go = Instantiate(sliderPrefab);
		go.transform.SetParent(parent, false);
		go.name = "slider_" + key;
		go.transform.FindChild("CaptionText").GetComponent<Text>().text = key;
		Slider slider = go.GetComponent<Slider>();
		slider.minValue = min;
		slider.maxValue = max;
		slider.wholeNumbers = whole;
		slider.onValueChanged.AddListener(onValueChanged);
		if (!sliderSettings.ContainsKey(key))
			sliderSettings.Add(key, slider);
		if (parentChilds.ContainsKey(parent.name))
		{
			parentChilds[parent.name]++;
		}
		else
		{
			parentChilds.Add(parent.name, 1);
		}
		// Each control sits 45 units below the previous one under the same parent, so the third
		// control under menuContent lands at y = -135.
		go.GetComponent<RectTransform>().localPosition = new Vector3(70, -45 * parentChilds[parent.name], 0);	
	}

	public void UpdateSlider(string key, float value)
	{
		if (sliderSettings.ContainsKey(key))
		{
			sliderSettings[key].value = value;
		}
	}

	public void AddToggle(Transform parent, string key, UnityAction<bool> onValueChanged)
	{
		GameObject go = Instantiate(togglePrefab);
		go.transform.SetParent(parent, false);
		go.name = "toggle_" + key;
		// The toggle prefab must have a child named Label; registration and stacking work as in
		// AddSlider.
		go.transform.FindChild("Label").GetComponent<Text>().text = key;
		Toggle toggle = go.GetComponent<Toggle>();
		toggle.onValueChanged.AddListener(onValueChanged);
		if (!toggleSettings.ContainsKey(key))
			toggleSettings.Add(key, toggle);
		if (parentChilds.ContainsKey(parent.name))
		{
			parentChilds[parent.name]++;
		}
		else
		{
			parentChilds.Add(parent.name, 1);
		}
		go.GetComponent<RectTransform>().localPosition = new Vector3(70, -45 * parentChilds[parent.name], 0);	
	}

	public void UpdateToggle(string key, bool value)
	{
		if (toggleSettings.ContainsKey(key))
		{
			toggleSettings[key].isOn = value;
		}
	}
	
	/// <summary>
	/// Each call flips the panel: opening hides InControl, sets timeScale to 0 and refreshes the
	/// controls, and closing restores both.
	/// </summary>
	public void Show()
	{
		bool show = !menuPanel.gameObject.activeSelf;
		menuPanel.gameObject.SetActive(show);
		InControl.SetActive(!show);
		Time.timeScale = show ? 0 : 1;
		if (show)
			Load();
	}

	public void OnSliderDifficulty(float val) 
	{
		// The cast truncates, which together with whole-number snapping yields 1 or 2.
		BSGameplaySettings.difficulty_level = (int)val;
	}

	public void OnToggleBeck(bool val)
	{
		BSDebugger.instance.isBeckMode = val;
	}

	public void OnToggleShootUI(bool val) 
	{
		BSDebugger.instance.isShootUI = val;
		shootDisplayPanel.SetActive(val);
	}

	public void OnSliderShoot(float val) 
	{
		BSGameplaySettings.shoot_difficulty = val / 100;
	}

	public void OnToggleAutoRelease(bool val) 
	{
		BSGameplaySettings.isAutoRelease = val;
	}

	public void OnSliderAutoReleaseError(float val) 
	{
		BSGameplaySettings.autoReleaseError = val / 100;
	}

	public void OnToggleTimer(bool val) 
	{
		BSDebugger.instance.offTimer = val;
	}

	public void OnToggleBlock(bool val) 
	{
		BSDebugger.instance.disableBlock = val;
	}

	public void OnToggleSteal(bool val) 
	{
		BSDebugger.instance.disableSteal = val;
	}
}
