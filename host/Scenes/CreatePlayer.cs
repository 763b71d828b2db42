// The Create My Player scenes: CreateMyPlayer, PlayerCreationCaptureMain, PlayerCreationCaptureExpression, PlayerPersonalizeView.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void CreateMyPlayer()
	{
	}

	static void PlayerCreationCaptureMain()
	{
	}

	static void PlayerCreationCaptureExpression()
	{
	}

	static void PlayerPersonalizeView()
	{
	}
}
