/*
 * Holds Inspector references for a halftime or final recap screen: one logo for each of the two
 * phases, an ad image, and for the home and away sides their logo, scores, per-quarter scores, MVP
 * image, team name, a player name, and text fields for that player's stat line.
 */
using UnityEngine;
using UnityEngine.UI;

public class HalfTimeFinalRecap : MonoBehaviour
{
	public GameObject HalftimeLogo;
	public GameObject FinalLogo;

	public Image homeLogo;
	public Image awayLogo;

	public Text homeScore;
	public Text awayScore;

	public Image homeMVP;
	public Image awayMVP;

	public Text[] homeQuarterScores;
	public Text[] awayQuarterScores;

	public Text homeName;
	public Text awayName;

	public Text homeTotalScore;
	public Text awayTotalScore;

	public Image ads;

	public Text homePlayerName;
	public Text awayPlayerName;

	public Text homeFGs;
	public Text home3pts;
	public Text homeDunks;
	public Text homePTS;
	public Text homeAssist;
	public Text homeSteal;
	public Text homeBlocks;
	public Text homeRebound;

	public Text awayFGs;
	public Text away3pts;
	public Text awayDunks;
	public Text awayPTS;
	public Text awayAssist;
	public Text awaySteal;
	public Text awayBlocks;
	public Text awayRebound;

	public void OnFacebookClick ()
	{
	}

	public void OnContinue ()
	{
	}

	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
}
