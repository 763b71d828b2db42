// The versus screen of the menu hub (ScreenTest): team rosters, player portraits, player list, tutorial.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void VersusSet(VersusScreen versus, Transform canvas)
	{
	}
}
