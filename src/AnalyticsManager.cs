/*
 * Turns game events into one-line text records: the instance property creates one shared
 * AnalyticsManager on first use, each public method formats its arguments into a line, and Record
 * prefixes that line and writes it with Debug.Log.
 */
using UnityEngine;

/// <summary>
/// Records the game's analytics events. No analytics service is attached, so each event is logged
/// as one line.
/// </summary>
public class AnalyticsManager
{
	static AnalyticsManager _instance;
	public static AnalyticsManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new AnalyticsManager();
			}
			return _instance;
		}
	}

	void Record(string eventLine)
	{
		Debug.Log("Analytics: " + eventLine);
	}

	public void GetDeviceModel()
	{
		Record("GetDeviceModel " + Application.platform);
	}

	public void BuyItem(ItemScrollableContentInfo itemContentInfo)
	{
		// Reads item.id, so both the content info and its item must be set.
		Record("BuyItem " + itemContentInfo.item.id);
	}

	public void ScrollComplete(string adID, string adType, float duration)
	{
		// The duration is appended with default float formatting, which follows the current
		// culture.
		Record("ScrollComplete " + adID + " " + adType + " " + duration);
	}

	public void SingleTeamSelect(Teams team1, Teams team2)
	{
		Record("SingleTeamSelect " + team1 + " " + team2);
	}

	public void TeamSelect(string team1Player1, string team1Player2, string team2Player1, string team2Player2)
	{
		Record("TeamSelect " + team1Player1 + ", " + team1Player2 + " vs " + team2Player1 + ", " + team2Player2);
	}

	public void NemesisGame(string state)
	{
		Record("NemesisGame " + state);
	}

	public void RatingsTapped(string answer)
	{
		Record("RatingsTapped " + answer);
	}
}
