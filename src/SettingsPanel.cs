/*
 * A settings screen reached through a lazily cached static instance. Display loads the stored
 * graphics, language, volume, control, difficulty and quarter length values into its controls and
 * opens the panel. The Set methods write a control's current value back to those stores. Continue
 * saves the settings, closes the panel and runs continueEvent, and the static Hide goes through it
 * too. ConfirmExit asks through a ModalPanel prompt before Exit hands quitting to exitEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingsPanel : MonoBehaviour
{

    public GameObject settingsPanelObject;

    public GameObject backgroundPanelObject;

    public GameObject pregamePanel;

    public GameObject ingamePanel;

    public bool isPregamePanel;

    public bool isIngamePanel;

    public UnityEngine.UI.Slider graphicSlider;

    public UnityEngine.UI.Slider languageSlider;

    public OptionListButton graphicOption;

    public OptionListButton languageOption;

    public Slider musicSlider;

    public Slider soundSlider;

    public OptionListButton analogTypeOption;

    public OptionListButton quarterLengthOption;

    public OptionListButton difficultyOption;

    public OptionListButton replayEnableOption;

    public OptionListButton replayTypeOption;

    public OptionListButton replayFacecamOption;

    public UnityEvent continueEvent;

    public UnityEvent exitEvent;

    public bool hasTimerSettings = true;
    public bool hasDifficultySettings = true;

    public GameObject masterAudioTaglish;
    public GameObject masterAudioEnglish;


    /// <summary>
    /// Cached by Instance() and cleared in OnDestroy.
    /// </summary>
    private static SettingsPanel _instance = null;

    public FloatUnitLoader floatUnitLoader;

    public SettingsPanel()
    {
    }

    // Returns Current Instance of Settings Panel.
    public static SettingsPanel Instance()
    {
        // The Unity object check also treats a destroyed panel as missing; returns null, after
        // logging, when none is active.
        if (!_instance)
        {
            _instance = FindObjectOfType<SettingsPanel>();
            //Find Singleton in the whole scene.
            if (!_instance)
                BSDebugger.Log(
                    "There needs to be one active SettingsPanel script on a GameObject in your scene.");
        }

        return _instance; //Return instance of the class.
    }

    /// <summary>
    /// Returns false, doing nothing, when no SettingsPanel is in the scene.
    /// </summary>
    public static bool Show(bool isIngame = false)
    {
        if (Instance() != null)
        {
            Instance().Display(isIngame);
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void Hide()
    {
        if (Instance() != null)
        {
            Instance().Continue();
        }
    }

    // Make sure the instance is always cleaned up.
    void OnDestroy()
    {
        _instance = null;
    }

    private void Awake()
    {
        // Language audio is set before the panel is hidden, so it matches even if the panel is
        // never opened.
        ApplyLanguage();
        ClosePanel();
    }

    // Only the chosen language's commentary is on.
    private void ApplyLanguage()
    {
        masterAudioEnglish.SetActive(LanguageController.CurrentLanguage == LanguageType.English);
        masterAudioTaglish.SetActive(LanguageController.CurrentLanguage == LanguageType.Taglish);
    }

    private void ClosePanel()
    {
        settingsPanelObject.SetActive(false);
    }

    public void Display(bool isIngame = false)
    {
        RectTransform panelTransform = backgroundPanelObject.GetComponent<RectTransform>();
        // setIsFrom makes the background start at (0, -600) and slide back to its current anchored
        // position in 0.25 s.
        Go.addTween(new Tween(panelTransform, 0.25f, new TweenConfig().vector2Prop("anchoredPosition", Vector2.up * -600f).setIsFrom().setEaseType(EaseType.QuadInOut)));

        // Which sub panel shows follows the two inspector flags.
        pregamePanel.SetActive(isPregamePanel);
        ingamePanel.SetActive(isIngamePanel);

        // The stored level is a 0 to 1 fraction: with 4 options, level 0.5 gives (int)(0.5 * 3) =
        // index 1. Assigning index also invokes the option's OnIndexChanged.
        graphicOption.index = (int) (BSGraphicsSettings.level * (graphicOption.optionList.Count - 1f));
        languageOption.index = LanguageController.CurrentLanguage == LanguageType.English ? 0 : 1;
        // Stored volumes are fractions, and a missing value counts as full: a slider max of 10 and
        // a stored 0.5 give 5.
        musicSlider.value = (DarkTonic.MasterAudio.PersistentAudioSettings.MusicVolume ?? 1f) * musicSlider.maxValue;
        soundSlider.value = (DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume ?? 1f) * soundSlider.maxValue;

        analogTypeOption.index = BSGameplaySettings.analog_type;

        difficultyOption.gameObject.SetActive(hasDifficultySettings);
        quarterLengthOption.gameObject.SetActive(hasTimerSettings);
        // The first child of the difficulty option's parent is toggled with the option itself.
        difficultyOption.transform.parent.GetChild(0).gameObject.SetActive(hasDifficultySettings);

        // Options must be loaded before the index is set, because assignment clamps against the
        // list.
        difficultyOption.Load(new []{
            "rookie",
            "veteran",
            "legend",
            "hardcore"
        });

        // The stored difficulty starts at 1: level 2 gives index 1, veteran.
        difficultyOption.index = BSGameplaySettings.difficulty_level - 1;
        quarterLengthOption.index = BSGameplaySettings.game_time_index;

        replayEnableOption.transform.parent.gameObject.SetActive(false);
        replayTypeOption.transform.parent.gameObject.SetActive(false);
        replayFacecamOption.transform.parent.gameObject.SetActive(false);

        // Display hides this unit, and Continue shows it again unless ads were removed.
        if (floatUnitLoader != null) {
            floatUnitLoader.HideFloatUnit();
        }

        settingsPanelObject.SetActive(true);
    }

    public void SetGraphicIndex()
    {
        // Inverse of Display's mapping: index 1 of 4 options stores 1/3.
        BSGraphicsSettings.AdjustLevel(graphicOption.index / (graphicOption.optionList.Count - 1f));
    }

    public void SetGraphicValue()
    {
        BSGraphicsSettings.AdjustLevel(graphicSlider.value / graphicSlider.maxValue);
    }

    public void SetLanguageIndex()
    {
        Debug.Log("INDEX: " + languageOption.index);
        // Index 0 is English and any other index Taglish; the language audio switches right away.
        LanguageController.CurrentLanguage = languageOption.index == 0 ? LanguageType.English : LanguageType.Taglish;
        Debug.Log(LanguageController.CurrentLanguage.ToString());
        ApplyLanguage();
    }

    public void SetLanguageValue()
    {
    }

    public void SetMusicVolume()
    {
        // The slider is stored as a fraction of its max, the inverse of Display.
        DarkTonic.MasterAudio.PersistentAudioSettings.MusicVolume = musicSlider.value / musicSlider.maxValue;
    }

    public void SetSoundVolume()
    {
        DarkTonic.MasterAudio.PersistentAudioSettings.MixerVolume = soundSlider.value / soundSlider.maxValue;
    }

    public void SetAnalogType()
    {
        BSGameplaySettings.analog_type = analogTypeOption.index;
    }

    public void SetQuarterLength()
    {
        BSGameplaySettings.game_time_index = quarterLengthOption.index;
    }

    public void SetDifficulty()
    {
        // Back to the 1-based stored level.
        BSGameplaySettings.difficulty_level = difficultyOption.index + 1;
    }

    public void SetReplayEnable()
    {
        // Index 1 means on; the type and facecam rows show only while it is on.
        EveryplayRecorder.isReplayEnabled = replayEnableOption.index == 1 ? true : false;
        replayTypeOption.transform.parent.gameObject.SetActive(EveryplayRecorder.isReplayEnabled);
        replayFacecamOption.transform.parent.gameObject.SetActive(EveryplayRecorder.isReplayEnabled);
    }

    public void SetReplayType()
    {
        EveryplayRecorder.isFullCoverage = replayTypeOption.index == 1 ? true : false;
    }

    public void SetReplayFacecam()
    {
        EveryplayRecorder.isFaceCamEnabled = replayFacecamOption.index == 1 ? true : false;
    }

    public void ConfirmExit()
    {
        // Yes runs Exit; no has no action and just closes the prompt.
        ModalPanel.Show("Do you want to exit?", null, Exit, null, null, "yes", "no");
    }

    public void Exit()
    {
        if (exitEvent != null)
        {
            exitEvent.Invoke();
        }
    }

    public void Continue()
    {
        QUAVITIAPref.SaveUserSettings();

        bool hasRemovedAds = false;
        // Ads count as removed only when the removeAds key holds 1.
        if (PlayerPrefs.HasKey("removeAds") &&
            PlayerPrefs.GetInt("removeAds", 0) == 1)
        {
            hasRemovedAds = true;
        }

        if (!hasRemovedAds && floatUnitLoader != null) {
            floatUnitLoader.ShowFloatUnit();
        }

        ClosePanel();

        if (continueEvent != null)
        {
            continueEvent.Invoke();
        }
    }
}
