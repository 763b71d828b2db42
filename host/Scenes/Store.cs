// The store of the menu hub (ScreenTest): the store popup with its category and item lists, the
// main menu's store and free-coins buttons, and the free-coins popup.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void StoreSet(GameObject hub, Transform canvas)
	{
		// MainMenu must have run first, because main.mainScreen is read when the store and
		// free-coins buttons are placed.
		var main = hub.GetComponent<MainScreen>();
		var root = Build.Panel("Store", canvas, 0, 0, Screen.width, Screen.height);
		var store = root.AddComponent<BSStoreMenu>();
		// BSStoreMenu and ShopPopUpController share the root, and below they point at the same
		// StorePanel, one as storePanel and the other as holder.
		var popup = root.AddComponent<ShopPopUpController>();

		// The popup: categories and items on the left part, their descriptions on the right part.
		var panel = Build.Panel("StorePanel", root.transform, 0, 0, Screen.width, Screen.height);
		panel.AddComponent<Image>();
		store.storePanel = panel;
		popup.holder = panel.transform;
		popup.leftPanel = Build.Panel("Left", panel.transform, 0, 0, Screen.width, 400).transform;
		popup.rightPanel = Build.Panel("Right", panel.transform, 0, -250, Screen.width, 160).transform;
		// Each hide position keeps its part's own y (0 for Left, -250 for Right), so moving
		// between the shown and hidden places changes only x.
		popup.hidePositionLeftPanel = new Vector2(-1600, 0);
		popup.hidePositionRightPanel = new Vector2(1600, -250);
		popup.tweenSpeed = 0.5f;
		store.logoImageObject = Build.Panel("Logo", panel.transform, 0, 250, 300, 60);

		// Categories and Items occupy the same rectangle at (0, 50); Items is hidden further down,
		// so at first only the category list shows in that spot.
		var categories = Build.Panel("Categories", popup.leftPanel, 0, 50, Screen.width, 400).AddComponent<BSStoreCategoryMenu>();
		var items = Build.Panel("Items", popup.leftPanel, 0, 50, Screen.width, 400).AddComponent<BSStoreItemMenu>();
		// The chained assignments wire the three menus in both directions: the store reaches both
		// lists, each list reaches the other, and both lists reach the store.
		store.categoryMenu = items.categoryMenu = categories;
		store.itemMenu = categories.itemMenu = items;
		categories.storeMenu = items.storeMenu = store;
		// The item list starts empty; nothing in this builder fills it.
		items.items = new System.Collections.Generic.List<Item>();

		categories.title = Build.Label("Title", categories.transform);
		categories.infoPanel = Build.Panel("CategoryInfo", popup.rightPanel, 0, 0, 1000, 160);
		categories.description = Build.Label("Description", categories.infoPanel.transform);
		// Category rows start at x -540 and item rows at x -600; each list receives its row prefab
		// as contentPrefab.
		categories.contentPanel = ContentList(categories.transform, -540, CategoryRow());
		items.title = Build.Label("Title", items.transform);
		// Only the items' title is moved, to y 180; the categories' title keeps the position
		// Build.Label gives it.
		items.title.rectTransform.anchoredPosition = new Vector2(0, 180);
		items.infoPanel = Build.Panel("ItemInfo", popup.rightPanel, 0, 0, 1000, 160);
		items.description = Build.Label("Description", items.infoPanel.transform);
		items.contentPanel = ContentList(items.transform, -600, ItemRow());
		items.gameObject.SetActive(false);
		// The item info panel is hidden along with the item list, which leaves the category
		// description alone on the right part.
		items.infoPanel.SetActive(false);

		var back = Build.Button("Back", panel.transform, -560, 300, 120, 60);
		back.onClick.AddListener(store.Back);
		Build.Label("Text", back.transform, "BACK");
		var reset = Build.Button("Reset", panel.transform, 560, 300, 120, 60);
		reset.onClick.AddListener(store.Reset);
		Build.Label("Text", reset.transform, "RESET");
		// Only StorePanel is hidden; the Store root stays active, so its two components stay alive
		// while the popup is closed.
		panel.SetActive(false);

		// The way in: the main menu's store button.
		var open = Build.Button("StoreButton", main.mainScreen.transform, -560, 320, 120, 60);
		// UnityEvent listeners run in the order they were added, so the popup's Show runs before
		// the store's Display.
		open.onClick.AddListener(popup.Show);
		open.onClick.AddListener(store.Display);
		Build.Label("Text", open.transform, "STORE");
		main.store = open.gameObject;

		FreeCoinsSet(main, canvas);
	}

	/// <summary>A horizontal list: a ScrollRect whose left edge (its pivot) is at x and whose content strip grows to the right from there.</summary>
	static ScrollableContentPanel ContentList(Transform menu, float x, GameObject rowPrefab)
	{
		var list = Build.Panel("List", menu, x, 0, Screen.width, 300);
		((RectTransform)list.transform).pivot = new Vector2(0, 0.5f);
		var scroll = list.AddComponent<ScrollRect>();
		// The content starts at zero size and at the list's origin; scroll.content ties it to the
		// ScrollRect, and the same object becomes contentPanel, so rows placed there scroll with
		// it.
		var content = Build.Panel("Content", list.transform, 0, 0, 0, 0);
		content.transform.localPosition = Vector3.zero;
		scroll.content = (RectTransform)content.transform;
		var panel = list.AddComponent<ScrollableContentPanel>();
		panel.contentPanel = content;
		panel.contentPrefab = rowPrefab;
		return panel;
	}

	/// <summary>A label that fits inside its row, so that it does not catch taps meant for the next row.</summary>
	static Text RowLabel(string name, Transform row, float y, float width, string text = "")
	{
		var label = Build.Label(name, row, text);
		// Every label is 30 high and as wide as its row; callers keep Title, Info and Price apart
		// by giving them different y.
		label.rectTransform.sizeDelta = new Vector2(width, 30);
		label.rectTransform.anchoredPosition = new Vector2(0, y);
		return label;
	}

	static GameObject CategoryRow()
	{
		GameObject row = Engine.CreatePrefab("CategoryRow");
		// A category card is 180 by 300, with a 150-square picture at y 60, the title at y -50 and
		// the info at y -90.
		row.AddComponent<RectTransform>().sizeDelta = new Vector2(180, 300);
		var image = Build.Panel("Image", row.transform, 0, 60, 150, 150);
		var title = RowLabel("Title", row.transform, -50, 180);
		var info = RowLabel("Info", row.transform, -90, 180);
		var picture = image.AddComponent<Image>();
		row.AddComponent<Image>();
		var content = row.AddComponent<ScrollableContentInfo>();
		content.title = title;
		content.info = info;
		content.image = picture;
		// A persistent listener, unlike one added with AddListener, is stored with the prefab, so
		// it survives Instantiate and targets the copy's ScrollableContentInfo; the row's own
		// Image gives the Button a graphic to receive taps.
		UnityEventTools.AddPersistentListener(row.AddComponent<Button>().onClick, content.OnClick);
		return row;
	}

	/// <summary>An item row: picture, name, price with its currency icon, and the BUY/EQUIP/UNEQUIP/UNLOCKED button states.</summary>
	static GameObject ItemRow()
	{
		GameObject row = Engine.CreatePrefab("ItemRow");
		// Item cards are narrower, at 80 by 300, so every label is 80 wide; the price sits at y
		// -40, the icons at x ±30 and y -70, and the state button at y -110.
		row.AddComponent<RectTransform>().sizeDelta = new Vector2(80, 300);
		var image = Build.Panel("Image", row.transform, 0, 90, 70, 70);
		var title = RowLabel("Title", row.transform, 30, 80);
		var info = RowLabel("Info", row.transform, 0, 80);
		var price = RowLabel("Price", row.transform, -40, 80);
		var coin = Build.Panel("CoinIcon", row.transform, -30, -70, 20, 20);
		var gem = Build.Panel("GemIcon", row.transform, 30, -70, 20, 20);
		var state = Build.Panel("State", row.transform, 0, -110, 80, 40);
		string[] names = { "Buy", "Equip", "Unequip", "Unlocked" };
		string[] states = { "BUY", "EQUIP", "UNEQUIP", "UNLOCKED" };
		var stateObjects = new System.Collections.Generic.List<GameObject>();
		// The four state labels share one spot inside State; MultipleStateButton receives them in
		// the order Buy, Equip, Unequip, Unlocked, and index 0 also supplies buyText.
		for (int i = 0; i < states.Length; i++)
			stateObjects.Add(RowLabel(names[i], state.transform, 0, 80, states[i]).gameObject);
		var picture = image.AddComponent<Image>();
		var coinImage = coin.AddComponent<Image>();
		var gemImage = gem.AddComponent<Image>();
		row.AddComponent<Image>();
		var button = state.AddComponent<MultipleStateButton>();
		button.states = stateObjects;
		var content = row.AddComponent<ItemScrollableContentInfo>();
		content.title = title;
		content.info = info;
		content.image = picture;
		content.priceText = price;
		content.coinImage = coinImage;
		content.gemImage = gemImage;
		content.buyText = stateObjects[0].GetComponent<Text>();
		content.stateButton = button;
		// Persistent for the same reason as in CategoryRow, so each instantiated row calls its own
		// ItemScrollableContentInfo.
		UnityEventTools.AddPersistentListener(row.AddComponent<Button>().onClick, content.OnClick);
		return row;
	}

	/// <summary>The free-coins popup: app and social offers in a grid, opened by the main menu's wiggling coin button.</summary>
	static void FreeCoinsSet(MainScreen main, Transform canvas)
	{
		var root = Build.Panel("FreeCoins", canvas, 0, 0, Screen.width, Screen.height);
		var free = root.AddComponent<FreePopupController>();
		free.BlackBG = Build.Panel("BlackBG", root.transform, 0, 0, Screen.width, Screen.height);
		free.BlackBG.AddComponent<Image>();
		free.blackFade = Build.Panel("BlackFade", root.transform, 0, 0, Screen.width, Screen.height);
		free.holder = Build.Panel("Holder", root.transform, 0, 0, 1000, 500);
		free.noOffers = Build.Label("NoOffers", free.holder.transform, "No more offers").gameObject;
		free.noOffers.SetActive(false);
		var grid = Build.Panel("Grid", free.holder.transform, -300, 100, 900, 300).AddComponent<UIGrid>();
		// A cellWidth of 300 times a maxPerLine of 3 equals the grid's 900 width; the cells are
		// 150 high, and each offer button is 260 by 120.
		grid.cellWidth = 300;
		grid.cellHeight = 150;
		grid.maxPerLine = 3;
		free.grid = grid;
		// The offers, texts and clicks arrays run in parallel: entry i names the button, labels it
		// and picks its handler, and buttons[i] is then stored by the same index, so all of them
		// must keep one order and length.
		string[] offers = { "KalyeCrush", "JuanSlashMan", "MustGoUp", "Harurun", "Facebook", "Twitter" };
		string[] texts = { "Install Kalye Crush", "Install Juan Slash Man", "Install Must Go Up", "Install Tsip Bato", "Share on Facebook", "Follow on Twitter" };
		UnityEngine.Events.UnityAction[] clicks = { free.OnClickKalyeCrush, free.OnClickJuanSlashMan, free.OnClickMustGoUp,
			free.OnClickHarurun, free.OnClickFacebookShare, free.OnClickTwitterFollow };
		var buttons = new GameObject[offers.Length];
		for (int i = 0; i < offers.Length; i++)
		{
			var offer = Build.Button(offers[i], grid.transform, 0, 0, 260, 120);
			offer.onClick.AddListener(clicks[i]);
			Build.Label("Text", offer.transform, texts[i]);
			buttons[i] = offer.gameObject;
		}
		free.kalyeCrush = buttons[0]; free.juanSlashMan = buttons[1]; free.mustGoUp = buttons[2];
		free.hararun = buttons[3]; free.facebook = buttons[4]; free.twitter = buttons[5];
		var close = Build.Button("Close", root.transform, 560, 300, 120, 60);
		close.onClick.AddListener(free.HideFreePopUp);
		Build.Label("Text", close.transform, "CLOSE");
		free.closeButton = close.gameObject;
		// The dark backgrounds, the holder and the close button start hidden while the FreeCoins
		// root stays active, so the controller exists when the free-coins button calls
		// ShowFreePopUp.
		foreach (var hidden in new[] { free.BlackBG, free.blackFade, free.holder, free.closeButton }) hidden.SetActive(false);

		// The opening button lives on the main menu, and its Transform is what goes into
		// freeCoinButton.
		var coins = Build.Button("FreeCoinsButton", main.mainScreen.transform, 400, 320, 100, 60);
		coins.onClick.AddListener(free.ShowFreePopUp);
		Build.Label("Text", coins.transform, "FREE");
		free.freeCoinButton = coins.transform;
	}
}
