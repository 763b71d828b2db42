// The quick team selection scene (Nemesis practice).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void QuickTeamSelectionScene()
	{
	}
}
