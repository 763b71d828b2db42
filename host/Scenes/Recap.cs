// The between-periods scene (quarterrecap): recap, halftime and final.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The quarter panel (lineups, substitutes, next period) under the halftime/final panel
	/// (scores per quarter, MVPs, share, continue); the stand-in Animator moves neither, so their
	/// buttons sit apart.</summary>
	static void QuarterRecapScene()
	{
		// QuarterScreen is the hub that the rest of this builder fills: it receives both panels'
		// Animators, the two recap components, the four portraits, the substitutes list and the
		// buttons' handlers.
		var screen = Build.Node("QuarterScreen").AddComponent<QuarterScreen>();
		var canvas = Build.Canvas("Canvas").transform;

		// Quarter panel: logos, scores, the four players (tap one to substitute), next period.
		var quarter = Build.Panel("QuarterPanel", canvas, 0, 0, Screen.width, Screen.height);
		screen.quarterPanel = quarter.AddComponent<Animator>();
		// The chained assignment stores the QuarterRecap in screen.quarterRecap and also keeps it
		// in the local recap, which the rest of the quarter panel uses.
		var recap = screen.quarterRecap = quarter.AddComponent<QuarterRecap>();
		recap.homeLogo = Logo("HomeLogo", quarter.transform, -320, 200);
		recap.awayLogo = Logo("AwayLogo", quarter.transform, 320, 200);
		recap.HomeScore = Build.Label("HomeScore", quarter.transform);
		recap.HomeScore.rectTransform.anchoredPosition = new Vector2(-120, 200);
		recap.AwayText = Build.Label("AwayScore", quarter.transform);
		recap.AwayText.rectTransform.anchoredPosition = new Vector2(120, 200);
		// Three banners for the ends of quarters one to three, all placed at (0, 300) and all
		// hidden, so quarterGO only has indices 0 to 2.
		string[] periods = { "END OF 1ST QUARTER", "END OF 2ND QUARTER", "END OF 3RD QUARTER" };
		recap.quarterGO = new GameObject[periods.Length];
		for (int i = 0; i < periods.Length; i++)
		{
			recap.quarterGO[i] = Build.Label("Quarter" + (i + 1), quarter.transform, periods[i]).gameObject;
			recap.quarterGO[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 300);
			recap.quarterGO[i].SetActive(false);
		}

		// Built before the portraits because Portraits needs the roster; its Close button runs the
		// roster's own hide and then screen.HidePlayerRoster.
		var roster = screen.playerRosterController = SubstitutesList(canvas, screen.HidePlayerRoster);
		screen.ChooseSubs = roster.playerRosterGameObject;

		// The xs put portraits 0 and 1 left of centre and portraits 2 and 3 right of it, which is
		// why names 0 and 1 go to the home labels and names 2 and 3 to the away labels.
		var portraits = Portraits(quarter.transform, new float[] { -440, -200, 200, 440 }, -20, 200, 260, roster, screen.ShowPlayerRoster, out Text[] names);
		foreach (var portrait in portraits)
		{
			// Each portrait gets its Details labels at y 0, then a QUAVITIARosterStatList on the
			// same object.
			portrait.details = Details(portrait.gameObject, 0);
			portrait.statList = portrait.gameObject.AddComponent<QUAVITIARosterStatList>();
		}
		screen.player1 = portraits[0]; screen.player2 = portraits[1];
		screen.player3 = portraits[2]; screen.player4 = portraits[3];
		recap.homePlayer1Text = names[0]; recap.homePlayer2Text = names[1];
		recap.awayPlayer1Text = names[2]; recap.awayPlayer2Text = names[3];

		var next = Build.Button("Next", quarter.transform, 480, -300, 240, 80);
		next.onClick.AddListener(screen.Hide);
		Build.Label("Text", next.transform, "NEXT PERIOD");

		// Halftime / final panel, drawn over the quarter panel.
		var half = Build.Panel("HalftimePanel", canvas, 0, 0, Screen.width, Screen.height);
		screen.halftimePanel = half.AddComponent<Animator>();
		var final = screen.halftimefinalrecap = half.AddComponent<HalfTimeFinalRecap>();
		// Both titles are built hidden, so neither shows until something activates it.
		final.HalftimeLogo = Build.Label("HalftimeLogo", half.transform, "HALFTIME").gameObject;
		final.FinalLogo = Build.Label("FinalLogo", half.transform, "FINAL").gameObject;
		final.HalftimeLogo.SetActive(false);
		final.FinalLogo.SetActive(false);
		final.homeLogo = Logo("HomeLogo", half.transform, -520, 250);
		final.awayLogo = Logo("AwayLogo", half.transform, 520, 250);
		final.homeMVP = Logo("HomeMVP", half.transform, -520, 0);
		final.awayMVP = Logo("AwayMVP", half.transform, 520, 0);
		final.homeQuarterScores = new Text[4];
		final.awayQuarterScores = new Text[4];
		// Four score columns at x = -150 + 100 * i, which gives -150, -50, 50 and 150; the home
		// row sits at y 250 and the away row 40 lower, at 210.
		for (int i = 0; i < 4; i++)
		{
			final.homeQuarterScores[i] = Build.Label("HomeQ" + (i + 1), half.transform);
			final.homeQuarterScores[i].rectTransform.anchoredPosition = new Vector2(-150 + 100 * i, 250);
			final.awayQuarterScores[i] = Build.Label("AwayQ" + (i + 1), half.transform);
			final.awayQuarterScores[i].rectTransform.anchoredPosition = new Vector2(-150 + 100 * i, 210);
		}
		// Names, scores and each side's MVP line, one column a side.
		string[] stats = { "Name", "Score", "TotalScore", "PlayerName", "FGs", "3pts", "Dunks", "PTS", "Assist", "Steal", "Blocks", "Rebound" };
		foreach (string side in new[] { "home", "away" })
			for (int i = 0; i < stats.Length; i++)
			{
				Text label = Build.Label(side + stats[i], half.transform);
				// Twelve labels a side at y = 160 - 30 * i, running from 160 down to -170, with
				// home at x -300 and away at x 300.
				label.rectTransform.anchoredPosition = new Vector2(side == "home" ? -300 : 300, 160 - 30 * i);
				// Reflection stores each label in the public field named side plus stat, so home +
				// FGs gives homeFGs; a name with no matching public field makes GetField return
				// null and SetValue throw, so stats must match HalfTimeFinalRecap's field names.
				typeof(HalfTimeFinalRecap).GetField(side + stats[i]).SetValue(final, label);
			}

		var share = screen.FBButton = Build.Button("FBButton", half.transform, -200, -290, 240, 80);
		share.onClick.AddListener(screen.ShareOnFacebook);
		Build.Label("Text", share.transform, "SHARE");
		var done = Build.Button("Continue", half.transform, 200, -290, 240, 80);
		done.onClick.AddListener(screen.HalfTimeFinalHide);
		Build.Label("Text", done.transform, "CONTINUE");

		// A separate 800 by 400 panel with its own Animator; both of its banners start hidden.
		var endGame = Build.Panel("EndGame", canvas, 0, 0, 800, 400).AddComponent<EndGame>();
		endGame.gameObject.AddComponent<Animator>();
		endGame.endQuarter = Build.Label("EndQuarter", endGame.transform, "END OF QUARTER").gameObject;
		endGame.winner = Build.Label("Winner", endGame.transform, "WINNER").gameObject;
		endGame.endQuarter.SetActive(false);
		endGame.winner.SetActive(false);

		ModalPanelSet(canvas);
	}

	static Image Logo(string name, Transform parent, float x, float y)
	{
		var image = Build.Panel(name, parent, x, y, 150, 150).AddComponent<Image>();
		// With raycastTarget off, the logo image does not catch taps.
		image.raycastTarget = false;
		return image;
	}
}
