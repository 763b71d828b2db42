// The debug menu panel of the match scene (BSDebuggerMenu).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void DebugMenuSet(Transform canvas)
	{
	}
}
