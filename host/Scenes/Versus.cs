// The versus screen of the menu hub (ScreenTest): team rosters, player portraits, player list, tutorial.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The substitutes' list of the recap and time-out screens, closed by its Close button.</summary>
	static PlayerRosterContoller SubstitutesList(Transform canvas, UnityEngine.Events.UnityAction hide)
	{
		// The whole list starts hidden; it is shown only through the portraits' show handler.
		var roster = PlayerList("ChooseSubs", canvas);
		var close = Build.Button("Close", roster.playerRosterGameObject.transform, 560, 300, 120, 60);
		close.onClick.AddListener(roster.HidePlayerRoster);
		close.onClick.AddListener(hide);
		roster.playerRosterGameObject.SetActive(false);
		return roster;
	}

	/// <summary>The four portraits of a lineup, team 1's two then team 2's, each paired with its teammate and with a
	/// name label under it; a tap shows the player list for it.</summary>
	static QUAVITIATeamPlayer[] Portraits(Transform parent, float[] xs, float y, float width, float height,
		PlayerRosterContoller roster, UnityEngine.Events.UnityAction show, out Text[] names)
	{
		// Builds four buttons in xs order; teamPlayer numbers them 1 to 4, and all four share one
		// roster.
		var portraits = new QUAVITIATeamPlayer[4];
		names = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			var button = Build.Button("Player" + (i + 1), parent, xs[i], y, width, height);
			var portrait = portraits[i] = button.gameObject.AddComponent<QUAVITIATeamPlayer>();
			portrait.teamPlayer = i + 1;
			portrait.controller = roster;
			// The name label sits 20 below the button's bottom edge, so a height of 260 gives y =
			// -130 - 20 = -150.
			names[i] = LabelAt("Name", button.transform, 0, -height / 2 - 20);
			// A tap runs show first and then the portrait's Clicked.
			button.onClick.AddListener(show);
			button.onClick.AddListener(portrait.Clicked);
		}
		// i ^ 1 flips the lowest bit, pairing 0 with 1 and 2 with 3; this needs exactly four
		// portraits in team order.
		for (int i = 0; i < 4; i++) portraits[i].otherPortrait = portraits[i ^ 1];
		return portraits;
	}

	/// <summary>A full-screen list of player cards (PlayerRosterContoller with its PlayerRoster prefab).</summary>
	static PlayerRosterContoller PlayerList(string name, Transform canvas)
	{
		var list = Build.Panel(name, canvas, 0, 0, Screen.width, Screen.height);
		// The outer panel carries an Image, so taps on the empty parts of the overlay stop there
		// instead of reaching the UI underneath.
		list.AddComponent<Image>();
		var scroll = Build.Panel("List", list.transform, 0, 0, 1200, 280).AddComponent<ScrollRect>();
		var players = Build.Panel("Players", scroll.transform, 0, 0, 1200, 280);
		scroll.content = (RectTransform)players.transform;
		var grid = players.AddComponent<GridLayoutGroup>();
		// Cells of 190 by 280 match the card that PlayerCard builds, with 10 of spacing each way.
		grid.cellSize = new Vector2(190, 280);
		grid.spacing = new Vector2(10, 10);
		// The controller lives on the Players content, but playerRosterGameObject is the outer
		// panel, which is the object callers hide and show.
		var roster = players.AddComponent<PlayerRosterContoller>();
		roster.playerRosterGameObject = list;
		roster.scrollRect = scroll;
		roster.playerRosterPrefab = PlayerCard();
		return roster;
	}

	static void VersusSet(VersusScreen versus, Transform canvas)
	{
		versus.vsScreenBack = Build.Panel("VersusBack", canvas, 0, 0, Screen.width, Screen.height);
		versus.vsScreenBack.AddComponent<Image>();
		var front = Build.Panel("Versus", canvas, 0, 0, Screen.width, Screen.height);
		versus.vsScreenFront = front;
		// The front set's GraphicIgnoreRaycast goes into both versus.uiBehind and the roster's
		// uiBehind, so both hold the same object.
		var behind = front.AddComponent<GraphicIgnoreRaycast>();
		behind.interactable = true;
		versus.uiBehind.Add(behind);
		versus.lightning = Build.Panel("Lightning", front.transform);
		versus.gameModeText = Build.Label("GameMode", front.transform);
		versus.gameModeText.rectTransform.anchoredPosition = new Vector2(0, 290);
		versus.vsText = Build.Label("VS", front.transform, "VS").gameObject;
		versus.p1TapToChange = Build.Label("P1TapToChange", front.transform, "Tap a player to change");
		versus.p1TapToChange.rectTransform.anchoredPosition = new Vector2(-320, -240);
		versus.p2TapToChange = Build.Label("P2TapToChange", front.transform, "Tap a player to change");
		versus.p2TapToChange.rectTransform.anchoredPosition = new Vector2(320, -240);

		// The player list: an overlay over the versus set with one card per eligible player.
		var roster = versus.playerRosterController = PlayerList("PlayerSelection", canvas);
		var list = versus.playerSelectionCanvas = roster.playerRosterGameObject;
		roster.uiBehind.Add(behind);
		// Here Close only runs the roster's HidePlayerRoster; unlike SubstitutesList, no second
		// hide is chained after it.
		Build.Button("Close", list.transform, 560, 300, 120, 60).onClick.AddListener(roster.HidePlayerRoster);
		list.SetActive(false);

		// Portraits come before the rosters, so that they are awake when a roster sets its team.
		var portraits = Portraits(front.transform, new float[] { -440, -200, 200, 440 }, -80, 200, 260, roster, versus.ShowPlayerSelectionCanvas, out Text[] names);
		for (int i = 0; i < 4; i++)
		{
			// Versus portraits get an Animator, a FadeInFadeOutAnim and a RectAcceleration, which
			// the recap portraits do not, and their name labels also go to txtName.
			portraits[i].gameObject.AddComponent<Animator>();
			portraits[i].gameObject.AddComponent<FadeInFadeOutAnim>();
			portraits[i].gameObject.AddComponent<RectAcceleration>();
			portraits[i].txtName = names[i];
			portraits[i].details = Details(portraits[i].gameObject, 0);
		}
		versus.player1 = portraits[0]; versus.player2 = portraits[1];
		versus.player3 = portraits[2]; versus.player4 = portraits[3];

		// One logo prefab, 150 by 150 and ignoring raycasts, serves both team scrollers.
		GameObject logo = Engine.CreatePrefab("TeamLogo");
		logo.AddComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
		logo.AddComponent<Image>().raycastTarget = false;
		// Team 1 takes portraits 0 and 1 on the left at x -320, and team 2 takes portraits 2 and 3
		// on the right at x 320.
		versus.team1 = TeamRoster("Team1", front.transform, -320, logo, portraits[0], portraits[1], versus);
		versus.team2 = TeamRoster("Team2", front.transform, 320, logo, portraits[2], portraits[3], versus);
		versus.team1.teamNumber = QUAVITIATeamRosterUpdater.TeamNumber.Team1;
		versus.team2.teamNumber = QUAVITIATeamRosterUpdater.TeamNumber.Team2;
		// Each updater points at the other, so either one can reach the opposing team's updater.
		versus.team1.otherUpdater = versus.team2;
		versus.team2.otherUpdater = versus.team1;

		var start = Build.Button("StartGame", front.transform, 0, -300, 240, 80);
		start.onClick.AddListener(versus.StartGame);
		Build.Label("Text", start.transform, "START");
		var back = Build.Button("Back", front.transform, -560, 300, 120, 60);
		back.onClick.AddListener(versus.GoToMainScreen);
		// GetComponent<TitleScreen> works because VersusScreen shares the hub object with it, and
		// playUIController is only set once MainMenu has run.
		back.onClick.AddListener(versus.GetComponent<TitleScreen>().playUIController.Show);
		Build.Label("Text", back.transform, "BACK");

		// The first-run tutorial: pages shown one per tap over the whole screen.
		var tutorial = Build.Panel("Tutorial", canvas, 0, 0, Screen.width, Screen.height).AddComponent<TutorialPanel>();
		versus.tutorialPanel = tutorial;
		// A full-screen button over the tutorial, so any tap calls TapToContinue.
		var panel = Build.Button("TutorialPanel", tutorial.transform, 0, 0, Screen.width, Screen.height);
		panel.onClick.AddListener(tutorial.TapToContinue);
		tutorial.panel = panel.gameObject;
		tutorial.pages = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			tutorial.pages[i] = Build.Label("Page" + (i + 1), panel.transform, "Tutorial " + (i + 1) + "/3 - tap to continue").gameObject;
			tutorial.pages[i].SetActive(false);
		}
		// Only the front set is listed, not vsScreenBack.
		tutorial.versusHideObjects = new[] { front };
		panel.gameObject.SetActive(false);

		// Both versus sets start hidden; the Tutorial object itself stays active, with only its
		// panel turned off.
		versus.vsScreenBack.SetActive(false);
		front.SetActive(false);
	}

	/// <summary>One side's team scroller: a page of team logos with previous/next buttons.</summary>
	static QUAVITIATeamRosterUpdater TeamRoster(string name, Transform parent, float x, GameObject logo,
		QUAVITIATeamPlayer player1, QUAVITIATeamPlayer player2, VersusScreen versus)
	{
		var side = Build.Panel(name, parent, x, 180, 300, 150);
		// Each side is 300 by 150 at y 180, and its GraphicIgnoreRaycast is collected in
		// versus.eliminationUIDisabled.
		versus.eliminationUIDisabled.Add(side.AddComponent<GraphicIgnoreRaycast>());
		var content = Build.Panel("Teams", side.transform, 0, 0, 150, 150);
		var snap = side.AddComponent<UIScrollSnap>();
		// The snap pages the Teams container, which is 150 square, the same size as the logo
		// prefab; Previous and Next sit at x ±200 and call the snap directly.
		snap.ScreensContainer = content.transform;
		var controller = side.AddComponent<QUAVITIATeamRosterController>();
		controller.teamRosterPrefab = logo;
		controller.screenContainer = content;
		side.AddComponent<QUAVITIATeamAnnouncer>();
		var updater = side.AddComponent<QUAVITIATeamRosterUpdater>();
		updater.player1 = player1;
		updater.player2 = player2;
		Build.Button("Previous", side.transform, -200, 0, 80, 80).onClick.AddListener(snap.PreviousScreen);
		Build.Button("Next", side.transform, 200, 0, 80, 80).onClick.AddListener(snap.NextScreen);
		return updater;
	}

	/// <summary>The player list's card prefab: portrait, lock, name and ratings; a tap picks the player.</summary>
	static GameObject PlayerCard()
	{
		GameObject card = Engine.CreatePrefab("PlayerRoster");
		// The card is 190 by 280, the player grid's cell size; the lock overlaps the portrait
		// exactly and starts hidden.
		card.AddComponent<RectTransform>().sizeDelta = new Vector2(190, 280);
		var portrait = Build.Panel("Portrait", card.transform, 0, 60, 150, 150);
		var locked = Build.Panel("Lock", card.transform, 0, 60, 150, 150);
		QUAVITIAPlayerDetails details = Details(card, -40);
		portrait.AddComponent<Image>();
		locked.SetActive(false);
		card.AddComponent<Image>();
		var roster = card.AddComponent<PlayerRoster>();
		roster.portrait = portrait;
		roster.lockObject = locked;
		// Persistent so the listener survives when the card prefab is instantiated and then
		// targets the copy's PlayerRoster.
		UnityEventTools.AddPersistentListener(card.AddComponent<Button>().onClick, roster.Clicked);
		return card;
	}

	/// <summary>A player's name and ratings, one label each, stacked from y down.</summary>
	static QUAVITIAPlayerDetails Details(GameObject owner, float y)
	{
		// The order of names must match the field assignments below, because each label is stored
		// by its index.
		string[] names = { "Name", "Speed", "ThreePt", "Dunk", "Pass", "Dribble", "Steal", "Block", "Clutch" };
		var labels = new Text[names.Length];
		var holder = Build.Panel("Details", owner.transform, 0, y, 190, 100).transform;
		for (int i = 0; i < names.Length; i++)
		{
			labels[i] = Build.Label(names[i], holder);
			// The labels step 12 down, from y 0 to y -96 for the ninth, which stays inside the
			// 100-high holder.
			labels[i].rectTransform.anchoredPosition = new Vector2(0, -12 * i);
		}
		var details = owner.AddComponent<QUAVITIAPlayerDetails>();
		details.name = labels[0]; details.speed = labels[1]; details.threePt = labels[2];
		details.dunk = labels[3]; details.pass = labels[4]; details.drible = labels[5];
		details.steal = labels[6]; details.block = labels[7]; details.clutch = labels[8];
		return details;
	}
}
