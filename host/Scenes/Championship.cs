// The championship scene (Championship_scene): the won cup's title and trophy; a tap collects the reward, the next leaves.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void ChampionshipScene()
	{
		var canvas = Build.Canvas("Canvas").transform;
		var screen = Build.Button("Champion", canvas, 0, 0, Screen.width, Screen.height);
		var champion = screen.gameObject.AddComponent<ChampionSceneController>();
		screen.onClick.AddListener(champion.Click);
		champion.textFx = Build.Panel("Title", screen.transform, 0, 250, 800, 80).AddComponent<TextFx.TextFxNative>();
		// One trophy model per difficulty (rookie to hardcore) for every cup.
		champion.trophies = new List<ChampionSceneController.Trophy>();
		CupType[] cups = { CupType.ALLFILIPINO_CUP, CupType.GOVERNORS_CUP, CupType.COMMISSIONERS_CUP,
			CupType.RENRIVIK_CUP, CupType.CHRISTMAS_CUP, CupType.GRANDSLAM_CUP };
		foreach (CupType cup in cups)
		{
			var trophy = new ChampionSceneController.Trophy { cupType = cup, trophiesInstances = new List<GameObject>() };
			var holder = Build.Panel(cup.ToString(), screen.transform, 0, 0, 300, 300).transform;
			for (int d = 1; d <= 4; d++)
			{
				var model = Build.Label("Trophy" + d, holder, cup.ToString().Replace("_", " ") + " TROPHY " + (Difficulty)d);
				model.raycastTarget = false;
				trophy.trophiesInstances.Add(model.gameObject);
			}
			champion.trophies.Add(trophy);
		}
		ModalPanelSet(canvas);
	}
}
