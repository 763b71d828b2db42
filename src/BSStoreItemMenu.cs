/*
 * Builds and runs the store's item list for one category. Load filters and orders the items, adds
 * one row per item to the scroll panel, then calls Show to slide the menu and info panel into
 * view. Each row's state-button value decides what OnItemClick does: buy, equip or unequip. Coin
 * and gem purchases are charged through UserModel before BuyItem updates the row, records the
 * unlock in the user's per-category list, grants any SpecialItem rewards and saves. Cash purchases
 * are handed to storeMenu by product id. The rows are kept in itemsContentInfo, which Clear resets
 * and which ChangeItemsState and GetContentInfoByCode search.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using CompleteProject;

public class BSStoreItemMenu : MonoBehaviour {

	public Text title;
	public Text titleShadow;
	public RectTransform titleShadowShine;
	public Text description;
	public GameObject itemPrefab;
	public ItemCategory category;
	public List<Item> items;
	public ScrollableContentPanel contentPanel;
	public BSStoreCategoryMenu categoryMenu;
	public BSStoreMenu storeMenu;
	public GameObject infoPanel;
	/// <summary>
	/// Id of the item treated as equipped. A value of 0 skips the move-to-top step in Load, and
	/// AddContent gives the matching row state 2.
	/// </summary>
	public int equippedItem;

	float shineInterval = 10f;

	/// <summary>
	/// Rows in the order AddContent created them. Clear replaces this with a new list, so it only
	/// ever holds the current category's rows.
	/// </summary>
	public List<ItemScrollableContentInfo> itemsContentInfo;

	public void Show(){
		RectTransform menuTransform = this.GetComponent<RectTransform>();

		// With setIsFrom the tween runs from (300, 50) to the menu's current anchoredPosition over
		// 0.5 s, so the menu slides into its laid-out place.
		Tween menuTween = new Tween( menuTransform, 0.5f,
			new TweenConfig().
			vector2Prop( "anchoredPosition", new Vector2(300, 50) , false ).
			setIsFrom().
			setEaseType( EaseType.SineOut )
		);
		Go.addTween(menuTween);

		RectTransform infoPanelTransform = this.infoPanel.GetComponent<RectTransform>();

		// The info panel slides in the same way, from (-300, 0) on the opposite side.
		Tween infoPanelTween = new Tween( infoPanelTransform, 0.5f,
			new TweenConfig().
			vector2Prop( "anchoredPosition", new Vector2( -300, 0 ) , false ).
			setIsFrom().
			setEaseType( EaseType.SineOut )
		);
		Go.addTween(infoPanelTween);

		PlayShineTween();

		this.gameObject.SetActive(true);
		infoPanel.SetActive(true);
		this.enabled = true;
	}

	/// <summary>
	/// Stops any running tween on the shine rect whenever the component is disabled, which includes
	/// Hide deactivating the GameObject.
	/// </summary>
	void OnDisable(){
		Go.killAllTweensWithTarget(titleShadowShine);
	}

	void PlayShineTween(){
	}

	/// <summary>
	/// Hide also clears every row, so the menu must be filled again with Load before it is shown.
	/// </summary>
	public void Hide(){
		this.gameObject.SetActive(false);
		infoPanel.SetActive(false);
		this.enabled = false;
		Clear();
	}

	/// <summary>
	/// Clears any old rows, hides the category menu, rebuilds items from newItems and creates the
	/// rows, then shows this menu. newItems itself is only read.
	/// </summary>
	public void Load(ItemCategory newCategory, List<Item> newItems){
		Clear();
		categoryMenu.Hide();

		category = newCategory;
		items = new List<Item>();

		title.text = category.name;

		description.text = category.description;

		// The remove-ads item is hidden only when the stored removeAds value is exactly 1.
		bool boughtRemoveads = false;

		if( PlayerPrefs.HasKey( "removeAds" ) 
			&& PlayerPrefs.GetInt( "removeAds", 0 ) == 1){
			boughtRemoveads = true;
		}

		// Two passes put every unlocked item before every locked one while each group keeps its
		// input order. For example, [L1, U1, L2, U2] becomes [U1, U2, L1, L2]. Disabled items are
		// dropped.
		List<Item> unlockedItems = new List<Item>();
		List<Item> lockedItems = new List<Item>();

		for(int x = 0; x < newItems.Count; x++){
			Item item = newItems[x];

			if(item.isEnabled == false){
				continue;
			}

			if(item.isUnlocked){
				Debug.Log("ITEM: " + item.id + " - NEM: " + item.name);
				
				Debug.Log("boughtRemoveads: " + boughtRemoveads);


				// When the removeAds pref is 1, the remove-ads item is left out of both lists, so it
				// never gets a row.
				if(boughtRemoveads){
					if(item.code == "removeads"){

					}else{
						unlockedItems.Add(item);
					}
				}else{
					unlockedItems.Add(item);
				}
			}else{
				if(boughtRemoveads){
					if(item.code == "removeads"){
						Debug.Log("ID: " + item.id + " - NAME: " + item.name);
					}else{
						lockedItems.Add(item);
					}
				}else{
					lockedItems.Add(item);
				}
			}
		}

		for(int x = 0, cnt = unlockedItems.Count; x < cnt; x++){
			items.Add(unlockedItems[x]);
		}

		for(int x = 0, cnt = lockedItems.Count; x < cnt; x++){
			items.Add(lockedItems[x]);
		}

		// Moves the equipped item to the top: with [A, B, C] and C equipped, the list becomes [C,
		// A, B]. The break is needed because RemoveAt and Insert change the list that is being
		// looped over.
		if(equippedItem != 0){
			for(int x = 0, cnt = items.Count; x < cnt; x++){
				Item item = items[x];

				if(item.id == equippedItem){
					items.RemoveAt(x);
					items.Insert(0, item);
					break;
				}
			}
		}

		for(int x = 0, cnt = items.Count; x < cnt; x++){
			Item item = items[x];
			Sprite sprite = null;
			
			// The sprite is loaded once and cached on item.image, so later Loads reuse it. If
			// Resources.Load finds nothing, the cache stays null, the load is tried again next
			// time, and the row gets a null sprite.
			if(item.image.cachedAsset == null){
				item.image.cachedAsset = Resources.Load<Sprite>(item.image.locationPath);
			}

			sprite = item.image.cachedAsset as Sprite;

			AddContent(item, sprite);
		}

		Show();
	}

	/// <summary>
	/// The checks run in order and each later match overrides an earlier one. An Unlockable item
	/// that is unlocked and also equipped ends in state 3, not 2.
	/// </summary>
	void AddContent(Item item, Sprite sprite){
		int state = 0;	//BUY
		
		if(item.paymentType == PaymentType.Free || item.isUnlocked){
			state = 1;	//EQUIP
		}
		
		if(equippedItem == item.id){
			state = 2;	//UNEQUIP
		}

		if(item.type == ItemType.Unlockable && item.isUnlocked){
			state = 3;  //UNLOCKED
		}

		GameObject go = contentPanel.Create();

		ItemScrollableContentInfo itemContent = go.GetComponent<ItemScrollableContentInfo>();
		itemContent.Clear();
		itemContent.item = item;

		//title
		string title = item.name;

		// A price is shown only in the buy state. Rows in every other state get empty price text.
		if(state == 0){
			if(item.paymentType == PaymentType.Cash){
				// Cash prices come from Purchaser as a localized string looked up by the product
				// id that Converteh gives for the item code.
				string value = CompleteProject.Purchaser.GetLocalizedPrice(Converteh(item.code));
				
				string toShow = string.Format("{0:#,##0.00}", value);
				itemContent.priceText.text = toShow;
			}else{
				// The "#,###" format shows 1500 as "1,500". A price of 0 shows as an empty string.
				itemContent.priceText.text = string.Format("{0:#,###}", item.price);
			}
		}else{
			itemContent.priceText.text = string.Empty;
		}

		
		itemContent.title.text = title;
		
		itemContent.image.sprite = sprite;
		itemContent.id = item.id.ToString();
		// Every row's click is routed back to OnItemClick on this menu.
		itemContent.onClick = OnItemClick;
		
		itemContent.stateButton.ChangeState(state);

		// Coin and gem prices use yellow and cyan with their currency icon. Everything else,
		// including cash and unlocked items, uses green with no icon.
		if(item.paymentType == PaymentType.Coin && !item.isUnlocked){
			itemContent.priceText.color = Color.yellow;
			itemContent.buyText.color = Color.yellow;
			itemContent.ShowCoinIcon();
		}else if(item.paymentType == PaymentType.Gem && !item.isUnlocked){
			itemContent.priceText.color = Color.cyan;
			itemContent.buyText.color = Color.cyan;
			itemContent.ShowGemIcon();
		}else{
			itemContent.priceText.color = Color.green;
			itemContent.buyText.color = Color.green;
			itemContent.HideCurrencyIcon();
		}

		itemsContentInfo.Add(itemContent);
	}

	public void Clear(){
		itemsContentInfo = new List<ItemScrollableContentInfo>();
		category = null;
		items.Clear();
		contentPanel.ClearContents();
		contentPanel.ResetPosition();
	}

	public void ShowCoinShop(){
		Hide();
		categoryMenu.LoadCoins();
	}

	public void ShowGemShop(){
		Hide();
		categoryMenu.LoadGems();
	}

	/// <summary>
	/// SingleItem and Unlockable items are marked unlocked and get a "New &lt;category&gt;
	/// Unlocked" header. Other types get "Purchased". The item id is then recorded in the user's
	/// unlock list for the category whose config reference matches.
	/// </summary>
	void UnlockItem(ItemScrollableContentInfo itemContentInfo){		
		Item item = itemContentInfo.item;

		if(item.type == ItemType.SingleItem || item.type == ItemType.Unlockable){
			item.isUnlocked = true;
			string header = "New " + category.name + " Unlocked";
			ModalPanel.Show(item.name, itemContentInfo.image.sprite, null, null, null, "OK", null, null, header, string.Empty);
		}else{
			ModalPanel.Show(item.name, itemContentInfo.image.sprite, null, null, null, "OK", null, null, "Purchased", string.Empty);
		}

		//ballItem
		if(category == categoryMenu.itemConfig.ballCategory){
			UserModel.instance.unlockedBallSurfaces.Unlock(item.id);
		}else if(category == categoryMenu.itemConfig.courtCategory){
			item.isUnlocked = true;
			UserModel.instance.unlockedCourtFloors.Unlock(item.id);
		}else if(category == categoryMenu.itemConfig.shoeCategory){
			item.isUnlocked = true;
			UserModel.instance.unlockedShoes.Unlock(item.id);
		}else if(category == categoryMenu.itemConfig.capeCategory){
			item.isUnlocked = true;
			UserModel.instance.unlockedCapes.Unlock(item.id);
		}
	}

	/// <summary>
	/// Has an effect only when the row's item is a SpecialItem. Each positive coin or gem amount
	/// shows its own modal, credits the balance and saves. Each unlock code is then added to the
	/// user's unlocked codes.
	/// </summary>
	void SpecialItemReward(ItemScrollableContentInfo itemContentInfo){
		SpecialItem item = itemContentInfo.item as SpecialItem;
		
		if(item != null){
			if(item.coins > 0){
				RewardModel reward = RewardConfig.instance.coinReward;
				string toShow = string.Format("{0:#,###}", item.coins);
				string message = "You have earned <color=yellow>" + toShow + " Coins!</color>";

				ModalPanel.Show(message, reward.image.LoadAsSprite(), null, null, null, "OK", null, null, string.Empty, "collect_coin");

				UserModel.instance.coins.Earn(item.coins);
				UserModel.instance.SaveLocal();
			}

			if(item.gems > 0){
				RewardModel reward = RewardConfig.instance.gemReward;
				string toShow = string.Format("{0:#,###}", item.gems);
				string message = "You have earned <color=cyan>" + toShow + " Gems!</color>";

				ModalPanel.Show(message, reward.image.LoadAsSprite(), null, null, null, "OK", null, null, string.Empty, "collect_gem");

				UserModel.instance.gems.Earn(item.gems);
				UserModel.instance.SaveLocal();
			}

			if(item.unlockCodes != null){
				for(int x = 0, cnt = item.unlockCodes.Count; x < cnt; x++){
					UserModel.instance.unlockedCodes.Unlock(item.unlockCodes[x]);
				}
			}
		}
	}

	/// <summary>
	/// Linear search that returns the first row whose item code matches, or null if none does.
	/// </summary>
	public ItemScrollableContentInfo GetContentInfoByCode(string code){
		for(int x = 0, cnt = itemsContentInfo.Count; x < cnt; x++){
			Debug.Log("item content " + itemsContentInfo[x]);
			Debug.Log("item content title " + itemsContentInfo[x].title);
			Debug.Log("item " + itemsContentInfo[x].item);
			if(itemsContentInfo[x].item.code == code){
				return itemsContentInfo[x];
			}
		}

		return null;
	}

	/// <summary>
	/// BuyItem charges nothing itself. OnItemClick spends the coins or gems before calling it. A
	/// null row is ignored.
	/// </summary>
	public void BuyItem(ItemScrollableContentInfo itemContentInfo){
		if(itemContentInfo == null){
			return;
		}
		AnalyticsManager.instance.BuyItem(itemContentInfo);

		// Only SingleItem and Unlockable rows are switched in place, to equip (1) or unlocked (3).
		// Other types keep their row unchanged.
		if(itemContentInfo.item.type == ItemType.SingleItem || itemContentInfo.item.type == ItemType.Unlockable){
			itemContentInfo.title.text = itemContentInfo.item.name;
			itemContentInfo.priceText.text = string.Empty;
			itemContentInfo.HideCurrencyIcon();
			if(itemContentInfo.item.type == ItemType.SingleItem){
				itemContentInfo.stateButton.ChangeState(1);
			}

			if(itemContentInfo.item.type == ItemType.Unlockable){
				itemContentInfo.stateButton.ChangeState(3);
			}
		}

		UnlockItem(itemContentInfo);
		SpecialItemReward(itemContentInfo);
		UserModel.instance.SaveLocal();
	}

	/// <summary>
	/// Maps an item code to a store product id. Any code not listed falls back to gemBundle1.
	/// </summary>
	public ShopProductID Converteh(string code)
	{
		switch (code)
		{
		case "gem1":
			return ShopProductID.gemBundle1;
		case "gem2":
			return ShopProductID.gemBundle2;
		case "gem3":
			return ShopProductID.gemBundle3;
		case "gem4":
			return ShopProductID.gemBundle4;
		case "gem5":
			return ShopProductID.gemBundle5;
		case "gem6":
			return ShopProductID.gemBundle6;
		case "gem7":
			return ShopProductID.gemBundle7;
		case "removeads":
			return ShopProductID.removeAds;
		}

		return ShopProductID.gemBundle1;
	}

	/// <summary>
	/// Dispatches on the row's current state. A state not handled here, such as 3, does nothing.
	/// </summary>
	public void OnItemClick(ScrollableContentInfo contentInfo){
		string id = contentInfo.id;
		ItemScrollableContentInfo content = contentInfo as ItemScrollableContentInfo;

		if(content.stateButton.currentState == 0){
			//Buy item
			if(content.item.paymentType == PaymentType.Coin){

				// Spend returns false when the balance is too low. The modal's YES button then
				// opens the coin shop through ShowCoinShop.
				if(UserModel.instance.coins.Spend((int)content.item.price)){
					BuyItem(content);
				}else{
					ModalPanel.Show("Not enough <color=yellow>COINS</color>. Get more?",
										null, ShowCoinShop, null, null, "YES", "NO", null, string.Empty, string.Empty);
				}
			}else if(content.item.paymentType == PaymentType.Gem){
				if(UserModel.instance.gems.Spend((int)content.item.price)){
					BuyItem(content);
				}else{
					ModalPanel.Show("Not enough <color=cyan>GEMS</color>. Get more?",
										null, ShowGemShop, null, null, "YES", "NO", null, string.Empty, string.Empty);
				}
			}else if(content.item.paymentType == PaymentType.Cash){
				storeMenu.BuyItemByCode(Converteh(content.item.code));
			}
		}else if(content.stateButton.currentState == 1){
			Item selectedItem = null;
			// The row id was set from item.id.ToString() in AddContent, so it parses back to the
			// same integer.
			int itemId = int.Parse(id);

			// The active id for a category is set only when the config lookup finds the item.
			if(category == categoryMenu.itemConfig.ballCategory){
				selectedItem = categoryMenu.itemConfig.GetBallSurfaceItem(itemId);
				if(selectedItem != null){
					UserModel.instance.activeBallSurfaceItemID = itemId;
				}
			}else if(category == categoryMenu.itemConfig.courtCategory){
				selectedItem = categoryMenu.itemConfig.GetCourtFloorItem(itemId);
				if(selectedItem != null){
					UserModel.instance.activeCourtFloorItemID = itemId;
				}
			}else if(category == categoryMenu.itemConfig.shoeCategory){
				selectedItem = categoryMenu.itemConfig.GetShoeItem(itemId);
				if(selectedItem != null){
					UserModel.instance.activeShoeItemID = itemId;
				}
			}else if(category == categoryMenu.itemConfig.capeCategory){
				selectedItem = categoryMenu.itemConfig.GetCapeItem(itemId);
				if(selectedItem != null){
					UserModel.instance.activeCapeItemID = itemId;
				}
			}

			// Switches any other row showing unequip back to equip, so that after this row is set
			// to 2 only one row in the menu shows unequip.
			ChangeItemsState(content, 2, 1);

			content.stateButton.ChangeState(2);

			BSStoreMenu.Instance().Back();

		}else if(content.stateButton.currentState == 2){
			// Unequipping sets the category's active id to 0, which is the same value used for no
			// equipped item.
			content.stateButton.ChangeState(1);

			if(category == categoryMenu.itemConfig.ballCategory){
				UserModel.instance.activeBallSurfaceItemID = 0;
			}else if(category == categoryMenu.itemConfig.courtCategory){
				UserModel.instance.activeCourtFloorItemID = 0;
			}else if(category == categoryMenu.itemConfig.shoeCategory){
				UserModel.instance.activeShoeItemID = 0;
			}else if(category == categoryMenu.itemConfig.capeCategory){
				UserModel.instance.activeCapeItemID = 0;
			}

			BSStoreMenu.Instance().Back();
		}
	}

	/// <summary>
	/// Moves every row in fromState to toState, except the given row. Rows in any other state are
	/// left alone.
	/// </summary>
	public void ChangeItemsState(ItemScrollableContentInfo excemptedContent, int fromState, int toState){
		for(int x = 0, cnt = itemsContentInfo.Count; x < cnt; x++){
			if(itemsContentInfo[x] != excemptedContent && itemsContentInfo[x].stateButton.currentState == fromState){
				itemsContentInfo[x].stateButton.ChangeState(toState);
			}
		}
	}
}
