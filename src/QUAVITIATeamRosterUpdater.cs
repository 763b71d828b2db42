/*
 * Drives one side of a two-sided team picker built on UIScrollSnap, linked to the other side
 * through otherUpdater. Each side hides the other side's team from its own list. When the scroll
 * settles on a new team, it reloads both portraits, stores the team and players in
 * TeamPlayerSelectionManager, and rebuilds the other side's list. It then announces the team name.
 * SetDefaultTeam runs in OnEnable and again at the end of Start.
 */
using UnityEngine;

public class QUAVITIATeamRosterUpdater : MonoBehaviour {

	public QUAVITIATeamRosterUpdater otherUpdater;
	public bool isRandomTeamStarter;
	public Teams defaultTeam;
	
	public enum TeamNumber{
		Team1,
		Team2
	}

	public TeamNumber teamNumber;
	public QUAVITIATeamPlayer player1;
	public QUAVITIATeamPlayer player2;

	/// <summary>
	/// Starts at defaultTeam, so a first settle onto the default only re-shows the portraits.
	/// </summary>
	private Teams lastTeamSelected;

	public void Start()
	{
		UIScrollSnap scrollSnap = GetComponent<UIScrollSnap>();
		FadeInFadeOutAnim player1fade = player1.GetComponent<FadeInFadeOutAnim> ();
		FadeInFadeOutAnim player2fade = player2.GetComponent<FadeInFadeOutAnim> ();
		QUAVITIATeamAnnouncer teamAnnouncer = GetComponent<QUAVITIATeamAnnouncer>();

		QUAVITIATeamRosterController controller = GetComponent<QUAVITIATeamRosterController>();

		lastTeamSelected = defaultTeam;

		scrollSnap.OnLerpDoneAction += () => {
			BasketballTeam basketTeam = controller.GetCurrentTeamSelected("OnLerpDoneAction");

			if(lastTeamSelected == basketTeam.TeamID){
				lastTeamSelected = basketTeam.TeamID;
				player1fade.Show();
				player2fade.Show();
				return;
			}
			else{
				lastTeamSelected = basketTeam.TeamID;
			}
			// Portraits reload first so SetTeamPlayers stores the new players. The other side
			// rebuilds afterwards, reading this side's new selection to hide it.
			TeamChanged(basketTeam.TeamID);
			SetTeamPlayers();
			UpdateOtherUpdater();

			teamAnnouncer.PlaySound(basketTeam.TeamID);
			player1fade.Show();
			player2fade.Show();
			player1.isUsingPreviousPlayer = false;
			player2.isUsingPreviousPlayer = false;
		};

		scrollSnap.OnDragAction += () => {
			player1.isUsingPreviousPlayer = false;
			player2.isUsingPreviousPlayer = false;
			player1fade.Hide();
			player2fade.Hide();
		};

		SetDefaultTeam ();
		
	}

	public void OnEnable()
	{
		SetDefaultTeam();

		Debug.Log("OnEnable");
	}

	public void SetDefaultTeam()
	{
		QUAVITIATeamRosterController rosterController = GetComponent<QUAVITIATeamRosterController>();
		UIScrollSnap scrollSnap = GetComponent<UIScrollSnap>();

		rosterController.ShowAllRosterItem();
		// Hides the other side's defaultTeam, not its current pick.
		rosterController.HideRosterItem(otherUpdater.defaultTeam.ToString());
		// The snap is re-initialised after items are shown or hidden, and before the team is
		// centred and its screen is set.
		scrollSnap.Init();
		rosterController.CenterTeamInList(defaultTeam);
		rosterController.ArrangeTeamOrder ();
		int index = rosterController.GetIndexByTeam(defaultTeam);
		scrollSnap.setScreen(index);
		if(ScreenManagerSingleton.Instance.isOnCampaignMode){
			rosterController.ChangeAlpha(defaultTeam,false,true);
		} else{
			rosterController.ChangeAlpha(defaultTeam,false,false);
		}
		TeamChanged(defaultTeam);
		SetTeamPlayers();
		
	}

	public void UpdateTeamRoster()
	{	
		QUAVITIATeamRosterController otherRosterController = otherUpdater.GetComponent<QUAVITIATeamRosterController>();
		UIScrollSnap otherUIScroll = otherUpdater.GetComponent<UIScrollSnap>();

		QUAVITIATeamRosterController rosterController = GetComponent<QUAVITIATeamRosterController>();
		UIScrollSnap scrollSnap = GetComponent<UIScrollSnap>();

		
		// Both selections are read before this list is rebuilt. This side's own team is then
		// re-centred and its screen set again.
		BasketballTeam currentBasketballTeamOther = otherRosterController.GetCurrentTeamSelected("UpdateTeamRoster basketballTeam");
		Teams lastTeam = rosterController.GetCurrentTeamSelected("UpdateTeamRoster lastTeam").TeamID;
		
		

		rosterController.ShowAllRosterItem();
		rosterController.HideRosterItem(currentBasketballTeamOther.TeamID.ToString());
		
		scrollSnap.Init();

		rosterController.CenterTeamInList(lastTeam);
		rosterController.ArrangeTeamOrder ();
		
		int index = rosterController.GetIndexByTeam(lastTeam);
		scrollSnap.setScreen(index);
	}

	public void TeamChanged(Teams team)
	{
		player1.TeamChanged (team);
		player2.TeamChanged (team);
	}

	public void UpdateOtherUpdater()
	{
		otherUpdater.UpdateTeamRoster ();
	}

	/// <summary>
	/// Uses whatever team the roster controller currently reports, together with both portraits'
	/// current players.
	/// </summary>
	void SetTeamPlayers()
	{
		QUAVITIATeamRosterController rosterController = GetComponent<QUAVITIATeamRosterController>();
		BasketballTeam basketballTeam = rosterController.GetCurrentTeamSelected("SetTeamPlayers");
		if(teamNumber == TeamNumber.Team1)
		{
			TeamPlayerSelectionManager.Instance.SetTeam1 (basketballTeam,player1.CurrentPlayer,player2.CurrentPlayer);
		} else if(teamNumber == TeamNumber.Team2)
		{
			TeamPlayerSelectionManager.Instance.SetTeam2 (basketballTeam,player1.CurrentPlayer,player2.CurrentPlayer);
		}
		
	}
}
