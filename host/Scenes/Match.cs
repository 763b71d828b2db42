// The match scene "Test_101": the court (ball, rings, camera, referee, crowd), the scoreboard and match UI,
// the touch controls and the prefabs BSGameManager instantiates for each of the four players.
using InControl;
using RAIN.BehaviorTrees;
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The match prefabs are assets: built once, kept across scene loads (rebuilt after Engine.Reset).
	static GameObject playerControllerPrefab, basketballPrefab, playerIndicatorPrefab;

	static void Test101()
	{
		// The three prefabs are only built while this static field is null, so later loads of this
		// scene reuse them; checking this one field relies on MatchPrefabs always setting all
		// three together.
		if (playerControllerPrefab == null) MatchPrefabs();
		// The manager is created first because nearly every later object (sound manager, ball,
		// rings, camera follow, referee, UI) is wired back into it.
		var manager = Build.Node("GameManager").AddComponent<BSGameManager>();
		manager.PlayerControllerPrefab = playerControllerPrefab;
		manager.BasketballPrefab = basketballPrefab;
		manager.PlayerIndicatorPrefab = playerIndicatorPrefab;
		// Loaded by path from a Resources folder; if no asset exists at that path, Resources.Load
		// returns null and the field stays null.
		manager.aiBehaviorTree = Resources.Load<BTAsset>("AI/PlayerAI");
		// The start spots are mirrored: team 1 at x = -3, team 2 at x = 3, each pair split to z =
		// -2 and z = 2, so the teams face each other across x = 0.
		manager.startingPositionTeam1Player1 = new Vector3(-3f, 0f, -2f);
		manager.startingPositionTeam1Player2 = new Vector3(-3f, 0f, 2f);
		manager.startingPositionTeam2Player1 = new Vector3(3f, 0f, -2f);
		manager.startingPositionTeam2Player2 = new Vector3(3f, 0f, 2f);
		Build.Node("SoundManager").AddComponent<BSSoundManager>().gameManager = manager;
		Build.Node("EveryplayRecorder").AddComponent<EveryplayRecorder>();
		Build.Node("GraphicsSettings").AddComponent<BSGraphicsSettings>();

		// Court: floor, ball, the two rings (BallController.Shot compares their names).
		var court = Build.Node("Court").transform;
		manager.courtFloor = Build.Node("Floor", court).AddComponent<MeshRenderer>();
		// The ball is a root node, not a child of Court, and starts on the centre spot, x = 0 and
		// z = 0.
		var ball = Build.Node("Ball").AddComponent<BallController>();
		ball.transform.position = new Vector3(0f, 0.174f, 0f);
		ball.gameManager = manager;
		manager.ball = ball;
		// The side argument mirrors the two rings: -1 puts LeftRing at x = -9.25, 1 puts RightRing
		// at x = 9.25.
		manager.leftRing = Ring("LeftRing", -1, court);
		manager.rightRing = Ring("RightRing", 1, court);

		var cameraObject = Build.Node("Main Camera");
		// The tag is what lets Camera.main find this camera; without it Camera.main returns null
		// in this scene.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		// The camera sits 7 up and 13 back, tilted 25 degrees down, and SimpleCameraFollow is then
		// given the ball as its target.
		cameraObject.transform.position = new Vector3(0f, 7f, -13f);
		cameraObject.transform.eulerAngles = new Vector3(25f, 0f, 0f);
		manager.cameraFollow = cameraObject.AddComponent<SimpleCameraFollow>();
		manager.cameraFollow.targetTransform = ball.transform;
		manager.cameraShake = cameraObject.AddComponent<PerlinShake>();

		var referee = Build.Node("Referee").AddComponent<RefereeController>();
		referee.ballController = ball;
		referee.cameraTransform = cameraObject.transform;
		// The referee's Animator lives on a child Model node, not on the referee root.
		referee.animatorController = Build.Node("Model", referee.transform).AddComponent<Animator>();
		referee.faceSwapper = Face(referee.gameObject);
		manager.refereeController = referee;

		var crowd = Build.Node("Crowd", court).AddComponent<CrowdControl>();
		crowd.ball = ball;
		// The arrays are sized before they are filled, so the number of fans and flashes built
		// below is exactly these lengths: four and two.
		crowd.crowd = new GameObject[4];
		crowd.cameraFlashes = new ParticleSystem[2];
		// Each fan is a child node with only an Animator, and the array stores that node's
		// GameObject.
		for (int i = 0; i < crowd.crowd.Length; i++) crowd.crowd[i] = Build.Node("Fan" + i, crowd.transform).AddComponent<Animator>().gameObject;
		for (int i = 0; i < crowd.cameraFlashes.Length; i++) crowd.cameraFlashes[i] = Build.Node("CameraFlash" + i, crowd.transform).AddComponent<ParticleSystem>();

		// The ad boards around the court (world-space images), cycled from the AdsConfig asset.
		var ads = Build.Node("CourtAds", court).AddComponent<CourtAdManager>();
		ads.adsConfig = Resources.Load<AdsConfig>("Ads/AdsConfig");
		// Each of the four groups gets two boards, named by prefix and index, for example
		// CourtSide0 and CourtSide1.
		ads.courtside = AdBoards("CourtSide", ads.transform, 2);
		ads.ringSide = AdBoards("RingSide", ads.transform, 2);
		ads.middleStadium = AdBoards("MiddleStadium", ads.transform, 2);
		ads.topStadium = AdBoards("TopStadium", ads.transform, 2);
		// The first court-side board can carry a GreedyGame branded texture instead.
		var greedy = ads.courtside[0].gameObject.AddComponent<GreedyCourtSideAdsController>();
		greedy.unityID = "native-courtside";
		greedy.adsScroller = ads.courtside[0];

		// The UI is built last, after the manager's court references are all set.
		MatchUI(manager);
	}

	/// <summary>
	/// Builds count panels under parent, each holding an Image and an AdsScroller; a count of 0
	/// returns an empty array.
	/// </summary>
	static AdsScroller[] AdBoards(string prefix, Transform parent, int count)
	{
		var boards = new AdsScroller[count];
		for (int i = 0; i < count; i++)
		{
			var board = Build.Panel(prefix + i, parent);
			board.AddComponent<Image>();
			boards[i] = board.AddComponent<AdsScroller>();
		}
		return boards;
	}

	static BasketController Ring(string name, int side, Transform court)
	{
		var ring = Build.Node(name, court).AddComponent<BasketController>();
		// With side = -1 the ring root is at x = -9.25; the basket sits 3.05 above it, and the
		// board edge 0.45 outward and 3.35 up, at local x = -0.45, away from the centre.
		ring.transform.position = new Vector3(side * 9.25f, 0f, 0f);
		ring.basketTransform = Build.Node("Basket", ring.transform).transform;
		ring.basketTransform.localPosition = new Vector3(0f, 3.05f, 0f);
		ring.boardEdgeTransform = Build.Node("BoardEdge", ring.transform).transform;
		ring.boardEdgeTransform.localPosition = new Vector3(side * 0.45f, 3.35f, 0f);
		// playAutomatically is false so nothing plays on load; five empty one-second clips are
		// registered under their own names, so a clip exists for each of these names.
		var animation = ring.gameObject.AddComponent<Animation>();
		animation.playAutomatically = false;
		foreach (string clipName in new[] { "shake2", "simple2", "simple3", "simple4", "simple5" })
			animation.AddClip(new AnimationClip { name = clipName, length = 1f }, clipName);
		return ring;
	}

	/// <summary>A face rig under root: root/FaceRoot/Head/Face, with the FaceSwapper and PlayerDirection on root.</summary>
	static FaceSwapper Face(GameObject root)
	{
		// Builds the chain root/FaceRoot/Head and keeps Head's transform; the Face node is then
		// made its child.
		var head = Build.Node("Head", Build.Node("FaceRoot", root.transform).transform).transform;
		var face = root.AddComponent<FaceSwapper>();
		face.faceTransform = Build.Node("Face", head).transform;
		face.renderer = face.faceTransform.gameObject.AddComponent<SpriteRenderer>();
		face.direction = root.AddComponent<PlayerDirection>();
		// The five Head values are new empty instances; nothing here fills them.
		face.back = new Head(); face.side = new Head(); face.front = new Head(); face.exp1 = new Head(); face.exp2 = new Head();
		return face;
	}

	/// <summary>
	/// The order matters here: the holder's renderers are created before JerseyModifier and
	/// BodyTypeModifier copy them, and Face runs before headRoot reads its result.
	/// </summary>
	static void MatchPrefabs()
	{
		// The player root: controller plus the RAIN rig BSGameManager hands the behaviour tree to.
		playerControllerPrefab = Engine.CreatePrefab("PlayerController");
		playerControllerPrefab.AddComponent<PlayerController>();
		playerControllerPrefab.AddComponent<AIRig>();

		// The avatar, parented under the player root.
		basketballPrefab = Engine.CreatePrefab("Basketball");
		var holder = basketballPrefab.AddComponent<GameObjectHolder>();
		holder.RightHandBall = Build.Node("RightHandBall", basketballPrefab.transform).transform;
		holder.RightHandBall.localPosition = new Vector3(0.35f, 1f, 0.3f);
		holder.LeftHandBall = Build.Node("LeftHandBall", basketballPrefab.transform).transform;
		holder.LeftHandBall.localPosition = new Vector3(-0.35f, 1f, 0.3f);
		var model = Build.Node("Model", basketballPrefab.transform);
		model.AddComponent<Animator>();
		holder.bodyRenderer = Build.Node("Body", model.transform).AddComponent<SkinnedMeshRenderer>();
		holder.jerseyRenderer = Build.Node("Jersey", model.transform).AddComponent<SkinnedMeshRenderer>();
		Face(basketballPrefab);
		// faceTransform's parent is the Head node that Face created, so this only works after the
		// Face call above.
		holder.headRoot = basketballPrefab.GetComponent<FaceSwapper>().faceTransform.parent;
		var jersey = basketballPrefab.AddComponent<JerseyModifier>();
		jersey.jerseyRenderer = holder.jerseyRenderer;
		jersey.skinRenderer = holder.bodyRenderer;
		var body = basketballPrefab.AddComponent<BodyTypeModifier>();
		body.bodyRenderer = holder.bodyRenderer;
		body.jerseyRenderer = holder.jerseyRenderer;
		basketballPrefab.AddComponent<PlayerAnimatorController>();

		// The floor ring under a player: user marker, shot-release marker and accuracy polygon.
		playerIndicatorPrefab = Engine.CreatePrefab("PlayerIndicator");
		var indicator = playerIndicatorPrefab.AddComponent<PlayerIndicator>();
		// Each marker field points at a parent node whose child Sprite carries the SpriteRenderer,
		// so moving or rotating the marker moves the sprite.
		indicator.userIndicatorTransform = Build.Node("UserIndicator", playerIndicatorPrefab.transform).transform;
		Build.Node("Sprite", indicator.userIndicatorTransform).AddComponent<SpriteRenderer>();
		indicator.releaseIndicatorTransform = Build.Node("ReleaseIndicator", playerIndicatorPrefab.transform).transform;
		Build.Node("Sprite", indicator.releaseIndicatorTransform).AddComponent<SpriteRenderer>();
		var polygon = Build.Node("ShootAccuracy", playerIndicatorPrefab.transform);
		// MeshFilter and MeshRenderer share the ShootAccuracy node with the PolygonGenerator.
		polygon.AddComponent<MeshFilter>();
		polygon.AddComponent<MeshRenderer>();
		indicator.shootAccuracyIndicator = polygon.AddComponent<PolygonGenerator>();
	}

	/// <summary>Scoreboard, shot-clock popup, end-of-period panel and the touch controls.</summary>
	static void MatchUI(BSGameManager manager)
	{
		var canvas = Build.Canvas("Canvas").transform;
		var board = Build.Panel("Scoreboard", canvas, 0, 300, 800, 120).AddComponent<ScoreboardDisplay>();
		board.scoreBoardAnimator = board.gameObject.AddComponent<Animator>();
		board.TeamALabel = Build.Label("TeamA", board.transform);
		// Only the two score labels get initial text, "0".
		board.scoreALabel = Build.Label("ScoreA", board.transform, "0");
		board.quarterLabel = Build.Label("Quarter", board.transform);
		board.gameClockLabel = Build.Label("GameClock", board.transform);
		// The shot clock is an array, which holds a single label here.
		board.shotClockLabels = new[] { Build.Label("ShotClock", board.transform) };
		board.scoreBLabel = Build.Label("ScoreB", board.transform, "0");
		board.TeamBLabel = Build.Label("TeamB", board.transform);
		board.titleLabel = Build.Label("Title", board.transform);
		// The court's own displays (on the shot-clock towers and the floor).
		var courtBoard = Build.Node("CourtBoard").transform;
		board.quarterLabelCourt = Build.Node("Quarter", courtBoard).AddComponent<Text>();
		board.gameClockLabelCourt = Build.Node("GameClock", courtBoard).AddComponent<Text>();
		board.shotClockLabelCourt = Build.Node("ShotClock", courtBoard).AddComponent<Text>();
		board.scoreALabelCourt = Build.Node("ScoreA", courtBoard).AddComponent<Text>();
		board.scoreBLabelCourt = Build.Node("ScoreB", courtBoard).AddComponent<Text>();
		board.TeamACourtNameLabel = Build.Node("TeamA", courtBoard).AddComponent<Text>();
		board.TeamBCourtNameLabel = Build.Node("TeamB", courtBoard).AddComponent<Text>();
		manager.scoreboardDisplay = board;

		manager.timerPopup = Build.Panel("TimerPopup", canvas, 0, 150, 200, 80);
		manager.timerPopupText = Build.Label("Time", manager.timerPopup.transform);
		// The popup is hidden only after its Time label is created, so the manager already holds
		// both the popup and its text.
		manager.timerPopup.SetActive(false);

		var endGame = Build.Panel("EndGame", canvas, 0, 0, 800, 400).AddComponent<EndGame>();
		endGame.gameObject.AddComponent<Animator>();
		endGame.panel = Build.Panel("Panel", endGame.transform).AddComponent<Animator>();
		// The end-of-quarter label and the winner panel both start hidden.
		endGame.endQuarter = Build.Label("EndQuarter", endGame.transform, "END OF QUARTER").gameObject;
		endGame.endQuarter.SetActive(false);
		endGame.winner = Build.Panel("Winner", endGame.transform, 0, 0, 400, 300);
		Build.Label("Text", endGame.winner.transform, "WINNER");
		// The logo is a child of Winner, so hiding the winner panel also hides the logo.
		endGame.logo = Build.Panel("Logo", endGame.winner.transform, 0, 60, 200, 200).AddComponent<Image>();
		endGame.winner.SetActive(false);
		manager.endGameDisplay = endGame;

		// The InControl touch layer: stick bottom-left, the three action buttons bottom-right.
		manager.InControl = Build.Node("InControl");
		var controls = new BSGameManager.VirtualControl();
		controls.stickControl = Build.Node("TouchStick", manager.InControl.transform).AddComponent<TouchStickControl>();
		controls.button1 = Build.Node("Action1", manager.InControl.transform).AddComponent<TouchButtonControl>();
		controls.button2 = Build.Node("Action2", manager.InControl.transform).AddComponent<TouchButtonControl>();
		controls.button3 = Build.Node("Action3", manager.InControl.transform).AddComponent<TouchButtonControl>();
		// Reflection fills every public Sprite field of VirtualControl by loading Controls/ plus
		// the field name with every "Sprite" removed; for example, a field named stickSprite would
		// load Controls/stick, and a missing asset gives null.
		foreach (var field in typeof(BSGameManager.VirtualControl).GetFields())
			if (field.FieldType == typeof(Sprite)) field.SetValue(controls, Resources.Load<Sprite>("Controls/" + field.Name.Replace("Sprite", "")));
		manager.virtualControl = controls;

		// The pause panel: Continue and Exit lead back to the match manager.
		var settings = SettingsSet(canvas, false);
		// SettingsSet may return null, and the listeners are attached only when it does not.
		if (settings != null)
		{
			// New UnityEvents replace any existing ones, so manager.Continue and manager.Exit are
			// the only listeners.
			settings.continueEvent = new UnityEngine.Events.UnityEvent();
			settings.continueEvent.AddListener(manager.Continue);
			settings.exitEvent = new UnityEngine.Events.UnityEvent();
			settings.exitEvent.AddListener(manager.Exit);
		}
		// The pause popup, shown with the pause panel between its Exit and Continue: the time-outs
		// left on the TIMEOUT button.
		var pause = Build.Panel("PausePopup", canvas, 0, 0, Screen.width, Screen.height).AddComponent<PausePopup>();
		pause.pauseBGPanel = Build.Panel("Panel", pause.transform, 0, -300, 140, 70);
		pause.timeOutButton = Build.Button("TimeOut", pause.pauseBGPanel.transform, 0, 0, 140, 70);
		pause.timeOutButton.onClick.AddListener(pause.TimeOut);
		pause.timeOutRemainingText = Build.Label("Text", pause.timeOutButton.transform);
		// These sets are built after the pause popup, on the same canvas.
		DebugMenuSet(canvas);
		MatchExtrasSet(canvas);
		ModalPanelSet(canvas);
	}
}
