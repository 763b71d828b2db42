// Parts of the menu hub and the match that work alone (menu extras, tour arrows, ads, screenshots, effects).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void ExtrasSet(GameObject hub, Transform canvas)
	{
	}

	static void MatchExtrasSet(Transform canvas)
	{
	}
}
