// The time-out scene (TimeOutScene): scores, clocks and the lineup with its avatars.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The lineup prefabs are assets: built once, kept across scene loads (rebuilt after Engine.Reset).
	static GameObject selectableAvatarPrefab, playerNameHolderPrefab;

	/// <summary>Scores and clocks on top, the four portraits (tap one for the player list), the four
	/// avatars of the lineup (tap one of the user's team for the roster strip below), the home/away
	/// toggle and PLAY.</summary>
	static void TimeOutScene()
	{
		if (selectableAvatarPrefab == null) LineupPrefabs();
		var cameraObject = Build.Node("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		var screen = Build.Node("TimeOutScreen").AddComponent<TimeOutScreen>();
		var canvas = Build.Canvas("Canvas").transform;

		var panel = Build.Panel("TimeOutPanel", canvas, 0, 0, Screen.width, Screen.height);
		screen.timeOutPanel = panel.AddComponent<Animator>();
		var info = screen.timeOutManager = panel.AddComponent<TimeOutManager>();
		info.timeOutGO = Build.Label("Title", panel.transform, "TIME OUT").gameObject;
		info.timeOutGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 320);
		info.homeLogo = Logo("HomeLogo", panel.transform, -570, 290);
		info.awayLogo = Logo("AwayLogo", panel.transform, 570, 290);
		info.HomeScore = LabelAt("HomeScore", panel.transform, -420, 290);
		info.AwayText = LabelAt("AwayScore", panel.transform, 420, 290);
		info.currentTimeText = LabelAt("GameClock", panel.transform, 0, 280);
		info.currentShotClockText = LabelAt("ShotClock", panel.transform, 0, 245);

		var roster = screen.playerRosterController = SubstitutesList(canvas, screen.HidePlayerRoster);
		screen.ChooseSubs = roster.playerRosterGameObject;

		// The portraits (team 1 left, team 2 right) with the names TimeOutManager shows under them.
		var portraits = Portraits(panel.transform, new float[] { -330, -190, 190, 330 }, 170, 120, 120, roster, screen.ShowPlayerRoster, out Text[] names);
		foreach (var portrait in portraits) portrait.statList = portrait.gameObject.AddComponent<QUAVITIARosterStatList>();
		screen.player1 = portraits[0]; screen.player2 = portraits[1];
		screen.player3 = portraits[2]; screen.player4 = portraits[3];
		info.homePlayer1 = portraits[0].GetComponent<Image>(); info.homePlayer2 = portraits[1].GetComponent<Image>();
		info.awayPlayer1 = portraits[2].GetComponent<Image>(); info.awayPlayer2 = portraits[3].GetComponent<Image>();
		info.homePlayer1Text = names[0]; info.homePlayer2Text = names[1];
		info.awayPlayer1Text = names[2]; info.awayPlayer2Text = names[3];

		// The lineup: slot 0 and 2 team 1, slot 1 and 3 team 2 (AvatarLineup.GetPlayerIndex), names below.
		var lineup = Build.Panel("AvatarLineup", canvas, 0, 0, Screen.width, Screen.height).AddComponent<AvatarLineup>();
		lineup.selectableAvatarPrefab = selectableAvatarPrefab;
		lineup.playerNameHolderPrefab = playerNameHolderPrefab;
		lineup.playerNameHolderPosition = new Vector3(0, -120, 0);
		float[] slotXs = { -450, 250, -250, 450 };
		lineup.slots = new Transform[4];
		for (int i = 0; i < 4; i++) lineup.slots[i] = Build.Panel("Slot" + i, lineup.transform, slotXs[i], -20, 180, 180).transform;

		// The roster strip a lineup tap opens: the team's other players, a pick replaces the tapped one.
		var selection = Build.Panel("AvatarSelection", canvas, 0, -255, Screen.width, 190).AddComponent<AvatarSelection>();
		selection.avatarLineup = lineup;
		selection.selectableAvatarPrefab = selectableAvatarPrefab;
		selection.margin = 20;
		selection.canvasTransform = canvas.GetComponent<RectTransform>();
		selection.scrollViewTransform = Build.Panel("ScrollView", selection.transform, 0, 0, Screen.width, 190).GetComponent<RectTransform>();
		selection.container = Build.Panel("Container", selection.scrollViewTransform, 0, 0, Screen.width, 190);
		selection.onAvatarSelected = new SelectableAvatarEvent();
		selection.onAvatarSelected.AddListener(lineup.OnNewAvatarSelected);
		selection.onAvatarSelected.AddListener(picked => screen.ReloadPlayers());
		lineup.avatarSelection = selection;

		var jersey = Build.Panel("JerseyToggle", panel.transform, -560, 170, 140, 60);
		jersey.AddComponent<Image>();
		var toggle = jersey.AddComponent<Toggle>();
		toggle.onValueChanged.AddListener(jersey.AddComponent<JerseyToggleButton>().OnToggle);
		Build.Label("Text", jersey.transform, "HOME");
		var play = Build.Button("Play", panel.transform, 560, 170, 140, 60);
		play.onClick.AddListener(screen.Play);
		Build.Label("Text", play.transform, "PLAY");

		ModalPanelSet(canvas);
	}

	static Text LabelAt(string name, Transform parent, float x, float y)
	{
		var label = Build.Label(name, parent);
		label.rectTransform.anchoredPosition = new Vector2(x, y);
		label.raycastTarget = false;
		return label;
	}

	static void LineupPrefabs()
	{
		// A lineup or roster entry: a button over the avatar model (body, jersey, shoes, face), the
		// name plate, the border of a pick and the unlock button.
		selectableAvatarPrefab = Engine.CreatePrefab("SelectableAvatar");
		selectableAvatarPrefab.AddComponent<RectTransform>().sizeDelta = new Vector2(180, 180);
		var root = selectableAvatarPrefab.transform;
		var model = Build.Node("Avatar", root);
		var body = Build.Node("Body", model.transform).AddComponent<SkinnedMeshRenderer>();
		var jerseyRenderer = Build.Node("Jersey", model.transform).AddComponent<SkinnedMeshRenderer>();
		var face = Face(model);
		face.faceTransform.parent.gameObject.AddComponent<Selfie>();
		var jersey = model.AddComponent<JerseyModifier>();
		jersey.jerseyRenderer = jerseyRenderer;
		jersey.skinRenderer = body;
		var bodyType = model.AddComponent<BodyTypeModifier>();
		bodyType.bodyRenderer = body;
		bodyType.jerseyRenderer = jerseyRenderer;
		var loader = selectableAvatarPrefab.AddComponent<AvatarLoader>();
		loader.avatarParts = new AvatarParts
		{
			faceSwapper = face, jerseyModifier = jersey, bodyTypeModifier = bodyType,
			leftShoeRenderer = Build.Node("LeftShoe", model.transform).AddComponent<MeshRenderer>(),
			rightShoeRenderer = Build.Node("RightShoe", model.transform).AddComponent<MeshRenderer>(),
			animator = model.AddComponent<Animator>(),
		};
		var avatar = selectableAvatarPrefab.AddComponent<SelectableAvatar>();
		avatar.avatarLoader = loader;
		avatar.onSelect = new SelectableAvatarEvent();
		avatar.namePlate = new NamePlate { infoText = LabelAt("NamePlate", root, 0, 70) };
		avatar.border = Build.Panel("Border", root, 0, 0, 180, 180);
		var unlock = Build.Button("Unlock", root, 0, -60, 120, 40);
		UnityEventTools.AddPersistentListener(unlock.onClick, avatar.OnUnlockClick);
		avatar.unlockButton = unlock.gameObject;
		UnityEventTools.AddPersistentListener(selectableAvatarPrefab.AddComponent<Button>().onClick, avatar.OnClick);

		// The name under a lineup slot: the Text is the holder's first child.
		playerNameHolderPrefab = Engine.CreatePrefab("PlayerNameHolder");
		playerNameHolderPrefab.AddComponent<RectTransform>().sizeDelta = new Vector2(180, 40);
		LabelAt("Name", playerNameHolderPrefab.transform, 0, 0);
	}
}
