// the campaign screens of the menu hub.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void CampaignSet(CampaignScreen campaign, Transform canvas)
	{
	}
}
