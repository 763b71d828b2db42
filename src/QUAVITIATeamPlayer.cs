/*
 * Drives one portrait of a two-player team slot. It loads the team's players from the PlayerConfig
 * asset, picks a starter whose index differs from the paired otherPortrait's, and updates the
 * sprite, name label and stat list. Starters come from one of three places: picks saved in
 * TeamPlayerSelectionManager (optionally replaced by a random pair), active players for the
 * current mode or conference, or the configured starters. ChangePlayer cycles through the list and
 * skips the paired index. Assigning CurrentPlayer writes the pick into the manager slot chosen by
 * teamPlayer. TeamChanged is the usual entry point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QUAVITIATeamPlayer : MonoBehaviour {

	PlayerConfig playerConfig;
	List<BasketPlayer> basketplayers;
	BasketPlayer currentPlayer;
	
	int playerCount;
	int playerIndex;
	public QUAVITIATeamPlayer otherPortrait;

	public QUAVITIAPlayerDetails details;

	public PlayerRosterContoller controller;

	public int teamPlayer;
	public bool isUsingPreviousPlayer;
	public bool isRandomPlayer;
	Teams selectedTeam;
	public QUAVITIARosterStatList statList;

	public Text txtName;

	public void Awake()
	{
		playerConfig = Resources.Load ("Players/Players") as PlayerConfig;
		// -1 marks "no selection", which never equals a real list index when the paired portrait
		// compares against it.
		playerIndex = -1;
	}

	public void SetPlayerList(Teams teamID,bool isInQuarterScreen)
	{
		// Reloads the config if Awake has not run yet. It then fills basketplayers and
		// playerCount, which ChangePlayer cycles over.
		if(playerConfig == null)
		{
			Debug.Log("player config is null.fuck that shit!!");
			playerConfig = Resources.Load ("Players/Players") as PlayerConfig;
		}
										
		basketplayers = playerConfig.GetPlayersOfTeam(teamID);
		playerCount = basketplayers.Count;
		
		SetStarterPlayer(teamID, isInQuarterScreen, isRandomPlayer);
	}



	public void SetStarterPlayer(Teams teamID,bool isInQuarterScreen, bool isRandom)
	{
		List<BasketPlayer> starter = new List<BasketPlayer>();
		// For saved picks, the team is matched against the manager's Team1. Any other teamID reads
		// Team2's players, and isRandom then replaces both picks.
		if(isInQuarterScreen || isUsingPreviousPlayer)
		{
			Debug.Log("using previous players");
			starter = new List<BasketPlayer>();
			TeamPlayerSelectionManager teammanager = TeamPlayerSelectionManager.Instance;
			if(teammanager.Team1.TeamID == teamID)
			{
				starter.Add(teammanager.Team1Player1);
				starter.Add(teammanager.Team1Player2);
			}
			else{
				starter.Add(teammanager.Team2Player1);
				starter.Add(teammanager.Team2Player2);
			}

			if(isRandom){
				starter = GetRandomStarterList();
				Debug.Log("random players");
			}
			

		} else{
			List<BasketPlayer> playerlist = null;
			
			if(ScreenManagerSingleton.Instance.isOnCampaignMode)
			{
				ConferenceData conferenceData = CampaignManager.instance.GetCurrentConferenceData();
				if(conferenceData!=null)
				{
					playerlist = playerConfig.GetActivePlayersOfTeamInConference(teamID,conferenceData.conference);
				}
			} else{
				
				playerlist = playerConfig.GetActivePlayersOfTeam(teamID);
			}
			
			
			
			// Without a conference in campaign mode, playerlist stays null and the configured
			// starters are used instead.
			if(playerlist!=null)
			{	
				playerlist.Shuffle();
				starter = playerlist;
			}
			else{
				Debug.Log("use default players");
				starter = playerConfig.GetStarters(teamID);
			}
		}
		

		// At this point the starter list must hold at least two entries, because both are read for
		// logging.
		Debug.Log("starter list 0 " + starter[0].firstName);
		Debug.Log("starter list 1 " + starter[1].firstName);

		// Takes the first candidate whose index differs from the paired portrait's; for example,
		// other at 3 and candidates at 3 then 5 gives 5. playerIndex also moves on skipped
		// candidates. Each candidate must exist in basketplayers, since a FindIndex result of -1
		// cannot be used as an index.
		for(int i=0; i<starter.Count; i++)
		{
			BasketPlayer player = starter[i];

			int index = FindPlayerIndex(basketplayers,player);

			BasketPlayer newPlayer = basketplayers[index];
			playerIndex = index;

			if(otherPortrait.GetPlayerIndex() == index){
				continue;
			}

			currentPlayer = newPlayer;
			break;
		}

		SetPortrait();
		SetName();
	}

	/// <summary>
	/// Candidates are unlocked players that are not either portrait's current player; in campaign
	/// mode they must also be active in the current conference. Two distinct indices need at least
	/// two candidates.
	/// </summary>
	List<BasketPlayer> GetRandomStarterList()
	{
		List<BasketPlayer> tempPlayers = new List<BasketPlayer>();
		for(int j =0; j < basketplayers.Count; j++)
		{
			BasketPlayer player = basketplayers[j];

			if(player.isLockedByDefault)
				continue;

			if(ScreenManagerSingleton.Instance.isOnCampaignMode)
			{
				ConferenceData conferenceData = CampaignManager.instance.GetCurrentConferenceData();
				if(conferenceData!=null)
				{
					if(!playerConfig.IsActiveConference(conferenceData.conference,player.activeConferences))
						continue;
				}
			}

			if(otherPortrait.CurrentPlayer != null && otherPortrait.CurrentPlayer.currentIndex == player.currentIndex)
			{
				continue;
			}

			if(CurrentPlayer != null && player.currentIndex == CurrentPlayer.currentIndex)
			{
				continue;
			}

			tempPlayers.Add(player);
		}

		List<BasketPlayer> starter = new List<BasketPlayer>();
		
		
		// Random.Range with int arguments excludes the maximum, so both indices fall in
		// 0..Count-1.
		int index1 = UnityEngine.Random.Range(0,tempPlayers.Count);
		int index2 = UnityEngine.Random.Range(0,tempPlayers.Count);
		while(index1 == index2){
			index2 = UnityEngine.Random.Range(0,tempPlayers.Count);
		}
		BasketPlayer player1 = tempPlayers[index1];
		BasketPlayer player2 = tempPlayers[index2];

		starter.Add(player1);
		starter.Add(player2);

		return starter;
	}

	public int FindPlayerIndex(List<BasketPlayer> basketplayers,BasketPlayer player)
	{
		return basketplayers.FindIndex (p => p.currentIndex == player.currentIndex);
	}

	/// <summary>
	/// With zero or one player, the portrait is cleared. Otherwise the index advances with
	/// wraparound and skips the paired index; for example, count 4, index 3, other at 0 gives 1.
	/// Only the portrait is refreshed; the name label and manager slot are not.
	/// </summary>
	public void ChangePlayer()
	{
		if(playerCount <= 1)
		{
			currentPlayer = null;
		}
		else{
			playerIndex++;
			if(playerIndex >= playerCount)
			{
				playerIndex = 0;
			}

			while(playerIndex == otherPortrait.GetPlayerIndex())
			{
				playerIndex++;
				if(playerIndex >= playerCount)
				{
					playerIndex = 0;
				}
			}

			currentPlayer = basketplayers[playerIndex];
		}
		
		SetPortrait();
	}

	public void SetDetails()
	{
		if(currentPlayer != null)
		{
			details.name.text = currentPlayer.firstName + " " + currentPlayer.lastName;
			details.speed.text = currentPlayer.speed.ToString();
			details.threePt.text = currentPlayer.threePoints.ToString();
			details.dunk.text = currentPlayer.dunk.ToString();
			details.pass.text = currentPlayer.pass.ToString();
			details.drible.text = currentPlayer.dribble.ToString();
			details.steal.text = currentPlayer.steal.ToString();
			details.block.text = currentPlayer.block.ToString();
			// The clutch field receives the jersey number for selectedTeam.
			details.clutch.text = currentPlayer.getTeamPlayerData(selectedTeam).jerseyNumber.ToString();
		}
		else{
			details.name.text = "-";
			details.speed.text = "-";
			details.threePt.text = "-";
			details.dunk.text = "-";
			details.pass.text = "-";
			details.drible.text = "-";
			details.steal.text = "-";
			details.block.text = "-";
			details.clutch.text = "-";
		}
	}

	public void SetPortrait()
	{
		 
		string portraitLocation = string.Empty;
		if(currentPlayer != null){
			portraitLocation = currentPlayer.getTeamPlayerData(selectedTeam).portraitLocation;
			UpdateStats();
		}

		Image image = GetComponent<Image>();

		Sprite portrait = Resources.Load<Sprite>(portraitLocation);
		
		image.sprite = portrait;
		image.sprite = portrait;

		// A missing or unloadable portrait path falls back to portraits/defaultpic.
		if(portrait == null)
		{
			Sprite defaultpic = Resources.Load<Sprite>("portraits/defaultpic");
			image.sprite = defaultpic;
		}

		if(GetComponent<FadeInFadeOutAnim>())
		{
			GetComponent<FadeInFadeOutAnim>().Show();
		}
		if(GetComponent<RectAcceleration>())
		{
			GetComponent<RectAcceleration>().Pop();
		}
	}

	/// <summary>
	/// When isSameTeam is true, the current player and index are kept. Otherwise both are cleared
	/// so starter selection begins fresh.
	/// </summary>
	public void TeamChanged(Teams teamID,bool isInQuarterScreen = false,bool isSameTeam = false)
	{
		if(isSameTeam){
			return;
		}
		playerIndex = -1;
		currentPlayer = null;
		selectedTeam = teamID;
		
		SetPlayerList (teamID, isInQuarterScreen);
	}

	public int GetPlayerIndex()
	{
		return playerIndex;
	}

	public List<BasketPlayer> GetStarters(Teams teamID)
	{
		return playerConfig.GetStarters (teamID);
	}

	/// <summary>
	/// Slots 1 and 2 fill team 1 and slots 3 and 4 fill team 2; any other value writes nothing.
	/// </summary>
	public void SetTeamPlayer()
	{
		switch(teamPlayer)
		{
			case 1:
			SetTeam1Player1 ();
			break;
			case 2:
			SetTeam1Player2();
			break;
			case 3:
			SetTeam2Player1();
			break;
			case 4:
			SetTeam2Player2();
			break;
		}
	}
	public void SetTeam1Player1()
	{
		TeamPlayerSelectionManager.Instance.Team1Player1 = currentPlayer;
	}

	public void SetTeam1Player2()
	{
		TeamPlayerSelectionManager.Instance.Team1Player2 = currentPlayer;
	}

	public void SetTeam2Player1()
	{
		TeamPlayerSelectionManager.Instance.Team2Player1 = currentPlayer;
	}

	public void SetTeam2Player2()
	{
		TeamPlayerSelectionManager.Instance.Team2Player2 = currentPlayer;
	}

	public void UpdateStats()
	{
		TeamStatsTracker teamStats;
		// Slots 1 and 2 read teamAStats and all others read teamBStats. statList receives null
		// when there is no player or no tracker.
		if(teamPlayer == 1||teamPlayer == 2)
		{
			teamStats = BSGameManager.teamAStats;
		}
		else{
			teamStats = BSGameManager.teamBStats;
		}

		PlayerStatsTracker playerStats = null;
		if(currentPlayer != null && teamStats != null){
			playerStats  = teamStats.GetPlayerStats(currentPlayer.currentIndex);
		}
		
		if(statList != null)
		{
			statList.UpdateStat(playerStats);
		}
	}

	/// <summary>
	/// Assigning here also updates the label, the manager slot and the portrait. SetStarterPlayer
	/// and ChangePlayer instead write the field directly.
	/// </summary>
	public BasketPlayer CurrentPlayer{
		get
		{
			return currentPlayer;
		}
		set
		{
			currentPlayer = value;
			SetName();
			SetTeamPlayer();
			SetPortrait();
		}
	}

	public void Clicked()
	{	
		if(ScreenManagerSingleton.Instance.isOnCampaignMode){
			// In campaign mode, slots 3 and up only hide the roster picker.
			if(teamPlayer >=3)
			{
				controller.HidePlayerRoster();
				return;
			}
		}
		Debug.Log(transform.parent.name);
		// Both portraits stop reusing saved picks before the picker opens for selectedTeam.
		isUsingPreviousPlayer = false;
		otherPortrait.isUsingPreviousPlayer = false;
		controller.IntantiatePlayerRosters(this,selectedTeam);
	}

	void SetName()
	{
		// Only the label is checked for null; currentPlayer must be non-null here.
		if(txtName != null)
		{
			txtName.text = currentPlayer.firstName+"\n"+currentPlayer.lastName;
		}
	}
}
