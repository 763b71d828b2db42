/*
 * Checks the settings panel. Choices made through the host must survive a restart, and in-process
 * each option must act at once on gameplay, graphics, audio, ads or exit. OpenHubSettings gives
 * each in-process test a fresh, empty save with the hub's panel open. Tests that change shared
 * statics such as campaign mode or language set them back before they end.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// In-process tests share the engine's statics, so they run one at a time.
[Collection("Engine")]
public class SettingsTests
{
	/// <summary>
	/// Path prefix that every printed panel value shares.
	/// </summary>
	const string Panel = "Canvas/Settings/Panel/Background/";

	[Fact]
	public void SettingsChangedAndContinuedAreThereAfterARestart()
	{
		string data = HostRun.NewDataDir();
		// Title, the settings button; graphics down twice, Taglish, music at a quarter, relative
		// stick, difficulty up twice, quarter length up twice; Continue.
		HostRun.Run(data, "tap 640 360", "tap 1240 590", "tap 640 620", "tap 640 620", "tap 940 565", "tap 715 510",
			"tap 940 400", "tap 940 345", "tap 940 345", "tap 940 290", "tap 940 290", "tap 840 60");
		// A second run on the same folder only opens the panel and prints it.
		string output = HostRun.Run(data, "tap 640 360", "tap 1240 590", "show");

		Assert.Contains(Panel + "Graphics/Option/Value: LOW", output);
		Assert.Contains(Panel + "Language/Option/Value: TAGLISH", output);
		Assert.Contains(Panel + "Music/Value: 0.25", output);
		// Sound was never touched and stays at 1.00, apart from the music.
		Assert.Contains(Panel + "Sound/Value: 1.00", output);
		Assert.Contains(Panel + "Analog/Option/Value: RELATIVE", output);
		Assert.Contains(Panel + "Pregame/Difficulty/Option/Value: legend", output);
		Assert.Contains(Panel + "Pregame/Quarter/Option/Value: 4 MIN", output);

		// Each length offered is the period length; the saved one is after a restart.
		BSGameplaySettings.game_time_index = 1;
		HostRun.FreshGame(data);
		SceneManager.LoadScene("splash");
		Engine.Step(2);
		Assert.Equal(240f, BSGameplaySettings.GetGameTimeInSeconds);
		List<string> lengths = OpenHubSettings().quarterLengthOption.optionList;
		for (int i = 0; i < lengths.Count; i++)
		{
			SettingsPanel.Instance().quarterLengthOption.index = i;
			// Each option reads "N MIN", and choosing it makes the period N × 60 seconds long.
			Assert.Equal(int.Parse(lengths[i].Split(' ')[0]) * 60f, BSGameplaySettings.GetGameTimeInSeconds);
		}
	}

	[Fact]
	public void TheDifficultyChosenIsTheMatchDifficultyOutsideTheCampaign()
	{
		SettingsPanel settings = OpenHubSettings();
		BSGameplaySettings.campaign_difficulty_level = 1;
		// Index 3 gives HARDCORE outside the campaign. In campaign mode, campaign_difficulty_level
		// 1 (ROOKIE) is used instead.
		settings.difficultyOption.index = 3;

		Assert.Equal((int)Difficulty.HARDCORE, BSGameplaySettings.GetDifficulty);
		ScreenManagerSingleton.Instance.isOnCampaignMode = true;
		Assert.Equal((int)Difficulty.ROOKIE, BSGameplaySettings.GetDifficulty);
		// Campaign mode is a shared static, so it is reset for later tests.
		ScreenManagerSingleton.Instance.isOnCampaignMode = false;
	}

	[Fact]
	public void TheGraphicsLevelScalesParticlesAndTexturesAtOnce()
	{
		BSGraphicsSettings.AdjustLevel(1);
		SettingsPanel settings = OpenHubSettings();
		var court = new GameObject("Court");
		var particles = court.AddComponent<ParticleSystem>();
		particles.emissionRate = 50;
		particles.maxParticles = 100;
		court.AddComponent<BSGraphicsSettings>();
		Engine.Step(1);

		// At index 1, emission 50 becomes 27.5 and max particles 100 becomes 55 (both ×0.55), and
		// the texture limit becomes 2 in the same step.
		settings.graphicOption.index = 1;

		Assert.Equal(27.5f, particles.emissionRate, 3);
		Assert.Equal(55, particles.maxParticles);
		Assert.Equal(2, QualitySettings.masterTextureLimit);
	}

	[Fact]
	public void TheLanguageChosenTurnsOnItsCommentaryAlsoAfterASceneLoad()
	{
		SettingsPanel settings = OpenHubSettings();
		settings.languageOption.index = 1;

		Assert.True(settings.masterAudioTaglish.activeSelf);
		Assert.False(settings.masterAudioEnglish.activeSelf);

		// The panel found after a fresh hub load still has Taglish on, so the choice is applied
		// again when a scene loads.
		SceneManager.LoadScene("ScreenTest");
		settings = SettingsPanel.Instance();
		Assert.True(settings.masterAudioTaglish.activeSelf);
		Assert.False(settings.masterAudioEnglish.activeSelf);
		// Language is static, and resetting it keeps later tests in English.
		LanguageController.CurrentLanguage = LanguageType.English;
	}

	[Fact]
	public void TheSoundSliderKeepsItsVolumeApartFromTheMusic()
	{
		SettingsPanel settings = OpenHubSettings();
		settings.musicSlider.value = 0.25f;
		settings.soundSlider.value = 0.4f;
		// Continuing and then showing again reloads the panel, which must still read 0.4 for
		// sound. That value is held in the mixer volume, apart from the 0.25 music.
		settings.Continue();
		SettingsPanel.Show();

		Assert.Equal(0.4f, settings.soundSlider.value);
		Assert.Equal(0.4f, PersistentAudioSettings.MixerVolume.Value);
		Assert.Equal(0.25f, PersistentAudioSettings.MusicVolume.Value);
	}

	[Fact]
	public void ContinueShowsTheFloatUnitUnlessAdsAreRemoved()
	{
		var log = new List<string>();
		SettingsPanel settings = OpenHubSettings();
		Action<string> print = Engine.Log;
		Engine.Log = log.Add;
		try
		{
			settings.Continue();
			Assert.Contains(log, line => line.StartsWith("GreedyGame float unit"));
			// Continue logs the float unit request, while the unit itself stays hidden.
			Assert.False(settings.floatUnitLoader.floatUnit.gameObject.activeSelf);

			log.Clear();
			// With removeAds set, reopening and continuing logs no request.
			PlayerPrefs.SetInt("removeAds", 1);
			SettingsPanel.Show();
			settings.Continue();
			Assert.DoesNotContain(log, line => line.StartsWith("GreedyGame float unit"));
		}
		finally
		{
			Engine.Log = print;
		}
	}

	[Fact]
	public void ExitIsAskedThroughTheModalPanelFirst()
	{
		SettingsPanel settings = OpenHubSettings();
		int exits = 0;
		settings.exitEvent.AddListener(() => exits++);

		// The first ConfirmExit only opens the dialog; No leaves exits at 0. Yes then fires the
		// event once and closes the dialog.
		settings.ConfirmExit();
		Assert.True(ModalPanel.IsActive());
		ModalPanel.Instance().noButton.onClick.Invoke();
		Assert.Equal(0, exits);

		settings.ConfirmExit();
		ModalPanel.Instance().yesButton.onClick.Invoke();
		Assert.Equal(1, exits);
		Assert.False(ModalPanel.IsActive());
	}

	/// <summary>The menu hub with nothing saved, and its settings panel open.</summary>
	static SettingsPanel OpenHubSettings()
	{
		HostRun.FreshGame();
		SceneManager.LoadScene("ScreenTest");
		Engine.Step(1);
		// Show returns true when the panel opened, so a failed open stops the test here.
		Assert.True(SettingsPanel.Show());
		return SettingsPanel.Instance();
	}
}
