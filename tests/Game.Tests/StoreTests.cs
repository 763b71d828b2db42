using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("Engine")]
public class StoreTests
{
	static int Count(string text, string part) { return text.Split(part).Length - 1; }

	[Fact]
	public void CoinPurchaseUnlocksAndEquipsAndBothSurviveARestartWhileCashIsRefused()
	{
		string data = HostRun.NewDataDir();
		// Title, store, Shoes, buy Black Shoes (800), OK, equip it; then Gems and the 10-gem bundle (cash).
		string first = HostRun.Run(data, "tap 640 360", "tap 80 680", "tap 480 410", "tap 130 410", "tap 390 180",
			"tap 130 410", "tap 1050 410", "tap 130 410", "show");
		// After the restart: store, Shoes (equipped on top), unequip it, Shoes again.
		string second = HostRun.Run(data, "tap 640 360", "tap 80 680", "scene", "show", "tap 480 410", "tap 40 410", "tap 480 410", "scene", "show");
		string[] shown = second.Split("scene: ScreenTest");

		Assert.Contains("Analytics: BuyItem 3", first);
		Assert.Contains("Purchaser: purchase of gemBundle1 failed", first);
		Assert.Contains("Currency/Coins: 0,000,200", first);
		Assert.Contains("Currency/Gems: 0,010", first);
		Assert.Contains("Currency/Coins: 0,000,200", shown[1]);
		Assert.Contains("CategoryRow(Clone)/Info: Black Shoes", shown[1]);
		Assert.Equal(2, Count(shown[2], "State/Equip: EQUIP"));
		Assert.Equal(2, Count(shown[2], "State/Buy: BUY"));
		Assert.DoesNotContain("UNEQUIP", shown[2]);
	}

	/// <summary>The hub scene in this process, with a fresh data folder, and the store open on a category.</summary>
	static BSStoreMenu OpenStore(string category)
	{
		HostRun.FreshGame();
		SceneManager.LoadScene("ScreenTest");
		Engine.Step(2);
		Assert.True(BSStoreMenu.Show());
		BSStoreMenu store = BSStoreMenu.Instance();
		UnityEngine.Object.FindObjectsOfType<ScrollableContentInfo>().First(row => row.id == category).OnClick();
		return store;
	}

	[Fact]
	public void NotEnoughCoinsRefusesAndKeepsTheBalance()
	{
		BSStoreMenu store = OpenStore("Shoes");
		ItemScrollableContentInfo red = store.itemMenu.GetContentInfoByCode("shoe_red");

		red.OnClick();

		Assert.Equal(1000, UserModel.instance.coins.GetAmount());
		Assert.False(UserModel.instance.unlockedShoes.IsUnlocked(red.item.id));
		Assert.Equal(0, red.stateButton.currentState);
		Assert.StartsWith("Not enough <color=yellow>COINS</color>", ModalPanel.Instance().question.text);
	}

	[Fact]
	public void CashPurchaseIsUnpaidUnlessTheTestPaysItThenGrantsTheGems()
	{
		BSStoreMenu store = OpenStore("Gems");
		ItemScrollableContentInfo bundle = store.itemMenu.GetContentInfoByCode("gem2");

		bundle.OnClick();
		Assert.Equal(10, UserModel.instance.gems.GetAmount());

		Purchaser.TestCompleteNextPurchase = true;
		bundle.OnClick();
		Assert.Equal(65, UserModel.instance.gems.GetAmount());

		// A bundle can be bought again; the next purchase is unpaid once more.
		Assert.Equal(0, bundle.stateButton.currentState);
		bundle.OnClick();
		Assert.Equal(65, UserModel.instance.gems.GetAmount());
		// The bought gems are there after a restart.
		PlayerPrefs.Reload();
		UserModel.instance = null;
		Assert.Equal(65, UserModel.instance.gems.GetAmount());
	}

	[Fact]
	public void AGoalPaysOnceAndThePayIsSaved()
	{
		HostRun.FreshGame();

		UserModel.instance.RewardGoalViaCode("FacebookShared");
		UserModel.instance.RewardGoalViaCode("FacebookShared");
		PlayerPrefs.Reload();
		UserModel.instance = null;

		Assert.Equal(1500, UserModel.instance.coins.GetAmount());
		Assert.True(UserModel.instance.unlockedGoals.IsUnlocked("FacebookShared"));
	}
}
