// The between-periods scene (quarterrecap): recap, halftime and final.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void QuarterRecapScene()
	{
	}
}
