// The campaign screens of the menu hub (ScreenTest): team pick, conference and difficulty, eliminations with
// standings, playoff brackets and the save page.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the whole campaign UI under canvas and hands its parts to CampaignScreen and the
	/// campaign controller. Everything is created first and only deactivated at the end, so every
	/// component exists before any of it is shown. When root is shown, only the team pick is still
	/// active among its children.
	/// </summary>
	static void CampaignSet(CampaignScreen campaign, Transform canvas)
	{
		// The root stays hidden until CampaignScreen shows it, so the roster wakes in campaign mode (clubs only).
		var root = Build.Panel("Campaign", canvas, 0, 0, Screen.width, Screen.height);
		// With an Image on the root, the campaign gets a full-screen graphic that also catches
		// raycasts, so clicks do not reach the menu behind it.
		root.AddComponent<Image>();
		campaign.campaignScreen = root;
		var controller = root.AddComponent<QUAVITIACampaignController>();
		campaign.campaignController = controller;
		// The object carrying CampaignScreen must also carry ScreenManager and TitleScreen,
		// because both are read from that same object.
		controller.screenManager = campaign.GetComponent<ScreenManager>();
		var mainMenu = campaign.GetComponent<TitleScreen>().playUIController;

		// Team pick: the club roster, the team's progress, start/continue and reset.
		var teams = controller.teamSelection = Build.Panel("TeamSelection", root.transform, 0, 0, Screen.width, Screen.height);
		// The roster is 300 by 150 and sits 150 above centre. Each page is 150 wide, the same as
		// the logo prefab made by CampaignLogo, so one page shows one club.
		var roster = Build.Panel("Roster", teams.transform, 0, 150, 300, 150);
		var rosterPages = Build.Panel("Teams", roster.transform, 0, 0, 150, 150);
		// The snap pages through the children of rosterPages. The Previous and Next buttons at x
		// ±200 call its page methods directly.
		var snap = roster.AddComponent<UIScrollSnap>();
		snap.ScreensContainer = rosterPages.transform;
		controller.teamRosterController = roster.AddComponent<QUAVITIATeamRosterController>();
		controller.teamRosterController.teamRosterPrefab = CampaignLogo("CampaignTeamLogo", 150);
		controller.teamRosterController.screenContainer = rosterPages;
		roster.AddComponent<QUAVITIATeamAnnouncer>();
		CampaignLabelled(Build.Button("Previous", roster.transform, -200, 0, 80, 80), "<").onClick.AddListener(snap.PreviousScreen);
		CampaignLabelled(Build.Button("Next", roster.transform, 200, 0, 80, 80), ">").onClick.AddListener(snap.NextScreen);
		// The four texts sit in a diamond around the centre: campaign at y 40, progress at 0, and
		// win and lose at x ∓100, y -40.
		controller.campaignText = CampaignPlace(Build.Label("Campaign", teams.transform), 0, 40);
		controller.progressText = CampaignPlace(Build.Label("Progress", teams.transform), 0, 0);
		controller.winText = CampaignPlace(Build.Label("Win", teams.transform), -100, -40);
		controller.loseText = CampaignPlace(Build.Label("Lose", teams.transform), 100, -40);
		var start = Build.Button("StartButton", teams.transform, 0, -150, 300, 80);
		start.onClick.AddListener(controller.StartCampaign);
		// The start button's text is kept on the controller.
		controller.startButtonText = Build.Label("Text", start.transform, "Start Campaign");
		controller.resetButton = CampaignLabelled(Build.Button("ResetButton", teams.transform, -350, -150, 200, 80), "RESET");
		// Listeners run in the order they were added, so the reset happens before ShowTeamProgress
		// redraws the team's progress.
		controller.resetButton.onClick.AddListener(controller.ResetTeamCampaign);
		controller.resetButton.onClick.AddListener(controller.ShowTeamProgress);
		// The Saves button gets its listeners below, once the save page exists.
		var saves = CampaignLabelled(Build.Button("SavesButton", teams.transform, 350, -150, 200, 80), "SAVES");
		var back = CampaignLabelled(Build.Button("Back", teams.transform, -560, 300, 120, 60), "BACK");
		// Back first leaves through GoToMainScreen, then shows the main menu's play UI.
		back.onClick.AddListener(campaign.GoToMainScreen);
		back.onClick.AddListener(mainMenu.Show);

		// Conference and difficulty: one reward list per difficulty, five cups each.
		var selection = controller.campaignSelection = Build.Panel("CampaignSelection", root.transform, 0, 0, Screen.width, Screen.height);
		// The option list starts empty. The arrows call OnLeftClick and OnRightClick, and the
		// UnityEvent created here forwards index changes to DifficultyChanged.
		var option = controller.difficultyOption = Build.Panel("Difficulty", selection.transform, 0, 250, 300, 60).AddComponent<OptionListButton>();
		option.optionList = new List<string>();
		option.text = Build.Label("Text", option.transform);
		option.leftButton = CampaignLabelled(Build.Button("Left", option.transform, -200, 0, 80, 60), "<");
		option.rightButton = CampaignLabelled(Build.Button("Right", option.transform, 200, 0, 80, 60), ">");
		option.leftButton.onClick.AddListener(option.OnLeftClick);
		option.rightButton.onClick.AddListener(option.OnRightClick);
		option.OnIndexChanged = new UnityEvent();
		option.OnIndexChanged.AddListener(controller.DifficultyChanged);
		controller.scrollViews = new List<GameObject>();
		// The cup names become the button names, so a cup is clicked with a path ending in
		// ".../Conferences2/Governors".
		string[] cups = { "AllFilipino", "Governors", "Commissioners", "Renrivik", "Christmas" };
		// The loop runs from 1 to 4, and d is both the selector's difficulty and the list's name
		// suffix. The lists are added to scrollViews in that order, so index d - 1 holds
		// difficulty d.
		for (int d = 1; d <= 4; d++)
		{
			var list = Build.Panel("Conferences" + d, selection.transform, 0, 0, 1100, 300);
			var selector = list.AddComponent<ConferenceItemSelector>();
			selector.difficulty = d;
			selector.items = new List<ConferenceItem>();
			for (int i = 0; i < cups.Length; i++)
			{
				// The formula x = -440 + 220 i puts the five 200-wide buttons at -440, -220, 0,
				// 220 and 440, 20 apart and centred in the 1100-wide list.
				var button = Build.Button(cups[i], list.transform, -440 + 220 * i, 0, 200, 280);
				var item = button.gameObject.AddComponent<ConferenceItem>();
				item.titleText = CampaignPlace(Build.Label("Title", button.transform), 0, 100);
				item.coinsText = CampaignPlace(Build.Label("Coins", button.transform), 0, 0);
				item.gemsText = CampaignPlace(Build.Label("Gems", button.transform), 0, -40);
				item.trophyUnlocked = Build.Label("Trophy", button.transform, "TROPHY").gameObject;
				CampaignPlace(item.trophyUnlocked.GetComponent<Text>(), 0, -100);
				// The Selected overlay covers the whole button and starts hidden.
				item.selected = Build.Panel("Selected", button.transform, 0, 0, 200, 280);
				item.selected.SetActive(false);
				// Each lambda gets its own copy of the id. If the lambdas captured i instead,
				// every button would read i after the loop and pass 6.
				int campaignId = i + 1;
				// The selector marks the item before the controller records the chosen campaign id
				// (1 to 5).
				button.onClick.AddListener(() => selector.OnClick(item));
				button.onClick.AddListener(() => controller.SetChosenCampaign(campaignId));
				selector.items.Add(item);
			}
			// All four lists start hidden.
			list.SetActive(false);
			controller.scrollViews.Add(list);
		}
		CampaignLabelled(Build.Button("Proceed", selection.transform, 350, -300, 300, 80), "PROCEED").onClick.AddListener(controller.ProceedToEliminationScreen);
		CampaignLabelled(Build.Button("Back", selection.transform, -560, 300, 120, 60), "BACK").onClick.AddListener(controller.GoToTeamSelection);

		// These sets are added after the selection screen and before the save page, which sets
		// their draw order.
		EliminationsSet(controller, root.transform);
		PlayOffsSet(controller, root.transform);

		// The save page, drawn over the campaign screens.
		var savePage = Build.Panel("SavePage", root.transform, 0, 0, Screen.width, Screen.height).AddComponent<SavePage>();
		savePage.gameObject.AddComponent<Image>();
		savePage.teamScreen = teams;
		savePage.conferenceScreen = selection;
		// Entry i goes to the button labelled SAVE i + 1, at x = -300 + 300 i: -300, 0 and 300.
		UnityAction[] slots = { savePage.UserSave1, savePage.UseSave2, savePage.UserSave3 };
		for (int i = 0; i < slots.Length; i++)
		{
			var slot = CampaignLabelled(Build.Button("Save" + (i + 1), savePage.transform, -300 + 300 * i, 0, 250, 120), "SAVE " + (i + 1));
			slot.onClick.AddListener(slots[i]);
			// After a slot's action, ShowTeamProgress redraws the team pick with that slot's
			// progress.
			slot.onClick.AddListener(controller.ShowTeamProgress);
		}
		CampaignLabelled(Build.Button("Delete", savePage.transform, 0, -250, 250, 80), "DELETE ALL").onClick.AddListener(savePage.DeleteShit);
		// SAVES swaps the team pick out and the save page in.
		saves.onClick.AddListener(() => teams.SetActive(false));
		saves.onClick.AddListener(() => savePage.gameObject.SetActive(true));
		savePage.gameObject.SetActive(false);

		selection.SetActive(false);
		// The root is deactivated last, after its children have been given their own states.
		root.SetActive(false);
	}

	/// <summary>The elimination round robin: team pages with records, the standings table, play and the eliminated window.</summary>
	static void EliminationsSet(QUAVITIACampaignController controller, Transform root)
	{
		// The set covers the screen, and all four components live on this one object.
		var set = controller.eliminations = Build.Panel("Eliminations", root, 0, 0, Screen.width, Screen.height);
		// Standings first on the object, so its table exists before the simulator's OnEnable fills it.
		var standings = controller.standingsController = set.AddComponent<StandingsController>();
		var screen = set.AddComponent<EliminationScreen>();
		var logic = set.AddComponent<EliminationLogic>();
		var simulator = set.AddComponent<EliminationSimulator>();
		// The simulator's logic field is not public, so it is set by reflection. If that field is
		// renamed, GetField returns null and SetValue throws.
		typeof(EliminationSimulator).GetField("logic", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(simulator, logic);

		// The round and record texts sit at the top, y 300 and 260.
		screen.roundText = CampaignPlace(Build.Label("Round", set.transform), 0, 300);
		screen.recordText = CampaignPlace(Build.Label("Record", set.transform), 0, 260);
		// The team pages sit left of centre, 200 by 200, and their scroll snap pages through
		// rosterContainer.
		var pages = Build.Panel("Roster", set.transform, -300, 100, 200, 200);
		screen.rosterContainer = Build.Panel("Teams", pages.transform, 0, 0, 200, 200).transform;
		screen.scrollSnap = pages.AddComponent<UIScrollSnap>();
		screen.scrollSnap.ScreensContainer = screen.rosterContainer;
		CampaignLabelled(Build.Button("Previous", pages.transform, -160, 0, 80, 80), "<").onClick.AddListener(screen.scrollSnap.PreviousScreen);
		CampaignLabelled(Build.Button("Next", pages.transform, 160, 0, 80, 80), ">").onClick.AddListener(screen.scrollSnap.NextScreen);
		// The team item prefab is 200 by 200, one item per page of the 200-wide container.
		GameObject item = Engine.CreatePrefab("EliminationTeamItem");
		item.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
		CampaignTeamItem(item, 0);
		screen.rosterItemPrefab = item;

		GameObject row = Engine.CreatePrefab("StandingsItem");
		row.AddComponent<RectTransform>().sizeDelta = new Vector2(400, 40);
		var standingsItem = row.AddComponent<StandingsItem>();
		// The row columns sit at x -150 (number), -80 (logo), 50 (wins) and 150 (losses).
		standingsItem.num = CampaignPlace(Build.Label("Num", row.transform), -150, 0);
		standingsItem.logo = Build.Panel("Logo", row.transform, -80, 0, 40, 40).AddComponent<Image>();
		standingsItem.win = CampaignPlace(Build.Label("Win", row.transform), 50, 0);
		standingsItem.lose = CampaignPlace(Build.Label("Lose", row.transform), 150, 0);
		standings.standingsItemPrefab = row;
		standings.panel = Build.Panel("Standings", set.transform, 300, -20, 400, 520);
		// Each grid cell is one 400 by 40 row, so the 520-high panel shows 13 rows.
		standings.panel.AddComponent<GridLayoutGroup>().cellSize = new Vector2(400, 40);

		// PLAY sends the player to the VS screen from the eliminations.
		CampaignLabelled(Build.Button("Play", set.transform, 0, -300, 240, 80), "PLAY").onClick.AddListener(controller.GoToVSScreenFromElimination);
		var back = CampaignLabelled(Build.Button("Back", set.transform, -560, 300, 120, 60), "BACK");
		back.onClick.AddListener(controller.GoToTeamSelection);
		back.onClick.AddListener(controller.ShowTeamProgress);
		// Each set gets its own eliminated window. This one is built under the eliminations set.
		screen.eliminatedWindow = CampaignEliminatedWindow(set.transform, controller);
		set.SetActive(false);
	}

	/// <summary>The playoff brackets (four quarter-final, two semi-final and one final series), play, the debug result buttons
	/// and the eliminated window with its retry.</summary>
	static void PlayOffsSet(QUAVITIACampaignController controller, Transform root)
	{
		var set = controller.playOffs = Build.Panel("PlayOffs", root, 0, 0, Screen.width, Screen.height);
		// The logic gets quarterRound and semiRound 3 and finalRound 5, plus a link back to the
		// controller.
		var logic = set.AddComponent<PlayOffsLogic>();
		logic.quarterRound = 3;
		logic.semiRound = 3;
		logic.finalRound = 5;
		logic.controller = controller;
		var simulator = set.AddComponent<PlayOffSimulator>();
		simulator.logic = logic;
		simulator.roundText = CampaignPlace(Build.Label("Round", set.transform), 0, 320);
		simulator.myTeamText = CampaignPlace(Build.Label("MyTeam", set.transform), -200, -250);
		simulator.enemyText = CampaignPlace(Build.Label("Enemy", set.transform), 200, -250);
		// The two score fields sit under the team names at x ∓200.
		simulator.myScore = Build.Panel("MyScore", set.transform, -200, -290, 100, 30).AddComponent<InputField>();
		simulator.enemyScore = Build.Panel("EnemyScore", set.transform, 200, -290, 100, 30).AddComponent<InputField>();
		simulator.QuarterTeams = new PlayOffMatch[4];
		// The formula y = 225 - 150 i gives 225, 75, -75 and -225, one column of quarter-final
		// series at x -450.
		for (int i = 0; i < 4; i++) simulator.QuarterTeams[i] = CampaignMatch("Quarter" + (i + 1), set.transform, -450, 225 - 150 * i);
		// The semi-finals sit at x -100, y ±150, and the final at x 250, y 0, so the bracket reads
		// left to right.
		simulator.SemiTeams = new[] { CampaignMatch("Semi1", set.transform, -100, 150), CampaignMatch("Semi2", set.transform, -100, -150) };
		simulator.FinalTeams = new[] { CampaignMatch("Final", set.transform, 250, 0) };

		CampaignLabelled(Build.Button("Play", set.transform, 500, -300, 200, 80), "PLAY").onClick.AddListener(controller.GoToVSScreenFromPlayOffs);
		var test = CampaignLabelled(Build.Button("Test", set.transform, 500, -100, 200, 60), "TEST WIN");
		// The forced result is set before UpdateStandingAndGetEnemyThisRound redraws the bracket
		// and picks the next opponent.
		test.onClick.AddListener(simulator.Test);
		test.onClick.AddListener(simulator.UpdateStandingAndGetEnemyThisRound);
		var testLose = CampaignLabelled(Build.Button("TestLose", set.transform, 500, -180, 200, 60), "TEST LOSE");
		testLose.onClick.AddListener(simulator.TestLose);
		testLose.onClick.AddListener(simulator.UpdateStandingAndGetEnemyThisRound);
		var back = CampaignLabelled(Build.Button("Back", set.transform, -560, 300, 120, 60), "BACK");
		back.onClick.AddListener(controller.GoToTeamSelection);
		back.onClick.AddListener(controller.ShowTeamProgress);
		simulator.eliminatedWindow = CampaignEliminatedWindow(set.transform, controller);
		// The retry button is added to the window CampaignEliminatedWindow returned, beside its
		// Back at x -200.
		var retry = CampaignLabelled(Build.Button("Retry", simulator.eliminatedWindow.transform, 200, -100, 200, 80), "RETRY");
		// The window is hidden before the playoffs are reset.
		retry.onClick.AddListener(simulator.HideEliminatedWindow);
		retry.onClick.AddListener(logic.ResetPlayoffs);
		set.SetActive(false);
	}

	/// <summary>"ELIMINATED" over the stage, with a way back to the team pick.</summary>
	static GameObject CampaignEliminatedWindow(Transform parent, QUAVITIACampaignController controller)
	{
		// The 800 by 400 window sits at the centre of its parent.
		var window = Build.Panel("EliminatedWindow", parent, 0, 0, 800, 400);
		window.AddComponent<Image>();
		Build.Label("Text", window.transform, "ELIMINATED");
		// Back from here returns to the team pick and redraws the progress, like the set's own
		// Back.
		var back = CampaignLabelled(Build.Button("Back", window.transform, -200, -100, 200, 80), "BACK");
		back.onClick.AddListener(controller.GoToTeamSelection);
		back.onClick.AddListener(controller.ShowTeamProgress);
		// The window starts hidden.
		window.SetActive(false);
		return window;
	}

	/// <summary>One playoff series: the two teams, one above the other.</summary>
	static PlayOffMatch CampaignMatch(string name, Transform parent, float x, float y)
	{
		var match = Build.Panel(name, parent, x, y, 220, 120).AddComponent<PlayOffMatch>();
		// The two team rows are 60 high, at y 30 and -30, and fill the 120-high series panel.
		match.teamA = CampaignTeamItem(Build.Panel("TeamA", match.transform, 0, 30, 220, 60), 0);
		match.teamB = CampaignTeamItem(Build.Panel("TeamB", match.transform, 0, -30, 220, 60), 0);
		return match;
	}

	/// <summary>A team's logo, record, fade, "?" and next-opponent mark.</summary>
	static EliminationsTeamItem CampaignTeamItem(GameObject owner, float y)
	{
		// The y argument moves the logo, the details box and the next mark together; every caller
		// here passes 0.
		var item = owner.AddComponent<EliminationsTeamItem>();
		item.teamImage = Build.Panel("Logo", owner.transform, -60, y, 50, 50).AddComponent<Image>();
		item.detailBox = Build.Panel("Details", owner.transform, 40, y, 120, 40);
		item.detailText = Build.Label("Record", item.detailBox.transform);
		// The fade overlay does not catch raycasts, so a faded team's panel still gets clicks. It
		// starts hidden, as does the "?".
		item.fadePanel = Build.Panel("Fade", owner.transform).AddComponent<Image>();
		item.fadePanel.raycastTarget = false;
		item.fadePanel.gameObject.SetActive(false);
		item.questionMark = Build.Label("QuestionMark", owner.transform, "?").gameObject;
		item.questionMark.SetActive(false);
		// The next-opponent text sits 40 below the logo row.
		item.nextText = CampaignPlace(Build.Label("Next", owner.transform), 0, y - 40);
		return item;
	}

	static GameObject CampaignLogo(string name, float size)
	{
		// The logo prefab is square, with the given side length, and does not catch raycasts.
		GameObject logo = Engine.CreatePrefab(name);
		logo.AddComponent<RectTransform>().sizeDelta = new Vector2(size, size);
		logo.AddComponent<Image>().raycastTarget = false;
		return logo;
	}

	static Text CampaignPlace(Text label, float x, float y)
	{
		// The label is returned so that it can be placed and assigned in one expression.
		label.rectTransform.anchoredPosition = new Vector2(x, y);
		return label;
	}

	static Button CampaignLabelled(Button button, string text)
	{
		// The button is returned so that a listener can be added in the same expression.
		Build.Label("Text", button.transform, text);
		return button;
	}
}
