using System;
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void SavedCurrencyIsThereAfterARestart()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", HostRun.NewDataDir());
		PlayerPrefs.Reload();
		UserModel.instance = null;
		UserModel.instance.coins.Earn(500);
		UserModel.instance.gems.Spend(4);
		UserModel.instance.SaveLocal();
		PlayerPrefs.Save();

		PlayerPrefs.Reload();
		UserModel.instance = null;

		Assert.Equal(1500, UserModel.instance.coins.GetAmount());
		Assert.Equal(6, UserModel.instance.gems.GetAmount());
	}
}
