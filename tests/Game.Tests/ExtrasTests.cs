/*
 * Checks menu extras: rating and exiting through the host, and in-process the tour arrows and the
 * main menu's shake. The in-process tests share engine statics, so they run in the Engine
 * collection. MainMenu gives each of them a fresh data folder, past the title.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class ExtrasTests
{
	[Fact]
	public void RateThenEscapeAsksAndYesEndsTheRun()
	{
		// Title, "more", rate, Escape, yes; the last command never runs because the host has quit.
		string output = HostRun.Run(HostRun.NewDataDir(), "tap 640 360", "tap 1200 160", "tap 1200 260", "prefs",
			"key Escape", "show", "tap 390 180", "scene");

		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.renrivik.phslam", output);
		// The rating is recorded in prefs before Escape brings up the exit question.
		Assert.Contains("\"HadRatedGame\": 1", output);
		Assert.Contains("Canvas/ModalPanel/Dialog/Question: Do you want to exit?", output);
		Assert.DoesNotContain("scene: ScreenTest", output);
	}

	/// <summary>The hub in this process with a fresh data folder, past the title to the main menu.</summary>
	static void MainMenu()
	{
		HostRun.FreshGame();
		SceneManager.LoadScene("ScreenTest");
		Engine.Tap(640, 360);
		Engine.Step(30);
	}

	static bool HasArrow(string button)
	{
		// Single throws unless exactly one spawner has that name, and an arrow counts only if it
		// was spawned as that spawner's child.
		return UnityEngine.Object.FindObjectsOfType<ArrowSpawner>().Single(s => s.name == button).GetComponentInChildren<ArrowPopup>() != null;
	}

	[Fact]
	public void TourArrowShowsOnlyWhileItsAreaIsLockedItsRequiredAreasAreNotAndNothingWasBought()
	{
		MainMenu();
		Assert.True(HasArrow("SingleGame"));
		Assert.False(HasArrow("StoreButton"));

		// Playing a single game unlocks that area, which clears its arrow and makes the store's
		// arrow appear.
		GameObject.Find("SingleGame").GetComponent<Button>().onClick.Invoke();
		Engine.Step();
		Assert.False(HasArrow("SingleGame"));
		Assert.True(HasArrow("StoreButton"));
		Assert.True(TourManager.IsTourUnlocked(TourArea.PlaySingleGame));

		// Owning shoes counts as a purchase, so after the reload neither the store arrow nor the
		// campaign arrow shows.
		UserModel.instance.unlockedShoes.Unlock(3);
		UserModel.instance.SaveLocal();
		// Clearing the instance makes the next access build the model from the saved data.
		UserModel.instance = null;
		SceneManager.LoadScene("ScreenTest");
		Engine.Tap(640, 360);
		Engine.Step(30);
		Assert.False(HasArrow("StoreButton"));
		Assert.False(HasArrow("Campaign"));
	}

	[Fact]
	public void StartWhileTheMenuShakesThenBackLeavesTheMenuWhereItWas()
	{
		HostRun.FreshGame();
		SceneManager.LoadScene("ScreenTest");
		var menu = UnityEngine.Object.FindObjectOfType<MainScreen>().mainScreen.transform;
		Vector3 place = menu.localPosition;
		Engine.Tap(640, 360);
		// Waits up to 60 frames for the menu to start moving, so start is pressed mid-shake.
		HostRun.StepUntil(() => menu.localPosition != place, 60);

		UnityEngine.Object.FindObjectOfType<PlayUIController>().OnClickStartGame();
		Engine.Step();
		UnityEngine.Object.FindObjectOfType<VersusScreen>().GoToMainScreen();
		Engine.Step(30);
		// Distance zero means the menu ends exactly where it began.
		Assert.Equal(0f, Vector3.Distance(place, menu.localPosition));
	}
}
