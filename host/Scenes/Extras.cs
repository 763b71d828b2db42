// Parts of the menu hub and the match that work alone (menu extras, tour arrows, ads, screenshots, effects).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	static void ExtrasSet(GameObject hub, Transform canvas)
	{
		var main = hub.GetComponent<MainScreen>();
		var menu = main.mainScreen.transform;
		var store = canvas.GetComponentInChildren<BSStoreMenu>();
		var settings = canvas.GetComponentInChildren<SettingsPanel>();
		var free = canvas.GetComponentInChildren<FreePopupController>();
		var play = canvas.GetComponentInChildren<PlayUIController>();

		// The "more" button: slides a holder (placed open) with the rate button in and out.
		var misc = Build.Panel("Misc", menu, 560, -200, 120, 60).AddComponent<MiscButtonController>();
		var more = Build.Button("More", misc.transform, 0, 0, 120, 60);
		more.onClick.AddListener(misc.Toggle);
		Build.Label("Text", more.transform, "MORE");
		misc.moreBtn = more.GetComponent<Image>();
		misc.holder = Build.Panel("Holder", misc.transform, 0, 100, 120, 60).transform;
		misc.closePosition = -1000;
		misc.showSpeed = 0.3f;
		var rate = Build.Button("Rate", misc.holder, 0, 0, 120, 60);
		rate.onClick.AddListener(misc.RateGameButtonOnClick);
		Build.Label("Text", rate.transform, "RATE US");

		// Escape: quits from the main menu (ModalPanel asks first) unless a popup is open; closes the store.
		var quit = Build.Node("DeviceQuitButton").AddComponent<DeviceQuitButton>();
		quit.activeAtleastOneInGameObjects = new[] { main.mainScreen };
		quit.inactiveAllInGameObjects = new[] { store.storePanel, settings.settingsPanelObject, free.holder };
		var back = store.storePanel.AddComponent<DeviceBackButton>();
		back.backEvent = new UnityEvent();
		back.backEvent.AddListener(store.Back);

		// The first-time tour: an arrow on each mode card and on the store button until it is tapped.
		TourSpotOn(play.cards[0], TourArea.PlaySingleGame, new Vector3(0, -30, 0));
		TourSpotOn(play.cards[1], TourArea.Campaign, new Vector3(0, -30, 0), TourArea.PlaySingleGame);
		TourSpotOn(main.store, TourArea.Store, new Vector3(0, -10, 0), TourArea.PlaySingleGame);

		// The lightning bolts of the main menu and the versus screen.
		main.lightning = Build.Node("Lightning", menu);
		Bolt(main.lightning.transform, new Vector3(-600, 300, 0), new Vector3(600, 300, 0));
		Bolt(hub.GetComponent<VersusScreen>().lightning.transform, new Vector3(0, 330, 0), new Vector3(0, 30, 0));

		// The single-game badge: a gradient hexagon drawn over the play panel, catching no taps.
		var badge = Build.Panel("Badge", main.playSingleGame.transform, 0, 0, 100, 100).AddComponent<UIPolygon>();
		badge.sides = 6;
		badge.VerticesDistances = new float[] { 1, 1, 1, 1, 1, 1, 1 };
		badge.raycastTarget = false;
		var gradient = badge.gameObject.AddComponent<Gradient>();
		gradient.topColor = new Color32(255, 200, 0, 255);
		gradient.bottomColor = new Color32(200, 40, 0, 255);

		// While a popup is open, the "more" button is hidden.
		var popups = Build.Node("PopupListener").AddComponent<ActivatorListener>();
		popups.activators = new List<GameObject> { store.storePanel, free.holder, settings.settingsPanelObject };
		popups.onActivatorEnabled = new UnityEvent();
		popups.onActivatorEnabled.AddListener(() => misc.gameObject.SetActive(false));
		popups.onActivatorDisabled = new UnityEvent();
		popups.onActivatorDisabled.AddListener(() => misc.gameObject.SetActive(true));

		// Decoration: the title prompt glows, the start button beats.
		var glow = hub.GetComponent<TitleScreen>().tapToStart.AddComponent<GradualAlpha>();
		glow.min = 120;
		glow.max = 255;
		glow.speed = 2;
		play.rightPanel.Find("StartButton").gameObject.AddComponent<ButtonBeat>();

		// The ad networks (persistent, kept from the first visit) and the main menu's GreedyGame button.
		Build.Node("AlertManager").AddComponent<AlertManager>();
		Build.Node("AdmobManager").AddComponent<AdmobManager>();
		Build.Node("UnityAdsManager").AddComponent<UnityAdsManager>();
		Build.Node("PokktManager").AddComponent<PokktManager>();
		Build.Node("ChartBoost").AddComponent<BELNERENChartBoost>();
		main.chartboostManager = Build.Node("ChartboostManager").AddComponent<ChartboostManager>();
		var greedy = Build.Node("GreedyAd", menu).AddComponent<MainMenuGreedyAdButton>();
		greedy.btn_GreedyAd = GreedyButton(greedy.transform, -560, 200, greedy.OnClickButton);
	}

	static void TourSpotOn(GameObject button, TourArea area, Vector3 offset, params TourArea[] required)
	{
		button.AddComponent<ArrowSpawner>().tourSpot = new TourSpot { isActive = true, area = area, requiredAreas = required, arrowOffset = offset };
	}

	static void Bolt(Transform parent, Vector3 from, Vector3 to)
	{
		var bolt = Build.Node("Bolt", parent);
		bolt.AddComponent<LineRenderer>();
		var lightning = bolt.AddComponent<Lightning>();
		lightning.vertexCount = 12;
		lightning.pos1 = Build.Node("From", bolt.transform).transform;
		lightning.pos1.localPosition = from;
		lightning.pos2 = Build.Node("To", bolt.transform).transform;
		lightning.pos2.localPosition = to;
	}

	/// <summary>A GreedyGame float-unit button: hidden until a texture arrives.</summary>
	static RawImage GreedyButton(Transform parent, float x, float y, UnityAction click)
	{
		var unit = Build.Panel("Unit", parent, x, y, 120, 120);
		var image = unit.AddComponent<RawImage>();
		unit.AddComponent<Button>().onClick.AddListener(click);
		unit.SetActive(false);
		return image;
	}

	static void MatchExtrasSet(Transform canvas)
	{
		var manager = Object.FindObjectOfType<BSGameManager>();
		var crowd = Object.FindObjectOfType<CrowdControl>();

		// The score read-out (inspector toggle or Speak).
		Build.Node("ScoreVoice").AddComponent<ScoreVoice>().gameManager = manager;

		// The crowd's camera flashes, and each fan facing its own way.
		var flashes = crowd.gameObject.AddComponent<CameraFlashController>();
		flashes.cameraflash01 = crowd.cameraFlashes[0];
		flashes.cameraflash02 = crowd.cameraFlashes[1];
		foreach (var fan in crowd.crowd) fan.AddComponent<RandomRotateOnStart>();

		// The ball's floor shadow and its trail.
		Build.Node("BallShadow").AddComponent<BlobShadow>().targetTransform = manager.ball.transform;
		var trail = Build.Node("Trail", manager.ball.transform);
		trail.AddComponent<TrailRenderer>();
		trail.AddComponent<TrailHarap>();

		// The painted court: the floor colour under a dark mask, combined once into the surface's texture.
		var surface = Build.Node("CourtSurface").AddComponent<CourtModifier>();
		var mesh = Build.Node("Surface", surface.transform);
		mesh.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(-14, 0, -7.5f), new Vector3(14, 0, 7.5f) } };
		mesh.AddComponent<MeshRenderer>();
		mesh.AddComponent<MeshBoundExtender>();
		surface.size = new Vector2(128, 64);
		surface.floorTexture = Filled(128, 64, new Color(0.8f, 0.55f, 0.3f, 1f));
		surface.blackTexture = Filled(16, 16, new Color(0f, 0f, 0f, 0.25f));
		surface.texturesInfo = new List<TextureCombineTool.TextureInfo> {
			new TextureCombineTool.TextureInfo(surface.blackTexture, new Vector2(0.5f, 0.5f), Vector2.one) };

		canvas.Find("Scoreboard").gameObject.AddComponent<ScoreBoardAnimation>();

		// The camera button: a screenshot to the gallery, then the flash.
		var shots = Build.Node("ScreenshotManager").AddComponent<ScreenshotManager>();
		var flash = Build.Panel("Flash", canvas, 0, 0, Screen.width, Screen.height);
		shots.panelAnimator = flash.AddComponent<Animator>();
		flash.SetActive(false);
		var camera = Build.Button("Camera", canvas, 560, 200, 80, 80);
		camera.onClick.AddListener(shots.OnClickedCamera);
		Build.Label("Text", camera.transform, "CAMERA");

		var greedy = Build.Node("GreedyAdLeft", canvas).AddComponent<GreedyAdLeftUIAd>();
		greedy.btn_GreedyAd = GreedyButton(greedy.transform, -560, 0, greedy.OnClickButton);
	}

	static Texture2D Filled(int width, int height, Color color)
	{
		var texture = new Texture2D(width, height);
		var pixels = new Color[width * height];
		for (int i = 0; i < pixels.Length; i++) pixels[i] = color;
		texture.SetPixels(pixels);
		texture.Apply();
		return texture;
	}
}
