// The trophy room scene (TrophiesMain).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void TrophiesMain()
	{
	}
}
