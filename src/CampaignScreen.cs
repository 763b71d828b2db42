using UnityEngine;

/// <summary>
/// Campaign part of the hub. It sits beside ScreenManager, MainScreen and VersusScreen, and shows
/// or hides the campaign root whose screens QUAVITIACampaignController switches.
/// </summary>
public class CampaignScreen : MonoBehaviour {

	public QUAVITIACampaignController campaignController;

	public GameObject campaignScreen;

	/// <summary>
	/// Campaign mode is set before the root is shown, because the campaign roster reads it in its
	/// Awake to offer only the official teams.
	/// </summary>
	public void ShowCampaignScreen () {
		ScreenManagerSingleton.Instance.isOnCampaignMode = true;
		campaignScreen.SetActive(true);
		campaignController.GoToTeamSelection();

		campaignController.CheckPlaylist();
		campaignController.LoadData();
	}

	public void HideCampaignScreen () {
		campaignScreen.SetActive(false);
	}

	public void ShowCampaignScreenEliminationFromVersusScreen () {
		campaignScreen.SetActive(true);
		campaignController.GoToEliminations();
	}

	public void ShowCampaignScreenPlayOffsFromVersusScreen () {
		campaignScreen.SetActive(true);
		campaignController.GoToPlayOffsScreen();
	}

	/// <summary>
	/// Back from the campaign to the main menu, which leaves campaign mode.
	/// </summary>
	public void GoToMainScreen () {
		HideCampaignScreen();
		ScreenManagerSingleton.Instance.isOnCampaignMode = false;
		GetComponent<MainScreen>().ShowMainScreen();
	}
}
