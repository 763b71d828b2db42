// the settings panel (menu and match).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static SettingsPanel SettingsSet(Transform canvas)
	{
		return null;
	}
}
