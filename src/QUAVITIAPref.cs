using System;
using CloudOnce;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's saved data. User settings live in PlayerPrefs; the user model and the campaign live
/// in the CloudOnce variables (the campaign as JSON, "0" meaning no campaign saved).
/// </summary>
public static class QUAVITIAPref
{
	const string GRAPHICS_LEVEL = "GraphicsLevel";
	const string LANGUAGE = "Language";
	const string ANALOG_TYPE = "AnalogType";
	const string DIFFICULTY_LEVEL = "DifficultyLevel";
	const string GAME_TIME_INDEX = "GameTimeIndex";
	const string UNLOCKED_TOURS = "UnlockedTours";
	const string FIRST_TIME = "FirstTime";
	const string NO_CAMPAIGN = "0";

	#region USER SETTINGS

	/// <summary>
	/// Settings never saved keep their current values.
	/// </summary>
	public static void LoadUserSettings()
	{
		BSGraphicsSettings.AdjustLevel(PlayerPrefs.GetFloat(GRAPHICS_LEVEL, BSGraphicsSettings.level));
		LanguageController.CurrentLanguage = (LanguageType)PlayerPrefs.GetInt(LANGUAGE, (int)LanguageController.CurrentLanguage);
		BSGameplaySettings.analog_type = PlayerPrefs.GetInt(ANALOG_TYPE, BSGameplaySettings.analog_type);
		BSGameplaySettings.difficulty_level = PlayerPrefs.GetInt(DIFFICULTY_LEVEL, BSGameplaySettings.difficulty_level);
		BSGameplaySettings.game_time_index = PlayerPrefs.GetInt(GAME_TIME_INDEX, BSGameplaySettings.game_time_index);
	}

	public static void SaveUserSettings()
	{
		PlayerPrefs.SetFloat(GRAPHICS_LEVEL, BSGraphicsSettings.level);
		PlayerPrefs.SetInt(LANGUAGE, (int)LanguageController.CurrentLanguage);
		PlayerPrefs.SetInt(ANALOG_TYPE, BSGameplaySettings.analog_type);
		PlayerPrefs.SetInt(DIFFICULTY_LEVEL, BSGameplaySettings.difficulty_level);
		PlayerPrefs.SetInt(GAME_TIME_INDEX, BSGameplaySettings.game_time_index);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// True only on the first call ever; the call marks it.
	/// </summary>
	public static bool FirstTime()
	{
		if (PlayerPrefs.GetInt(FIRST_TIME, 1) == 0)
		{
			return false;
		}
		PlayerPrefs.SetInt(FIRST_TIME, 0);
		PlayerPrefs.Save();
		return true;
	}

	#endregion

	#region USER MODEL

	/// <summary>
	/// Fills UserModel.instance from the saved values. A currency is saved with its mask, which is
	/// never 0 once written, so a 0 mask means nothing was saved and the default amounts stay.
	/// </summary>
	public static void LoadUserModel(Action<LoadStatus> callback = null)
	{
		UserModel user = UserModel.instance;
		bool hasSave = CloudVariables.cm != 0;

		if (hasSave)
		{
			user.coins.LoadRaw(CloudVariables.cc, CloudVariables.cm);
		}
		if (CloudVariables.gm != 0)
		{
			user.gems.LoadRaw(CloudVariables.gc, CloudVariables.gm);
		}

		user.activeBallSurfaceItemID = CloudVariables.activeBallSurfaceItemID;
		user.activeCourtFloorItemID = CloudVariables.activeCourtFloorItemID;
		user.activeShoeItemID = CloudVariables.activeShoeItemID;
		user.activeCapeItemID = CloudVariables.activeCapeItemID;

		user.unlockedBallSurfaces.ConvertFromString(CloudVariables.unlockedBallSurfaces);
		user.unlockedCourtFloors.ConvertFromString(CloudVariables.unlockedCourtFloors);
		user.unlockedShoes.ConvertFromString(CloudVariables.unlockedShoes);
		user.unlockedCapes.ConvertFromString(CloudVariables.unlockedCapes);
		user.unlockedCodes.ConvertFromString(CloudVariables.unlockedCodes);
		user.unlockedGoals.ConvertFromString(CloudVariables.unlockedGoals);
		user.unlockedTrophies.ConvertFromString(CloudVariables.unlockedTrophies);
		user.unlockedTours.ConvertFromString(PlayerPrefs.GetString(UNLOCKED_TOURS, string.Empty));

		if (callback != null)
		{
			callback(hasSave ? LoadStatus.Success : LoadStatus.NoSave);
		}
	}

	public static void SaveUserModel(Action<SaveStatus> callback = null)
	{
		UserModel user = UserModel.instance;

		CloudVariables.cc = user.coins.GetBaseAmount();
		CloudVariables.cm = user.coins.GetMask();
		CloudVariables.gc = user.gems.GetBaseAmount();
		CloudVariables.gm = user.gems.GetMask();

		CloudVariables.activeBallSurfaceItemID = user.activeBallSurfaceItemID;
		CloudVariables.activeCourtFloorItemID = user.activeCourtFloorItemID;
		CloudVariables.activeShoeItemID = user.activeShoeItemID;
		CloudVariables.activeCapeItemID = user.activeCapeItemID;

		CloudVariables.unlockedBallSurfaces = user.unlockedBallSurfaces.ConvertToString();
		CloudVariables.unlockedCourtFloors = user.unlockedCourtFloors.ConvertToString();
		CloudVariables.unlockedShoes = user.unlockedShoes.ConvertToString();
		CloudVariables.unlockedCapes = user.unlockedCapes.ConvertToString();
		CloudVariables.unlockedCodes = user.unlockedCodes.ConvertToString();
		CloudVariables.unlockedGoals = user.unlockedGoals.ConvertToString();
		CloudVariables.unlockedTrophies = user.unlockedTrophies.ConvertToString();
		PlayerPrefs.SetString(UNLOCKED_TOURS, user.unlockedTours.ConvertToString());
		PlayerPrefs.Save();

		if (callback != null)
		{
			callback(SaveStatus.Success);
		}
	}

	/// <summary>
	/// Clears the saved user model (not the campaign): the next load gives the defaults.
	/// </summary>
	public static void ResetUserModel()
	{
		CloudVariables.cc = 0;
		CloudVariables.cm = 0;
		CloudVariables.gc = 0;
		CloudVariables.gm = 0;

		CloudVariables.activeBallSurfaceItemID = 0;
		CloudVariables.activeCourtFloorItemID = 0;
		CloudVariables.activeShoeItemID = 0;
		CloudVariables.activeCapeItemID = 0;

		CloudVariables.unlockedBallSurfaces = string.Empty;
		CloudVariables.unlockedCourtFloors = string.Empty;
		CloudVariables.unlockedShoes = string.Empty;
		CloudVariables.unlockedCapes = string.Empty;
		CloudVariables.unlockedCodes = string.Empty;
		CloudVariables.unlockedGoals = string.Empty;
		CloudVariables.unlockedTrophies = string.Empty;
		PlayerPrefs.DeleteKey(UNLOCKED_TOURS);
		PlayerPrefs.Save();
	}

	#endregion

	#region CAMPAIGN

	/// <summary>
	/// Answers at once, with null when no campaign is saved.
	/// </summary>
	public static void LoadCampaignData(Action<RootObject> callback)
	{
		string data = CloudVariables.campaigndata;
		RootObject rootSave = null;
		if (!string.IsNullOrEmpty(data) && data != NO_CAMPAIGN)
		{
			rootSave = JsonConvert.DeserializeObject<RootObject>(data);
		}
		callback(rootSave);
	}

	public static void SaveCampaignData(RootObject rootSave)
	{
		CloudVariables.campaigndata = rootSave == null ? NO_CAMPAIGN : JsonConvert.SerializeObject(rootSave);
		PlayerPrefs.Save();
	}

	#endregion

	/// <summary>
	/// Deletes everything saved here: settings, first-time mark, user model and campaign.
	/// </summary>
	public static void DeleteEverything()
	{
		ResetUserModel();
		CloudVariables.campaigndata = NO_CAMPAIGN;

		PlayerPrefs.DeleteKey(GRAPHICS_LEVEL);
		PlayerPrefs.DeleteKey(LANGUAGE);
		PlayerPrefs.DeleteKey(ANALOG_TYPE);
		PlayerPrefs.DeleteKey(DIFFICULTY_LEVEL);
		PlayerPrefs.DeleteKey(GAME_TIME_INDEX);
		PlayerPrefs.DeleteKey(FIRST_TIME);
		PlayerPrefs.Save();
	}
}
