/*
 * Runs a store's category screen, with one row per item category. Load builds the item
 * configuration once from the shared config and the user's unlocks, then fills the scroll panel
 * with rows and calls Show. Show plays slide-in, shake and shine animations. Clicking a row sends
 * that category's item list to the item menu, marked with the user's equipped item. Hide
 * deactivates the menu, which fires OnDisable and stops the repeating shine loop.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSStoreCategoryMenu : MonoBehaviour
{

	public Text title;
	public Text titleShadow;
	/// <summary>
	/// Moved across the title by PlayShineTween, from x -520 to 520, and reset after every cycle.
	/// </summary>
	public RectTransform titleShadowShine;
	public Text description;
	public GameObject categoryPrefab;
	/// <summary>
	/// Holds one row per category, made by AddContent and emptied by Hide.
	/// </summary>
	public ScrollableContentPanel contentPanel;
	public BSStoreItemMenu itemMenu;
	public BSStoreMenu storeMenu;
	public GameObject infoPanel;
	/// <summary>
	/// Left null until the first Load builds it; later Loads reuse that object and the unlock state
	/// set on it.
	/// </summary>
	[HideInInspector]
	public ItemConfig itemConfig;

	void Start ()
	{
	
	}

	/// <summary>
	/// Length in seconds of the timer tween that restarts each shine pass.
	/// </summary>
	private float shineInterval = 10.0f;
	/// <summary>
	/// Slides the menu down from y 600 to 40 over 0.25 s and settles it at 50 over another 0.25 s.
	/// The info panel rises from -150 to 10 and then 0, over the same two steps.
	/// </summary>
	public void Show ()
	{
		RectTransform thisRectTransform = GetComponent<RectTransform> ();
		thisRectTransform.anchoredPosition = Vector2.up * 600;
		Tween tween1 = new Tween (thisRectTransform, 0.25f, new TweenConfig ().vector2Prop ("anchoredPosition", Vector2.up * 40, false));
		Tween tween2 = new Tween (thisRectTransform, 0.25f, new TweenConfig ().vector2Prop ("anchoredPosition", Vector2.up * 50, false));

		TweenChain tweenChain1 = new TweenChain ();
		tweenChain1.autoRemoveOnComplete = true;
		tweenChain1.append (tween1);
		tweenChain1.append (tween2);
		tweenChain1.play ();

		RectTransform panelRectTransform = infoPanel.GetComponent<RectTransform> ();	
		panelRectTransform.anchoredPosition = Vector2.up * -150;
		Tween tween3 = new Tween (panelRectTransform, 0.25f, new TweenConfig ().vector2Prop ("anchoredPosition", Vector2.up * 10, false));
		Tween tween4 = new Tween (panelRectTransform, 0.25f, new TweenConfig ().vector2Prop ("anchoredPosition", Vector2.zero, false));

		TweenChain tweenChain2 = new TweenChain ();
		tweenChain2.autoRemoveOnComplete = true;
		tweenChain2.append (tween3);
		tweenChain2.append (tween4);
		tweenChain2.play ();



		// The title is reset first so shakes from earlier calls don't add up; the 0.25 s delay
		// starts the shake once the first slide step ends.
		title.rectTransform.anchoredPosition = new Vector2 (-5, 40);
		Tween tween5 = new Tween (title.rectTransform, 0.5f,
			new TweenConfig ().shake (Random.insideUnitSphere * 30, ShakeType.Position, 1, false).setDelay (0.25f));
		Go.addTween (tween5);

		PlayShineTween ();

		gameObject.SetActive (true);
		infoPanel.SetActive (true);
		enabled = true;
	}

	/// <summary>
	/// Without this kill, the self-restarting shine tween would keep running while hidden, and
	/// every later Show would start another loop beside it.
	/// </summary>
	void OnDisable ()
	{
		Go.killAllTweensWithTarget (titleShadowShine);
	}

	/// <summary>
	/// Starts a shine pass and a shineInterval-long timer tween. When the timer ends, its callback
	/// moves the shine back to x -520 and calls this method again. So a pass repeats every 10
	/// seconds until OnDisable kills the tweens.
	/// </summary>
	void PlayShineTween ()
	{

		Tween tween = new Tween (titleShadowShine, shineInterval, new TweenConfig (),
			(intervalTween) => {
				titleShadowShine.anchoredPosition = new Vector2 (-520, 0);

				PlayShineTween ();
			})
			.setAutoRemoveOnComplete (true);
		Go.addTween (tween);

		// One pass moves the shine to (0, 40) in 0.75 s, then to (520, 0) in another 0.75 s.
		Tween tween1 = new Tween (titleShadowShine, 0.75f, new TweenConfig ().vector2Prop ("anchoredPosition", Vector2.up * 40, false));
		Tween tween2 = new Tween (titleShadowShine, 0.75f, new TweenConfig ().vector2Prop ("anchoredPosition", new Vector2 (520, 0), false));

		TweenChain tweenChain1 = new TweenChain ();
		tweenChain1.autoRemoveOnComplete = true;
		tweenChain1.append (tween1);
		tweenChain1.append (tween2);
		tweenChain1.play ();

	}

	public void Hide ()
	{
		gameObject.SetActive (false);
		infoPanel.SetActive (false);
		enabled = false;
		contentPanel.ClearContents ();	
	}

	/// <summary>
	/// Hides the menu and clears old rows first, so repeated Loads never stack duplicate rows
	/// before Show runs again.
	/// </summary>
	public void Load ()
	{
		Hide ();
		contentPanel.ClearContents ();

		// Only the first Load does this setup; unlocks gained after it aren't reapplied here.
		if (itemConfig == null) {
			itemConfig = ItemConfig.Instantiate (ItemConfig.instance);
			itemConfig.UpdateUnlockedItems (itemConfig.GenericItemList<BallSurfaceItem> (itemConfig.balls), UserModel.instance.unlockedBallSurfaces.unlocks);
			itemConfig.UpdateUnlockedItems (itemConfig.GenericItemList<CourtFloorItem> (itemConfig.courts), UserModel.instance.unlockedCourtFloors.unlocks);
			itemConfig.UpdateUnlockedItems (itemConfig.GenericItemList<ShoeItem> (itemConfig.shoes), UserModel.instance.unlockedShoes.unlocks);
			itemConfig.UpdateUnlockedItems (itemConfig.GenericItemList<CapeItem> (itemConfig.capes), UserModel.instance.unlockedCapes.unlocks);
		
			// A gem of type Unlockable is marked unlocked only once every one of its codes is
			// unlocked. For example, 3 codes with 2 unlocked leaves unlocks at 2, below 3, so
			// isUnlocked keeps its old value. An empty code list runs no inner pass and changes
			// nothing.
			for (int i = 0, count = itemConfig.gems.Count; i < count; i++) {
				if (itemConfig.gems [i].type == ItemType.Unlockable && itemConfig.gems [i].unlockCodes != null) {
					int unlockCount = itemConfig.gems [i].unlockCodes.Count;
					int unlocks = 0;
					for (int j = 0, jCount = itemConfig.gems[i].unlockCodes.Count; j < jCount; j++) {
						if (UserModel.instance.unlockedCodes.IsUnlocked (itemConfig.gems [i].unlockCodes [j])) {
							unlocks++;
						}
						if (unlocks >= unlockCount) {
							itemConfig.gems[i].isUnlocked = true;
						}
					}
				}
			}
		}



		this.title.text = itemConfig.title;
		this.description.text = itemConfig.description;

		// Each equippable category row shows the user's active item image and name. If the active
		// ID finds no item, the row shows the category image and empty info text.
		Sprite sprite = null;
		string name = string.Empty;
		Item item = itemConfig.GetBallSurfaceItem (UserModel.instance.activeBallSurfaceItemID);
		if (item != null) {
			// The loaded sprite is kept in cachedAsset, so Resources.Load runs only the first time
			// an image is needed.
			if (item.image.cachedAsset == null) {
				item.image.cachedAsset = Resources.Load<Sprite> (item.image.locationPath);
			}
			sprite = item.image.cachedAsset as Sprite;
			name = item.name;
		} else {
			if (itemConfig.ballCategory.image.cachedAsset == null) {
				itemConfig.ballCategory.image.cachedAsset = Resources.Load<Sprite> (itemConfig.ballCategory.image.locationPath);
			}
			sprite = itemConfig.ballCategory.image.cachedAsset as Sprite;
		}

		// Row order on screen follows the order of these AddContent calls: ball, court, shoe,
		// cape, coin, gem.
		AddContent (itemConfig.ballCategory.name, itemConfig.ballCategory.name, name, sprite);


		sprite = null;
		name = string.Empty;
		item = itemConfig.GetCourtFloorItem (UserModel.instance.activeCourtFloorItemID);
		if (item != null) {
			if (item.image.cachedAsset == null) {
				item.image.cachedAsset = Resources.Load<Sprite> (item.image.locationPath);
			}
			sprite = item.image.cachedAsset as Sprite;
			name = item.name;
		} else {
			if (itemConfig.courtCategory.image.cachedAsset == null) {
				itemConfig.courtCategory.image.cachedAsset = Resources.Load<Sprite> (itemConfig.courtCategory.image.locationPath);
			}
			sprite = itemConfig.courtCategory.image.cachedAsset as Sprite;
		}
	
		AddContent (itemConfig.courtCategory.name, itemConfig.courtCategory.name, name, sprite);

		sprite = null;
		name = string.Empty;
		item = itemConfig.GetShoeItem (UserModel.instance.activeShoeItemID);
		if (item != null) {
			if (item.image.cachedAsset == null) {
				item.image.cachedAsset = Resources.Load<Sprite> (item.image.locationPath);
			}
			sprite = item.image.cachedAsset as Sprite;
			name = item.name;
		} else {
			if (itemConfig.shoeCategory.image.cachedAsset == null) {
				itemConfig.shoeCategory.image.cachedAsset = Resources.Load<Sprite> (itemConfig.shoeCategory.image.locationPath);
			}
			sprite = itemConfig.shoeCategory.image.cachedAsset as Sprite;
		}

		AddContent (itemConfig.shoeCategory.name, itemConfig.shoeCategory.name, name, sprite);

		sprite = null;
		name = string.Empty;
		item = itemConfig.GetCapeItem (UserModel.instance.activeCapeItemID);
		if (item != null) {
			if (item.image.cachedAsset == null) {
				item.image.cachedAsset = Resources.Load<Sprite> (item.image.locationPath);
			}
			sprite = item.image.cachedAsset as Sprite;
			name = item.name;
		} else {
			if (itemConfig.capeCategory.image.cachedAsset == null) {
				itemConfig.capeCategory.image.cachedAsset = Resources.Load<Sprite> (itemConfig.capeCategory.image.locationPath);
			}
			sprite = itemConfig.capeCategory.image.cachedAsset as Sprite;
		}

		AddContent (itemConfig.capeCategory.name, itemConfig.capeCategory.name, name, sprite);



		// Coins and gems have no active item, so their rows always show the category image and
		// empty info text.
		if (itemConfig.coinCategory.image.cachedAsset == null) {
			itemConfig.coinCategory.image.cachedAsset = Resources.Load<Sprite> (itemConfig.coinCategory.image.locationPath);
		}
		
		sprite = itemConfig.coinCategory.image.cachedAsset as Sprite;
		
		AddContent (itemConfig.coinCategory.name, itemConfig.coinCategory.name, string.Empty, sprite);
		


		if (itemConfig.gemCategory.image.cachedAsset == null) {
			itemConfig.gemCategory.image.cachedAsset = Resources.Load<Sprite> (itemConfig.gemCategory.image.locationPath);
		}
		
		sprite = itemConfig.gemCategory.image.cachedAsset as Sprite;
		
		AddContent (itemConfig.gemCategory.name, itemConfig.gemCategory.name, string.Empty, sprite);
		





		Show ();
	}

	/// <summary>
	/// The id is the category name that OnCategoryClick later matches against.
	/// </summary>
	void AddContent (string id, string name, string info, Sprite sprite)
	{
		GameObject go = contentPanel.Create ();
		ScrollableContentInfo scrollableContentInfo = go.GetComponent<ScrollableContentInfo> ();
		// Clear runs before the fields are set, so values left on a pooled or reused row don't
		// carry over.
		scrollableContentInfo.Clear ();
		scrollableContentInfo.title.text = name;
		scrollableContentInfo.info.text = info;
		scrollableContentInfo.image.sprite = sprite;
		scrollableContentInfo.id = id;
		scrollableContentInfo.onClick = OnCategoryClick;
	}


	/// <summary>
	/// Sets equippedItem to 0 rather than to an active item ID, unlike the equippable categories.
	/// </summary>
	public void LoadCoins ()
	{
		itemMenu.equippedItem = 0;
		itemMenu.Load (itemConfig.coinCategory, itemConfig.GenericItemList<SpecialItem> (itemConfig.coins));
	}

	public void LoadGems ()
	{
		itemMenu.equippedItem = 0;
		itemMenu.Load (itemConfig.gemCategory, itemConfig.GenericItemList<SpecialItem> (itemConfig.gems));
	}

	/// <summary>
	/// Matches the row id against category names in a fixed order: gems, coins, ball, court, shoe,
	/// cape. If two categories share a name, the earlier check wins. An id matching none does
	/// nothing. This relies on itemConfig having been set by Load.
	/// </summary>
	public void OnCategoryClick (ScrollableContentInfo contentInfo)
	{
		string id = contentInfo.id;
		if (id == itemConfig.gemCategory.name) {
			LoadGems ();
		} else if (id == itemConfig.coinCategory.name) {
			LoadCoins ();
		} else if (id == itemConfig.ballCategory.name) {
			// The active ID is passed so the item menu can mark the currently equipped item of
			// this category.
			itemMenu.equippedItem = UserModel.instance.activeBallSurfaceItemID;
			itemMenu.Load (itemConfig.ballCategory, itemConfig.GenericItemList<BallSurfaceItem> (itemConfig.balls));
		} else if (id == itemConfig.courtCategory.name) {
			itemMenu.equippedItem = UserModel.instance.activeCourtFloorItemID;
			itemMenu.Load (itemConfig.courtCategory, itemConfig.GenericItemList<CourtFloorItem> (itemConfig.courts));
		} else if (id == itemConfig.shoeCategory.name) {
			itemMenu.equippedItem = UserModel.instance.activeShoeItemID;
			itemMenu.Load (itemConfig.shoeCategory, itemConfig.GenericItemList<ShoeItem> (itemConfig.shoes));
		} else if (id == itemConfig.capeCategory.name) {
			itemMenu.equippedItem = UserModel.instance.activeCapeItemID;
			itemMenu.Load (itemConfig.capeCategory, itemConfig.GenericItemList<CapeItem> (itemConfig.capes));
		}
	}
}
