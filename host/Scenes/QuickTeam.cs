// The quick team selection scene (Nemesis practice and multiplayer), and the Nemesis entry and overlay of the menu hub.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The team grid (placed by QuickTeamSelection itself), the two chosen sides, the countdown and START.</summary>
	static void QuickTeamSelectionScene()
	{
		// QuickTeamSelection sits on the canvas itself rather than on a child node.
		var canvas = Build.Canvas("Canvas").transform;
		var selection = canvas.gameObject.AddComponent<QuickTeamSelection>();
		selection.selectText = Build.Label("Select", canvas, "SELECT YOUR TEAM");
		selection.selectText.rectTransform.anchoredPosition = new Vector2(0, 260);
		selection.countdownText = Build.Label("Countdown", canvas);
		selection.countdownText.rectTransform.anchoredPosition = new Vector2(0, 200);
		selection.mainPanel = Build.Panel("Teams", canvas, 0, 80, 840, 240);
		// The item prefab is created on every build of this scene, unlike the cached match
		// prefabs.
		selection.QuickTeamItemPrefab = QuickTeamItemPrefab();
		// The two chosen sides are mirrored at x = -400 and x = 400.
		selection.team1 = QuickTeamSelectedSet("Team1", canvas, -400);
		selection.team2 = QuickTeamSelectedSet("Team2", canvas, 400);
		var start = Build.Button("StartButton", canvas, 0, -250, 240, 80);
		// START calls selection.StartGame, and the selection keeps only the button's GameObject.
		start.onClick.AddListener(selection.StartGame);
		Build.Label("Text", start.transform, "START");
		selection.startButton = start.gameObject;
	}

	/// <summary>One team of the grid: logo, name and the selected mark; the item's Awake binds its Button.</summary>
	static GameObject QuickTeamItemPrefab()
	{
		GameObject item = Engine.CreatePrefab("QuickTeamItem");
		item.AddComponent<RectTransform>().sizeDelta = new Vector2(120, 100);
		var logo = Build.Panel("Logo", item.transform, 0, 10, 80, 60);
		var teamName = Build.Label("Name", item.transform);
		teamName.rectTransform.sizeDelta = new Vector2(120, 30);
		teamName.rectTransform.anchoredPosition = new Vector2(0, -35);
		var selected = Build.Panel("Selected", item.transform, 0, 0, 120, 100);
		// Every child graphic has raycastTarget turned off, so taps fall through to the Image on
		// the item root, which the Button needs as its raycast target.
		Build.Label("Text", selected.transform, "SELECTED").raycastTarget = false;
		logo.AddComponent<Image>().raycastTarget = false;
		teamName.raycastTarget = false;
		item.AddComponent<Image>();
		item.AddComponent<Button>();
		var quick = item.AddComponent<QuickTeamItem>();
		quick.logo = logo.GetComponent<Image>();
		quick.teamName = teamName;
		quick.selected = selected;
		return item;
	}

	static QuickTeamSelected QuickTeamSelectedSet(string name, Transform canvas, float x)
	{
		var side = Build.Panel(name, canvas, x, -200, 400, 200).AddComponent<QuickTeamSelected>();
		side.logo = Build.Panel("Logo", side.transform, 0, 50, 100, 100).AddComponent<Image>();
		side.logo.raycastTarget = false;
		string[] labels = { "TeamName", "Player1", "Player2" };
		var texts = new Text[labels.Length];
		for (int i = 0; i < labels.Length; i++)
		{
			texts[i] = Build.Label(labels[i], side.transform);
			// The three labels are stacked 30 apart going down: y = -20, -50 and -80.
			texts[i].rectTransform.anchoredPosition = new Vector2(0, -20 - 30 * i);
			texts[i].raycastTarget = false;
		}
		// The order of the labels array decides this mapping: index 0 is the team name, and 1 and
		// 2 are the player names.
		side.teamName = texts[0]; side.player1Name = texts[1]; side.player2Name = texts[2];
		return side;
	}

	/// <summary>The hub's Nemesis entry (NemesisButton, which PlayUIController.OnClickStartGame calls) and the
	/// Nemesis overlay (NemesisPHSlam on its own root canvas, which it keeps across scene loads).</summary>
	static void NemesisSet(Transform canvas)
	{
		// The NemesisButton node gets no graphic or RectTransform setup here.
		Build.Node("NemesisButton", canvas).AddComponent<NemesisButton>();

		// The overlay is its own root canvas, not a child of the canvas passed in.
		var overlay = Build.Canvas("NemesisCanvas");
		var slam = overlay.AddComponent<NemesisPHSlam>();
		slam.opponentId = 1; // the session's slot 1, as OnGameJoined reads it
		// The main panel spans the full screen width at y = 320; the timer panel, added later at
		// the same height, is drawn over its middle.
		slam.mainPanel = Build.Panel("Main", overlay.transform, 0, 320, Screen.width, 80);
		// The two sides mirror each other: panels at -400 and 400, avatars at -160 and 160, name
		// and team at -40 and 40, and the scores at 140 and -140, which puts both scores toward
		// the centre.
		slam.playerPanel = Build.Panel("Player", slam.mainPanel.transform, -400, 0, 400, 80);
		slam.playerImage = Build.Panel("Avatar", slam.playerPanel.transform, -160, 0, 60, 60).AddComponent<RawImage>();
		slam.playerImage.raycastTarget = false;
		slam.playerNameText = OverlayLabel("Name", slam.playerPanel.transform, -40, 20);
		slam.playerTeamText = OverlayLabel("Team", slam.playerPanel.transform, -40, -20);
		slam.playerScoreText = OverlayLabel("Score", slam.playerPanel.transform, 140, 0);
		slam.opponentPanel = Build.Panel("Opponent", slam.mainPanel.transform, 400, 0, 400, 80);
		slam.opponentImage = Build.Panel("Avatar", slam.opponentPanel.transform, 160, 0, 60, 60).AddComponent<RawImage>();
		slam.opponentImage.raycastTarget = false;
		slam.opponentNameText = OverlayLabel("Name", slam.opponentPanel.transform, 40, 20);
		slam.opponentTeamText = OverlayLabel("Team", slam.opponentPanel.transform, 40, -20);
		slam.opponentScoreText = OverlayLabel("Score", slam.opponentPanel.transform, -140, 0);
		slam.timerPanel = Build.Panel("Timer", overlay.transform, 0, 320, 300, 80);
		slam.gameTimeText = OverlayLabel("GameTime", slam.timerPanel.transform, 0, 15);
		slam.shotClockText = OverlayLabel("ShotClock", slam.timerPanel.transform, 0, -20);
		slam.tutorialPanel = Build.Panel("Tutorial", overlay.transform, 0, -200, 800, 100);
		OverlayLabel("Text", slam.tutorialPanel.transform, 0, 0).text = "TUTORIAL";
		// The field holds the label's GameObject, so the text is set through GetComponent before
		// the label is hidden.
		slam.challengeEndDisplay = OverlayLabel("ChallengeEnded", overlay.transform, 0, 0).gameObject;
		slam.challengeEndDisplay.GetComponent<Text>().text = "CHALLENGE ENDED";
		slam.challengeEndDisplay.SetActive(false);
	}

	/// <summary>A label of the overlay: it lets taps through to the scene below.</summary>
	static Text OverlayLabel(string name, Transform parent, float x, float y)
	{
		var label = Build.Label(name, parent);
		label.rectTransform.anchoredPosition = new Vector2(x, y);
		// With raycasting off, the label never blocks a tap aimed at what lies under it.
		label.raycastTarget = false;
		return label;
	}
}
