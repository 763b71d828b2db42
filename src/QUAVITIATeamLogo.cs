/*
 * Drives one team's logo carousel. It resolves a default team, places a HorizontalScrollSnap on
 * that team's index, and wires drag, drag-end and lerp-done callbacks. Those callbacks swap the
 * team, reload both player portraits, refresh the roster highlights and the other side's roster,
 * and announce the team name. Init must run before InitTeamLogo, because InitTeamLogo reads
 * currentTeam.TeamID. The chosen team and both portraits' players go to TeamPlayerSelectionManager
 * as team 1 or team 2, according to teamNumber.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class QUAVITIATeamLogo : MonoBehaviour {

	TeamConfig teamConfig;
	List<BasketballTeam> teams;
	BasketballTeam currentTeam;
	int teamIndex;
	public int teamNumber;
	public QUAVITIATeamLogo otherTeam;
	public QUAVITIATeamPlayer player1;
	public QUAVITIATeamPlayer player2;
	public Teams defaultTeam;

	public bool isStarting;
	public bool isGeneratedRandom;

	public Teams lastTeamSelected;
	

	/// <summary>
	/// Resolves defaultTeam from the TeamConfig asset at Teams/Teams. isStarting makes the next
	/// InitTeamLogo do a full first load of the portraits.
	/// </summary>
	public void Init()
	{		
		TeamConfig config = Resources.Load ("Teams/Teams") as TeamConfig;
		currentTeam = config.GetTeam (defaultTeam);
		isStarting = true;
	}

	public void InitTeamLogo(List<BasketballTeam> teams)
	{
		this.teams = teams;
		
		// GetIndexByTeam returns 0 when the team is absent, so an unknown default falls back to
		// the first list entry.
		teamIndex = GetIndexByTeam (currentTeam.TeamID);
		currentTeam = teams [teamIndex];
		
		HorizontalScrollSnap scrollSnap = GetComponent<HorizontalScrollSnap> ();
		scrollSnap.setScreen(teamIndex+1);

		FadeInFadeOutAnim player1fade = player1.GetComponent<FadeInFadeOutAnim> ();
		FadeInFadeOutAnim player2fade = player2.GetComponent<FadeInFadeOutAnim> ();

		TeamRosterController teamRosterController = GetComponent<TeamRosterController> ();
		TeamRosterController otherTeamRosterController = otherTeam.GetComponent<TeamRosterController> ();
		scrollSnap.OnDragEndAction = () => {
			teamIndex = scrollSnap.getScreenIndex();
			
			// Clamps the screen index into 0..Screens-1 before indexing teams; for example,
			// Screens 12 and index 12 gives 11. The teams list must have at least Screens entries.
			if (teamIndex >= scrollSnap.Screens) {
				teamIndex = (scrollSnap.Screens-1);	
			}	
			else if(teamIndex < 0){
				teamIndex = 0;	
			}

			// Landing back on the same team only re-shows the hidden portraits. Players, selection
			// and the other roster are left as they were.
			if (currentTeam == teams [teamIndex]) {
				player1fade.Show();
				player2fade.Show();
				return; 
			}

			currentTeam = teams [teamIndex];

			// Both portraits reload for the new team before SetTeamPlayers reads their
			// CurrentPlayer. In the reverse order the manager would store the previous team's
			// players.
			player1.TeamChanged (currentTeam.TeamID);
			player2.TeamChanged (currentTeam.TeamID);
			SetTeamPlayers();

			otherTeamRosterController.InitTeamRoster();
			
			player1fade.Show();
			player2fade.Show();
		};

		// Runs when the snap animation settles. The sound plays only when the settled team differs
		// from lastTeamSelected, so repeated settles on one team stay silent.
		scrollSnap.OnLerpDoneAction = () => {
			teamRosterController.InitTeamRoster();
			teamRosterController.ChangeAlpha(teamIndex,false);

			Debug.Log("last team " + lastTeamSelected.ToString() + " current team "+currentTeam.TeamID.ToString());
			if(lastTeamSelected != currentTeam.TeamID)
			{
				lastTeamSelected = currentTeam.TeamID;
				PlaySound();
			}
		};


		// While dragging, the roster highlight is reset with index 0 and the portraits are hidden
		// until drag-end shows them again.
		scrollSnap.OnDragAction = () => {
			teamRosterController.ChangeAlpha(0,true);
			player1fade.Hide();
			player2fade.Hide();
		};

		// Only the first call after Init loads players. The later calls pass isSameTeam true,
		// which makes TeamChanged return at once, so re-init keeps the existing picks.
		if(isStarting)
		{
			player1.TeamChanged (currentTeam.TeamID,false,false);
			player2.TeamChanged (currentTeam.TeamID,false,false);
			isStarting = false;
		}
		player1.TeamChanged (currentTeam.TeamID,false,true);
		player2.TeamChanged (currentTeam.TeamID,false,true);

		teamRosterController.ChangeAlpha(teamIndex,false);
		SetTeamPlayers();

	}

	/// <summary>
	/// Unlike the lerp callback, this neither checks nor updates lastTeamSelected.
	/// </summary>
	public void PlaySound()
	{
		string teamGroupName = GetTeamGroupName(currentTeam.TeamID);
		StartCoroutine (PlayMatchup (teamGroupName));
	}

	/// <summary>
	/// Same mapping as QUAVITIATeamAnnouncer.GetTeamGroupName. An unlisted team yields an empty
	/// name.
	/// </summary>
	public string GetTeamGroupName(Teams team)
	{
		string groupName = string.Empty;
		switch (team) {
		case Teams.Alaska:
			groupName = "teamname_alaska";
			break;
		case Teams.BarakoBull:
			groupName = "teamname_barakobull";
			break;
		case Teams.Blackwater:
			groupName = "teamname_blackwater";
			break;
		case Teams.GlobalPort:
			groupName = "teamname_globalport";
			break;
		case Teams.Kia:
			groupName = "teamname_kia_carnival";
			break;
		case Teams.Meralco:
			groupName = "teamname_meralco";
			break;
		case Teams.NLEX:
			groupName = "teamname_NLEX";
			break;
		case Teams.Purefoods:
			groupName = "teamname_purefoods";
			break;
		case Teams.RainOrShine:
			groupName = "teamname_rainorshine";
			break;
		case Teams.SanMiguel:
			groupName = "teamname_sanmiguel";
			break;
		case Teams.TalkNText:
			groupName = "teamname_tnt";
			break;
		case Teams.Ginebra:
			groupName = "teamname_ginebra";
			break;
		case Teams.Gilas1:
			groupName = "teamname_gilas";
			break;
		case Teams.Gilas2:
			groupName = "teamname_gilas2";
			break;
		case Teams.Gilas3:
			groupName = "teamname_gilas3";
			break;
		case Teams.Gilas4:
			groupName = "teamname_gilas4";
			break;
		case Teams.North2015:
			groupName = "teamname_allstarsnorth";
			break;
		case Teams.South2015:
			groupName = "teamname_allstarssouth";
			break;
		case Teams.North2016:
			groupName = "teamname_allstarsnorth2016";
			break;
		case Teams.South2016:
			groupName = "teamname_allstarssouth2016";
			break;
		}
		return groupName;
	}

	IEnumerator PlayMatchup(string team)
	{
		yield return StartCoroutine( MasterAudio.PlaySoundAndWaitUntilFinished(team , 1) );
	}


	/// <summary>
	/// Returns the index of the first match, or 0 when nothing matches or the list is empty.
	/// </summary>
	int GetIndexByTeam(Teams team)
	{
		int tempIndex = 0;

		for (int i = 0; i < teams.Count; i++) {
			BasketballTeam tempTeam = teams [i];
			
			if (tempTeam.TeamID == team) {
				tempIndex = i;
				break;
			}
		}
		return tempIndex;
	}

	void SetTeamPlayers()
	{

		// A teamNumber other than 1 or 2 writes nothing to the manager.
		if(teamNumber == 1)
		{
			TeamPlayerSelectionManager.Instance.SetTeam1 (currentTeam,player1.CurrentPlayer,player2.CurrentPlayer);
		} else if(teamNumber == 2)
		{
			TeamPlayerSelectionManager.Instance.SetTeam2 (currentTeam,player1.CurrentPlayer,player2.CurrentPlayer);
		}
		
	}

	#region getter and setters
	public int TeamIndex{
		get{
			return teamIndex;
		}
	}

	public BasketballTeam CurrentTeam{
		get{ 
			return currentTeam;
		}
		set{
			currentTeam = value;
		}
	}
	#endregion

	public void SetStarterTeam(Teams team)
	{
		defaultTeam = team;
	}

	public void InitTeamRosterController()
	{
		TeamRosterController teamRosterController = GetComponent<TeamRosterController>();
		teamRosterController.InitTeamRoster();
	}
}
