// The trophy room scene (TrophiesMain): the NGUI team list, the trophies per cup and tier, the trophy pop-up, the way back.
// The room is seen by an orthographic main camera, so a trophy at world (x, y) stands under screen pixel (x, y).
// The NGUI root stands far off (x + 10000) with its own UICamera, so each camera's rays reach only its own colliders.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static readonly CupType[] RoomCups = { CupType.ALLFILIPINO_CUP, CupType.COMMISSIONERS_CUP, CupType.GOVERNORS_CUP,
		CupType.RENRIVIK_CUP, CupType.CHRISTMAS_CUP, CupType.GRANDSLAM_CUP };

	static void TrophiesMain()
	{
		var main = Build.Node("Main Camera");
		main.tag = "MainCamera";
		main.transform.position = new Vector3(640, 360, -500);
		main.AddComponent<Camera>().orthographic = true;
		main.GetComponent<Camera>().orthographicSize = 360;

		var ui = Build.Node("UI Root").transform;
		ui.position = new Vector3(10000, 0, 0);
		var uiCamera = Build.Node("Camera", ui);
		uiCamera.transform.localPosition = main.transform.position;
		uiCamera.AddComponent<Camera>().orthographic = true;
		uiCamera.GetComponent<Camera>().orthographicSize = 360;
		uiCamera.AddComponent<UICamera>();

		var room = Build.Node("TrophyController").AddComponent<TrophyController>();
		var teams = (TrophyTeam[])System.Enum.GetValues(typeof(TrophyTeam));
		room.teams = new TrophyController.TeamObjects[teams.Length];
		room.teamBanners = new TrophyController.TeamBanners[teams.Length];
		for (int i = 0; i < teams.Length; i++)
		{
			room.teams[i] = new TrophyController.TeamObjects { trophyTeam = teams[i], spriteName = teams[i].ToString() };
			var banner = Build.Node("Banner" + teams[i], ui);
			banner.transform.localPosition = new Vector3(640, 680, 0);
			NguiLabel(banner, teams[i].ToString());
			banner.SetActive(false);
			room.teamBanners[i] = new TrophyController.TeamBanners { team = teams[i], banner = banner };
		}

		// The team list: two columns of 100-pixel cells from (60, 660) down; a tap on an item opens that team's room.
		var list = Build.Node("TeamList", ui);
		room.scrollview = list.AddComponent<UIScrollView>();
		var grid = Build.Node("Grid", list.transform);
		grid.transform.localPosition = new Vector3(60, 660, 0);
		room.grid = grid.AddComponent<UIGrid>();
		room.grid.cellWidth = room.grid.cellHeight = 100;
		room.grid.maxPerLine = 2;
		var item = Engine.CreatePrefab("TeamItem");
		var logo = Build.Node("Logo", item.transform).AddComponent<UISprite>();
		item.AddComponent<BoxCollider>().size = new Vector3(90, 90, 10);
		item.AddComponent<TeamItemButtonController>().spriteLogo = logo;
		room.teamScrollViewItemPrefab = item;

		// The room: one stand per cup at (340 + 160 i, 360), with the box collider of its trophy (so the colliders are
		// active when TrophyController.Start collects them), its four tier models, spinning, and its light.
		room.Trophies = Build.Node("Trophies");
		room.trophyRoomTrophies = new TrophyController.TrophyRoomTrophies[RoomCups.Length];
		for (int i = 0; i < RoomCups.Length; i++)
		{
			var stand = Build.Node(RoomCups[i].ToString(), room.Trophies.transform);
			stand.transform.position = new Vector3(340 + 160 * i, 360, 0);
			stand.AddComponent<BoxCollider>().size = new Vector3(120, 120, 120);
			stand.AddComponent<TrophyTypeCollider>().cupType = RoomCups[i];
			var models = TierModels(stand.transform);
			foreach (var model in models)
				model.AddComponent<TrophyRotationController>().speed = 30;
			var light = Build.Node("TrophyLight", stand.transform);
			light.SetActive(false);
			room.trophyRoomTrophies[i] = new TrophyController.TrophyRoomTrophies { cupType = RoomCups[i], trophyObjectBronze = models[0],
				trophyObjectSilver = models[1], trophyObjectGold = models[2], trophyObjectHardcore = models[3], trophyLight = light };
		}
		var debug = Build.Node("DebugLabel", ui);
		room.debugLabel = debug.AddComponent<UILabel>();
		debug.SetActive(false);

		Build.Node("ScreenTouchController").AddComponent<ScreenTouchController>();

		var canvas = Build.Canvas("Canvas").transform;
		Build.Button("Back", canvas, -580, -320, 120, 60).onClick.AddListener(room.GoToMainScreenRoom);
		Build.Label("Text", canvas.Find("Back"), "Back");

		// The pop-up: the won trophy's model per cup and tier, the caption "trophylabel" and its close button.
		var popUp = Build.Node("TrophyPopUpController").AddComponent<TrophyPopUpController>();
		popUp.holder = Build.Panel("TrophyPopUp", canvas, 0, 0, Screen.width, Screen.height);
		popUp.popUpTrophies = new TrophyPopUpController.PopUpTrophies[RoomCups.Length];
		for (int i = 0; i < RoomCups.Length; i++)
		{
			var models = TierModels(Build.Node(RoomCups[i].ToString(), popUp.holder.transform).transform);
			popUp.popUpTrophies[i] = new TrophyPopUpController.PopUpTrophies { cupType = RoomCups[i], trophyObjectBronze = models[0],
				trophyObjectSilver = models[1], trophyObjectGold = models[2], trophyObjectHardcore = models[3] };
		}
		NguiLabel(Build.Panel("trophylabel", popUp.holder.transform, 0, -250, 600, 60), "");
		Build.Button("Close", popUp.holder.transform, 540, 300, 120, 60).onClick.AddListener(popUp.Hide);
		Build.Label("Text", popUp.holder.transform.Find("Close"), "Close");
		popUp.holder.SetActive(false);

		var loading = Build.Node("LoadingScreen", canvas).AddComponent<LoadingScreenController>();
		loading.holder = Build.Panel("Processing", canvas, 0, 0, Screen.width, Screen.height);
		loading.processLabel2 = Build.Label("Text", loading.holder.transform);
		loading.percentageText = Build.Label("Percentage", loading.holder.transform);
		loading.maxTimeCounter = 10;
		loading.holder.SetActive(false);
	}

	/// <summary>The bronze, silver, gold and hardcore models of a cup, each named by a label standing for its art.</summary>
	static GameObject[] TierModels(Transform stand)
	{
		string[] tiers = { "Bronze", "Silver", "Gold", "Hardcore" };
		var models = new GameObject[tiers.Length];
		for (int i = 0; i < tiers.Length; i++)
		{
			models[i] = Build.Node(tiers[i], stand);
			NguiLabel(models[i], tiers[i] + " trophy");
			models[i].SetActive(false);
		}
		return models;
	}

	static UILabel NguiLabel(GameObject go, string text)
	{
		var label = go.AddComponent<UILabel>();
		label.text = text;
		return label;
	}
}
