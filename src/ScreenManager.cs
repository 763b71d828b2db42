/*
 * Picks the opening screen when the scene starts, from the mode flags and screen state held in
 * ScreenManagerSingleton: single game goes to the versus screen, campaign goes to eliminations or
 * playoffs, anything else shows the title screen. Each route hides title-screen elements, shows
 * its own logo and sets a flag so Update activates the lightning objects. GoToCreateMyPlayerScreen
 * loads a separate scene.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour {

	TitleScreen titleScreen;
	MainScreen mainScreen;
	VersusScreen versusScreen;
	CampaignScreen campaignScreen;

	//call awakes
	//we need at least one frame to do this
	bool enabledLightning1;
	bool enabledLightning2;

	// Use this for initialization
	public void Start () {

		// The single-game flag is checked first, so it wins when campaign mode is also set; a
		// campaign state other than eliminations or playoffs opens no screen.
		if (ScreenManagerSingleton.Instance.isOnPlaySigleGame) {	
			GoToVersusScreen();
		}
		else if (ScreenManagerSingleton.Instance.isOnCampaignMode) {

			if (ScreenManagerSingleton.Instance.screenState == ScreenManagerSingleton.ScreenState.EliminationScreen) {
				GoToEliminationScreen();
			} 
			else if (ScreenManagerSingleton.Instance.screenState == ScreenManagerSingleton.ScreenState.PlayOffs) {
				GoToPlayOffsScreen();
			}
		} 
		else {
			GetComponent<TitleScreen>().ShowTitleScreen();
		}
	}



	void GoToVersusScreen() {

		// Must run first because it assigns titleScreen, which the next line uses.
		EliminateSomeTitleScreenDisplay ();
		titleScreen.quavitiaSlamLogoSmall.SetActive ( true );

		mainScreen = GetComponent<MainScreen> ();
		enabledLightning1 = true;
		mainScreen.GoToPlaySingleGame();

		versusScreen = GetComponent<VersusScreen>(); 
		// Only this route sets the second flag, right after versusScreen is fetched, so Update
		// never reads versusScreen unassigned.
		enabledLightning2 = true;
	}

	void GoToEliminationScreen() {

		EliminateSomeTitleScreenDisplay ();
		titleScreen.conferenceLogo.SetActive ( true );

		mainScreen = GetComponent<MainScreen>();
		enabledLightning1 = true;
		mainScreen.GoToCampaignScreen();

		campaignScreen = GetComponent<CampaignScreen>(); 
		// Conference data is loaded before the campaign controller switches to eliminations.
		CampaignManager.instance.LoadConference();
		campaignScreen.campaignController.GoToEliminations();
	}

	public void GoToPlayOffsScreen() {

		EliminateSomeTitleScreenDisplay ();
		titleScreen.conferenceLogo.SetActive ( true );

		mainScreen = GetComponent<MainScreen>();
		enabledLightning1 = true;
		mainScreen.GoToCampaignScreen();

		campaignScreen = GetComponent<CampaignScreen>();
		CampaignManager.instance.LoadConference();
		campaignScreen.campaignController.GoToPlayOffsScreen();
	}

	public void GoToCreateMyPlayerScreen() {

		SceneLoader.LoadScene("CreateMyPlayer");
	}

	void EliminateSomeTitleScreenDisplay () {

		titleScreen = GetComponent<TitleScreen> ();

		titleScreen.quavitiaLogo.SetActive ( false );
		titleScreen.renrivikLogo.SetActive ( false );
		titleScreen.tapToStart.SetActive ( false );
		titleScreen.quavitiaSlamLogo.SetActive ( false );
		titleScreen.tapToStartHitBox.SetActive ( false );
		titleScreen.copyrights.SetActive ( false );
	}

	public void Update () {

		// Each flag is cleared after one activation, so each request turns its lightning on once;
		// the matching screen field is assigned in the same method that sets the flag.
		if ( enabledLightning1 == true ) {

			mainScreen.lightning.SetActive(true);
			enabledLightning1  = false;
		}

		if ( enabledLightning2 == true ) {

			versusScreen.lightning.SetActive(true);
			enabledLightning2  = false;
		}
	}


}
