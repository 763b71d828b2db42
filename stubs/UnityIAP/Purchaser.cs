// Stand-in for the Unity IAP "Purchaser" script (Unity Technologies, as the game modified it): no billing here: every purchase fails unpaid and prices are unknown; only a test's own Purchaser.TestCompleteNextPurchase completes one purchase, which then runs the game's own store grant.
using System;
using System.Reflection;
using UnityEngine;

namespace CompleteProject
{
	public enum ShopProductID { gemBundle1, gemBundle2, gemBundle3, gemBundle4, gemBundle5, gemBundle6, gemBundle7, removeAds }

	public class Purchaser : MonoBehaviour
	{
		/// <summary>Test hook, set only by a test: the next purchase is paid; it is used up by that purchase.</summary>
		public static bool TestCompleteNextPurchase;

		static Purchaser instance;

		public static Purchaser Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("Purchaser");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<Purchaser>();
				}
				return instance;
			}
		}

		/// <summary>The store's price text; the store is not reachable, so the price is unknown.</summary>
		public static string GetLocalizedPrice(ShopProductID productId)
		{
			return "N/A";
		}

		public void BuyConsumable(ShopProductID productId)
		{
			if (!TestCompleteNextPurchase)
			{
				Debug.Log("Purchaser: purchase of " + productId + " failed: no billing here (unpaid)");
				return;
			}
			TestCompleteNextPurchase = false;
			Debug.Log("Purchaser: purchase of " + productId + " completed (test)");
			if (productId == ShopProductID.removeAds)
			{
				PlayerPrefs.SetInt("removeAds", 1);
				PlayerPrefs.Save();
			}
			GrantInStore(productId.ToString().Replace("gemBundle", "gem").ToLowerInvariant());
		}

		// The purchase callback hands the bought item to the game's store, as the game's script did:
		// BSStoreMenu.Instance().itemMenu.BuyItem(itemMenu.GetContentInfoByCode(code)), code "gem1".."gem7" or "removeads".
		// The game is another assembly, so its members are reached by name.
		static void GrantInStore(string code)
		{
			Type storeType = null;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				storeType = assembly.GetType("BSStoreMenu");
				if (storeType != null) break;
			}
			UnityEngine.Object store = storeType == null ? null : storeType.GetMethod("Instance").Invoke(null, null) as UnityEngine.Object;
			if (store == null)
			{
				Debug.Log("Purchaser: no store open to grant " + code);
				return;
			}
			object itemMenu = storeType.GetField("itemMenu").GetValue(store);
			object row = itemMenu.GetType().GetMethod("GetContentInfoByCode").Invoke(itemMenu, new object[] { code });
			itemMenu.GetType().GetMethod("BuyItem").Invoke(itemMenu, new object[] { row });
		}
	}
}
