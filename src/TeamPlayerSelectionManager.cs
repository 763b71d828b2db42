/*
 * Keeps the two chosen teams and two players for each team in one lazily created instance that
 * survives scene loads. Setting any player, directly or through SetTeam1 or SetTeam2, raises that
 * slot's change event with the new value, even when it is unchanged or null. Teams raise no event,
 * and Team1 and Team2 can only be changed through those two setters.
 */
using UnityEngine;
using System;

public class TeamPlayerSelectionManager : MonoBehaviour {
	private static TeamPlayerSelectionManager _instance;

	public static TeamPlayerSelectionManager Instance{
		get{
			// No Init runs here, so all teams and players start as null.
			if (_instance == null) {
				GameObject container = new GameObject("TeamPlayerSelectionManager");  
				_instance = container.AddComponent<TeamPlayerSelectionManager>();
				
				DontDestroyOnLoad(container); 
			}
			
			return _instance;
		}
	}

	BasketballTeam team1;
	BasketballTeam team2;
	BasketPlayer team1Player1;
	BasketPlayer team1Player2;
	BasketPlayer team2Player1;
	BasketPlayer team2Player2;

	public event Action<BasketPlayer> onTeam1Player1Changed;
	public event Action<BasketPlayer> onTeam1Player2Changed;
	public event Action<BasketPlayer> onTeam2Player1Changed;
	public event Action<BasketPlayer> onTeam2Player2Changed;

	public void SetTeam1(BasketballTeam team, BasketPlayer player1, BasketPlayer player2){
		team1 = team;
		// The team is stored before the players, so handlers of the player events already see the
		// new Team1.
		Team1Player1 = player1;
		Team1Player2 = player2;
	}

	public void SetTeam2(BasketballTeam team, BasketPlayer player1, BasketPlayer player2){
		team2 = team;
		Team2Player1 = player1;
		Team2Player2 = player2;
	}

	public BasketPlayer Team1Player1{
		get { return team1Player1; }
		set {
			team1Player1 = value;
			if (onTeam1Player1Changed != null) onTeam1Player1Changed(value);
		}
	}

	public BasketPlayer Team1Player2{
		get { return team1Player2; }
		set {
			team1Player2 = value;
			if (onTeam1Player2Changed != null) onTeam1Player2Changed(value);
		}
	}

	public BasketPlayer Team2Player1{
		get { return team2Player1; }
		set {
			team2Player1 = value;
			if (onTeam2Player1Changed != null) onTeam2Player1Changed(value);
		}
	}

	public BasketPlayer Team2Player2{
		get { return team2Player2; }
		set {
			team2Player2 = value;
			if (onTeam2Player2Changed != null) onTeam2Player2Changed(value);
		}
	}

	public BasketballTeam Team1{
		get { return team1; }
	}

	public BasketballTeam Team2{
		get { return team2; }
	}
}
