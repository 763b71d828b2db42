// The time-out scene (TimeOutScene): scores, clocks and the lineup with its avatars.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void TimeOutScene()
	{
	}
}
