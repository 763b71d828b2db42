// the store (categories, items, popups).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void StoreSet(GameObject hub, Transform canvas)
	{
	}
}
