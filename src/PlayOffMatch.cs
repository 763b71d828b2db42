/*
 * Shows one playoff pairing on two team panels. Init reads the assigned roundBracket to load each
 * team's logo and a win/loss line, then shows the logos and detail boxes in place of the question
 * marks. Clear drops the bracket and hides everything again. roundBracket must be set before Init,
 * because every loader reads it.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
public class PlayOffMatch : MonoBehaviour {
    public TeamConfig teamConfig;
    public RoundBracket roundBracket {
		get;
		set;
	}

	public EliminationsTeamItem teamA;
	public EliminationsTeamItem teamB;

	public void Init(){
		LoadTeamLogo ();
		LoadTeamStats ();

		ShowContents ();
	}

	public void Clear(){
		roundBracket = null;
		ShowContents (false);
		teamA.fadePanel.gameObject.SetActive (false);
		teamB.fadePanel.gameObject.SetActive (false);
	}

	void LoadTeamLogo(){
		LoadLogo (teamA, roundBracket.teamA);
		LoadLogo (teamB, roundBracket.teamB);
	}

	void LoadLogo(EliminationsTeamItem item, Teams team){
		teamConfig = TeamConfig.LoadResources ();
		BasketballTeam logoTeam = teamConfig.GetTeam (team);
		string logoLocation = logoTeam.logoLocation;
		
		item.teamImage.sprite = Resources.Load<Sprite>(logoLocation);
	}

	void LoadTeamStats(){
		// Each team's losses are the other team's wins, so team B gets the counts swapped: bracket
		// wins 3 and 1 give "W:3 L:1" for A and "W:1 L:3" for B.
		LoadStats (teamA, roundBracket.teamAWins, roundBracket.teamBWins);
		LoadStats (teamB, roundBracket.teamBWins, roundBracket.teamAWins);
	}

	void LoadStats(EliminationsTeamItem item, int wins, int enemyWins){
		item.detailText.text = string.Format ("W:{0} L:{1}", wins, enemyWins);

		// The trailing team gets its fade overlay unless the status is Draw, and equal counts fade
		// neither team. Nothing here turns the overlay off except Clear.
		if (roundBracket.status != WinStatus.Draw) {
			if(wins < enemyWins){
				item.fadePanel.gameObject.SetActive (true);
			}
		}
	}

	void ShowContents(bool willShow = true){
		ShowContent (teamA, willShow);
		ShowContent (teamB, willShow);
	}

	void ShowContent(EliminationsTeamItem item, bool willShow = true){
		item.teamImage.gameObject.SetActive (willShow);
		item.detailBox.SetActive (willShow);
		item.questionMark.SetActive (!willShow);
	}
}
