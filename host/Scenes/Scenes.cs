// The scene builders: one per scene the game names, each creating the scene's objects with the
// game's components and wiring what the Unity scene file wired (engine-type references are left
// to the engine stand-in).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Pairs each scene name, spelled exactly as here with its own case and underscores, with the
	/// builder method that creates that scene's objects.
	/// </summary>
	public static void RegisterAll()
	{
		Engine.RegisterScene("splash", Splash);
		Engine.RegisterScene("ScreenTest", ScreenTest);
		Engine.RegisterScene("LoadingScene", LoadingScene);
		Engine.RegisterScene("Test_101", Test101);
		Engine.RegisterScene("quarterrecap", QuarterRecapScene);
		Engine.RegisterScene("TimeOutScene", TimeOutScene);
		Engine.RegisterScene("Championship_scene", ChampionshipScene);
		Engine.RegisterScene("TrophiesMain", TrophiesMain);
		Engine.RegisterScene("CreateMyPlayer", CreateMyPlayer);
		Engine.RegisterScene("PlayerCreationCaptureMain", PlayerCreationCaptureMain);
		Engine.RegisterScene("PlayerCreationCaptureExpression", PlayerCreationCaptureExpression);
		Engine.RegisterScene("PlayerPersonalizeView", PlayerPersonalizeView);
		Engine.RegisterScene("QuickTeamSelectionScene", QuickTeamSelectionScene);
	}

	static void Splash()
	{
		// The splash scene holds only an Initializer node, with no canvas or UI.
		Build.Node("Initializer").AddComponent<Initializer>();
	}

	static void LoadingScene()
	{
		var canvas = Build.Canvas("Canvas").transform;
		Build.Label("TapToContinue", canvas, "Tap to continue");
		// The Spinner is a child panel, and its Image is handed to the indicator through
		// indicatorImage.
		var indicator = Build.Panel("LoadingIndicator", canvas).AddComponent<LoadingIndicator>();
		indicator.indicatorImage = Build.Panel("Spinner", indicator.transform).AddComponent<Image>();
	}

	/// <summary>The menu hub: title, main menu, versus and campaign screens on one object.</summary>
	static void ScreenTest()
	{
		// All five screen components sit on this one object, which is what lets later code reach
		// them through hub.GetComponent and versus.GetComponent<TitleScreen>().
		var hub = Build.Node("ScreenManager");
		var title = hub.AddComponent<TitleScreen>();
		hub.AddComponent<MainScreen>();
		hub.AddComponent<VersusScreen>();
		hub.AddComponent<CampaignScreen>();
		hub.AddComponent<ScreenManager>();
		var canvas = Build.Canvas("Canvas").transform;

		// Order matters here: MainMenu sets title.playUIController and main.mainScreen, which
		// VersusSet and StoreSet then read, so moving either of those before MainMenu leaves them
		// reading unset fields; ModalPanelSet comes last, as it does in the recap scene.
		TitleSet(title, canvas);
		MainMenu(hub.GetComponent<MainScreen>(), title, canvas);
		DisclaimerSet(canvas);
		VersusSet(hub.GetComponent<VersusScreen>(), canvas);
		CampaignSet(hub.GetComponent<CampaignScreen>(), canvas);
		StoreSet(hub, canvas);
		SettingsSet(canvas);
		NemesisSet(canvas);
		ExtrasSet(hub, canvas);
		ModalPanelSet(canvas);
	}

	static void TitleSet(TitleScreen title, Transform canvas)
	{
		var set = Build.Panel("Title", canvas, 0, 0, Screen.width, Screen.height).transform;
		title.quavitiaLogo = Build.Panel("Logo", set, 0, 200);
		title.renrivikLogo = Build.Panel("ConferenceLogo", set, 300, 200);
		title.quavitiaSlamLogo = Build.Panel("SlamLogo", set, 0, 100);
		title.quavitiaSlamLogoSmall = Build.Panel("SlamLogoSmall", set, -560, 300);
		title.conferenceLogo = Build.Panel("CampaignConferenceLogo", set, 560, 300);
		title.copyrights = Build.Label("Copyrights", set, "All rights reserved.").gameObject;
		title.tapToStart = Build.Label("TapToStart", set, "TAP TO START").gameObject;
		// The TapToStart label also carries a TapToStartDone that points back at the title screen,
		// plus its own Animation.
		title.tapToStart.AddComponent<TapToStartDone>().titleScreen = title;
		var clip = new AnimationClip { name = "TapToStart", length = 0.5f };
		// Unity sends an animation event's function name to the components on the animated object,
		// so AnimationDone is looked for on tapToStart's object, where TapToStartDone sits; at 0.5
		// s the event fires at the clip's very end.
		clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "AnimationDone" });
		var tap = title.tapToStart.AddComponent<Animation>();
		// With playAutomatically off, the clip does not start on enable; it has to be played by
		// its name, TapToStart.
		tap.playAutomatically = false;
		tap.AddClip(clip, clip.name);
		// The hit box covers the whole screen, so a tap anywhere lands on it.
		title.tapToStartHitBox = Build.Button("TapToStartHitBox", set, 0, 0, Screen.width, Screen.height).gameObject;
	}

	static void MainMenu(MainScreen main, TitleScreen title, Transform canvas)
	{
		var menu = Build.Panel("MainMenu", canvas, 0, 0, Screen.width, Screen.height);
		main.mainScreen = menu;
		main.shake = menu.AddComponent<PerlinShake>();
		main.tweenSpeed = 0.5f;
		main.leftPanel = Build.Panel("LeftPanel", menu.transform, -320, 0, 600, 600).transform;
		main.rightPanel = Build.Panel("RightPanel", menu.transform, 320, 0, 600, 600).transform;
		// The hidden x positions of -1600 and 1600 lie far beyond the ±320 where the 600-wide
		// panels are built.
		main.hidePositionLeftPanel = new Vector2(-1600, 0);
		main.hidePositionRightPanel = new Vector2(1600, 0);
		main.playSingleGame = Build.Panel("PlaySingleGame", main.leftPanel);
		var trophies = Build.Button("TrophyRoom", main.rightPanel, 0, 250, 300, 80);
		trophies.onClick.AddListener(main.GoToTrophyRoom);
		Build.Label("Text", trophies.transform, "Trophies");
		main.creditsButton = Build.Button("Credits", menu.transform, 560, -320, 120, 60).gameObject;
		Build.Label("Text", main.creditsButton.transform, "Credits");

		// On an object active from the start, so its Start reads the panels' places before Show moves them.
		var play = Build.Node("PlayUI", canvas).AddComponent<PlayUIController>();
		title.playUIController = play;
		play.holder = Build.Panel("PlayMenu", menu.transform, 0, 0, Screen.width, Screen.height).transform;
		play.leftPanel = Build.Panel("Modes", play.holder, -320, 0, 600, 600).transform;
		play.rightPanel = Build.Panel("Start", play.holder, 320, 0, 600, 600).transform;
		// PlayUIController reuses the main menu's hide positions and tweenSpeed, so both menus'
		// panels leave and return along the same lines.
		play.hidePositionLeftPanel = main.hidePositionLeftPanel;
		play.hidePositionRightPanel = main.hidePositionRightPanel;
		play.tweenSpeed = 0.5f;
		play.descriptionText = Build.Label("Description", play.rightPanel, "");
		string[] modes = { "Single Game", "Campaign", "Nemesis" };
		// The clicks, cards and selectedGlows arrays line up by index with modes; the cards sit at
		// y 150, 0 and -150 and take their names with spaces removed, for example SingleGame.
		UnityEngine.Events.UnityAction[] clicks = { play.OnClickSiglePlayerButton, play.OnClickCampaignButton, play.OnClickNemesisButton };
		play.cards = new GameObject[modes.Length];
		play.selectedGlows = new GameObject[modes.Length];
		for (int i = 0; i < modes.Length; i++)
		{
			var card = Build.Button(modes[i].Replace(" ", ""), play.leftPanel, 0, 150 - i * 150, 400, 120);
			card.onClick.AddListener(clicks[i]);
			Build.Label("Text", card.transform, modes[i]);
			play.cards[i] = card.gameObject;
			play.selectedGlows[i] = Build.Panel("Glow", card.transform);
			play.selectedGlows[i].SetActive(false);
		}
		var start = Build.Button("StartButton", play.rightPanel, 0, -200, 300, 100);
		start.onClick.AddListener(play.OnClickStartGame);
		Build.Label("Text", start.transform, "START");

		var user = Build.Panel("UserPanel", menu.transform, 0, 320, 600, 80).AddComponent<UserPanel>();
		// One UserPanel is shared by the main menu and the play menu, assigned to the same-named
		// field on both.
		main.userPanel = play.userPanel = user.gameObject;
		user.mainPanel = Build.Panel("Main", user.transform);
		user.currencyPanel = Build.Panel("Currency", user.mainPanel.transform, 0, 0, 600, 80);
		user.coinText = Build.Label("Coins", user.currencyPanel.transform);
		user.gemText = Build.Label("Gems", user.currencyPanel.transform);
		// The menu is built hidden, and its children, including play.holder, are hidden with it;
		// the PlayUI node is under the canvas rather than the menu, so it stays active.
		menu.SetActive(false);
	}
}
