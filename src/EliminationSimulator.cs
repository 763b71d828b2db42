using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

#region SIMULATOR
/// <summary>
/// Drives the elimination stage on the component it sits on: records the player's result, advances
/// the round and switches to the eliminated window or the playoffs.
/// </summary>
public class EliminationSimulator : MonoBehaviour {

	//UI
	public GameObject playoffsScreen; 
	
	#region private
	//core
	[SerializeField]
	private EliminationLogic logic;

	//round details
	[SerializeField]
	private bool EliminationRoundOver; 
	
	//caches
	private Teams enemyThisRound;
	#endregion
	
	private void Init()
	{
		//prepare my teams
		logic.InitializeTeams();	
		UpdateCurrentStanding();
		
		//prepare my rounds
		PrepareRounds();
		
		//check if match info is out of sync
		MatchInfo tempMatchInfo = CampaignManager.instance.matchInfo;
		// A pending match result means the player has just finished a game, so it is applied
		// before anything else; clearing it stops the same result being applied again on the next
		// enable.
		if (tempMatchInfo != null) {
			StartMockBattle();
			CampaignManager.instance.matchInfo = null;
		}
	}
	
	#region Lifecycle
	public void OnEnable()
	{
		// Runs on every enable, so teams are rebuilt and any pending result is applied each time
		// this screen is shown.
		Init();
	}	
	#endregion

	private void PrepareRounds()
	{
		//build current match up
		List<CurrentBattle> battles = logic.CurrentMatchUp();
		UpdateCurrentStanding();


		//get my next opponent whom im playing currently
		GetMyEnemyThisRound();
	}

	/// <summary>
	/// Starts the mock battle.
	/// </summary>
	public void StartMockBattle()
	{
		//check if game over
		if (EliminationRoundOver == true) {
			return;
		}
		
		BSDebugger.Log("Round " + logic.currentRound);
			
		// Assumes a match result is set; a null matchInfo here throws on the next line.
		MatchInfo tempMatchInfo = CampaignManager.instance.matchInfo;
		int myScore = tempMatchInfo.teamAScore;
		int enemyScore = tempMatchInfo.teamBScore;
			
		//save match between me and the enemy for this round
		logic.UpdateMyBattle(enemyThisRound, myScore, enemyScore, logic.currentRound, true);
		
		//increment round
		logic.currentRound++;
		
		//check if round is available
		if (logic.CheckIfNewRoundAvailable() == true) {
			PrepareRounds();
		} else {
			//rewind the round so we'd be on the last round
			logic.currentRound --;
			UpdateCurrentStanding();
			EliminationRoundOver = true;
			
			//either show that you're eliminated or send you to the playoffs
			List<Teams> elimWinners = logic.ComputeEliminationResults();
			
			// A null winners list means the player did not qualify.
			if (elimWinners == null) {
				EliminationScreen uiScreen = this.GetComponent<EliminationScreen>();
				uiScreen.ShowEliminatedWindow();
			} else {
				//clear out match info so we can start a new match
				CampaignManager.instance.matchInfo = null;
				GoToPlayOffs();
			}
		}
	}

	private void GoToPlayOffs()
	{
		EliminationScreen uiScreen = this.GetComponent<EliminationScreen>();
		uiScreen.GoToPlayOffs();
	}
	
	#region UI Helper methods
	private void GetMyEnemyThisRound()
	{
		EliminationTeam enemyTeam = logic.GetMyEnemyThisRound();
		enemyThisRound = enemyTeam.team;
	}
	
	/// <summary>
	/// Refreshes each roster item's win/loss text, reorders items for the current round and moves
	/// the next-opponent marker.
	/// </summary>
	private void UpdateCurrentStanding()
	{
		Debug.Log("updating round robin items");

		EliminationScreen uiScreen = this.GetComponent<EliminationScreen>();
		foreach (EliminationTeam fteam in logic.elimTeams) {
			GameObject roundItem = uiScreen.GetRosterItem(fteam.team);
			// Teams without a roster item are skipped.
			if (roundItem == null) continue;
			EliminationsTeamItem item = roundItem.GetComponent<EliminationsTeamItem>();
			
			//update the current standing
			item.detailText.text = string.Format("W: {0} L: {1}", fteam.wins, fteam.lose);
		}

		GetComponent<EliminationScreen>().LoadProgressStats();
		List<Teams> list = logic.GetRoundMatchList();

		//update the position of a the each item
		uiScreen.ArrangeRosterItems(list, logic.currentRound);

		GetMyEnemyThisRound();

		uiScreen.PositionNextOpponent(enemyThisRound, logic.currentRound);
	}
	#endregion

	#region Public Properties
	public Teams EnemyThisRound
	{ get { return enemyThisRound; } }
	#endregion
}
#endregion
