/*
 * Builds a snapping carousel of team logos and keeps the selected team near the middle of the team
 * list, so the carousel can keep scrolling in either direction. Awake loads the campaign or sorted
 * team set, rotates the list around the starting team, creates one logo item per team and hooks
 * the scroll-snap callbacks. After each snap the list is rotated again, the item order under the
 * container is rebuilt to match, the snap position is reset to the team's new index, and the other
 * logos are dimmed. Scroll-snap indices always refer to positions in basketballTeams.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QUAVITIATeamRosterController : MonoBehaviour
{
	private List<BasketballTeam> basketballTeams;
	private List<GameObject> rosterItems;
	/// <summary>
	/// Holds teams taken out by HideRosterItem until ShowAllRosterItem adds them back.
	/// </summary>
	private List<BasketballTeam> removedTeams;
	private List<GameObject> removedRosters;
	public GameObject teamRosterPrefab;
	public GameObject screenContainer;
	private Conference currentConference;

	public void Awake()
	{
		TeamConfig asset = Resources.Load("Teams/Teams") as TeamConfig;

		if(ScreenManagerSingleton.Instance.isOnCampaignMode)
		{
			this.basketballTeams = new List<BasketballTeam>(asset.GetNormalCampaignTeam);
		}
		else
		{
			this.basketballTeams = new List<BasketballTeam>(asset.GetSortedTeams);
		}

		this.rosterItems = new List<GameObject> ();
		this.removedTeams = new List<BasketballTeam> ();
		this.removedRosters = new List<GameObject> ();

		UIScrollSnap scrollSnap = this.GetComponent<UIScrollSnap>();

		// The starting index refers to the list before rotation, so it is turned into a team first
		// and looked up again after centring.
		int index = scrollSnap.StartingScreen;
		Teams lastTeam = this.basketballTeams[index].TeamID;

		this.CenterTeamInList(lastTeam);

		this.CreateTeams ();

		index = this.GetIndexByTeam (lastTeam);

		scrollSnap.StartingScreen = index;
		// The current team is read before CenterTeamInList reorders the list. Setting the screen
		// to the team's new index afterwards keeps the same logo on screen.
		scrollSnap.OnLerpDoneAction += delegate {
			int currentIndex = scrollSnap.getScreenIndex();
			Teams currentTeam = this.basketballTeams[currentIndex].TeamID;

			Debug.Log("last index "+currentIndex+" last team "+currentTeam);

			QUAVITIATeamAnnouncer announcer = this.gameObject.GetComponent<QUAVITIATeamAnnouncer>();
			announcer.PlaySound(currentTeam);

			Debug.Log("play sound");

			this.CenterTeamInList();
			this.ArrangeTeamOrder();

			index = this.GetIndexByTeam (currentTeam);
			scrollSnap.setScreen(index);

			this.ChangeAlpha(currentTeam);
		};

		// While dragging, every logo goes back to full opacity.
		scrollSnap.OnDragAction += delegate {
			
			this.ChangeAllAlphaToOne ();


		};

		scrollSnap.OnDragEndAction += delegate {

			Debug.Log("DRAG ENDINGIOSDHFPOSDHFOSDHFPIOHSDFHPOSD:HFPOH!");
		};

		this.ChangeAlpha (lastTeam);
	}

	public void Start()
	{


	}

	private void CreateTeams()
	{
		for(int i = 0; i < this.basketballTeams.Count; i++) {
			BasketballTeam team = this.basketballTeams[i];
			// Each item is named after its team ID; ArrangeTeamOrder, HideRosterItem and
			// ChangeAlpha find items by this name.
			GameObject rosterItem = GameObject.Instantiate(this.teamRosterPrefab);
			rosterItem.name = team.TeamID.ToString();
			rosterItem.transform.SetParent(this.screenContainer.transform, false);

			Image image = rosterItem.GetComponent<Image> ();
			string logoLocation = team.logoLocation;


			image.sprite = Resources.Load<Sprite> (logoLocation);

			if(image.sprite == null)
			{
				Debug.Log ("logo location " + logoLocation + " ");
			}



			this.rosterItems.Add (rosterItem);
		}
	}

	public void CenterTeamInList()
	{
		UIScrollSnap scrollSnap = this.GetComponent<UIScrollSnap>();

		int currentIndex = scrollSnap.getScreenIndex();

		Teams currentTeam = this.basketballTeams[currentIndex].TeamID;

		this.CenterTeamInList (currentTeam);

	}

	public void CenterTeamInList(Teams team)
	{
		int totalTeams = this.basketballTeams.Count;
		// With 12 teams the window is indexes 5 to 7. A team at index 2 moves up one place per
		// pass (3, 4, 5) and stops after three passes. The loop gives up after 12 passes.
		int centerIndex = totalTeams / 2;
		int minCenterIndex = centerIndex-1;
		int maxCenterIndex = centerIndex+1;
		int currentIndexOfTeam = this.GetIndexByTeam(team);
		int count = 0;
		while(currentIndexOfTeam < minCenterIndex || currentIndexOfTeam > maxCenterIndex)
		{
			if(currentIndexOfTeam < minCenterIndex)
			{
				BasketballTeam team1 = this.basketballTeams[totalTeams-1];
				this.basketballTeams.Remove(team1);
				this.basketballTeams.Insert(0, team1);
			}

			if(currentIndexOfTeam > maxCenterIndex)
			{
				BasketballTeam team1 = this.basketballTeams[0];
				this.basketballTeams.Remove(team1);
				// After the removal the list holds totalTeams-1 items, so this index puts the team
				// at the end.
				this.basketballTeams.Insert(totalTeams-1, team1);
			}

			currentIndexOfTeam = this.GetIndexByTeam(team);
			minCenterIndex = centerIndex-1;
			maxCenterIndex = centerIndex+1;
			count++;
			if(count > 11)
			{
				Debug.Log("exit unconditionally i:"+currentIndexOfTeam+" min:"+minCenterIndex+" max:"+maxCenterIndex+" team:"+team);
				break;
			}
		}
	}

	public void ArrangeTeamOrder()
	{
		// Moving each child to last place in list order makes the child order under the container
		// match basketballTeams.
		for(Int32 i = 0; i < this.basketballTeams.Count; i++)
		{
			String teamName = this.basketballTeams[i].TeamID.ToString();
			GameObject child = this.screenContainer.transform.FindChild(teamName).gameObject;
			child.transform.SetAsLastSibling();
		}
	}

	private void ChangeAllAlphaToOne()
	{
		// The team argument is ignored when visibleAll is true.
		this.ChangeAlpha (Teams.Alaska, true, false);
	}

	/// <summary>
	/// The matching logo gets alpha 1. Other logos get 0.3, or 0 when hideOtherTeam is set. With
	/// visibleAll, every logo gets 1.
	/// </summary>
	public void ChangeAlpha(Teams team, bool visibleAll = false, bool hideOtherTeam = false)
	{
		for(Int32 i = 0; i < this.rosterItems.Count; i++)
		{
			GameObject rosterItem = this.rosterItems[i].gameObject;

			Image image = rosterItem.GetComponent<Image>();
			Color color = image.color;

			if(!visibleAll)
			{
				if(team.ToString().Equals(rosterItem.name))
				{
					color.a = 1.0f;
				}
				else
				{
					if(hideOtherTeam)
					{
						color.a = 0f;
					}
					else
					{
						color.a = 0.3f;
					}

				}
			}
			else
			{
				color.a = 1.0f;
			}

			image.color = color;


		}
	}

	public Int32 GetIndexByTeam(Teams team)
	{
		// Returns 0 when the team is not in the list, which looks the same as the first position.
		Int32 index = 0;
		for(Int32 i = 0; i < this.basketballTeams.Count; i++)
		{
			BasketballTeam basketballTeam = this.basketballTeams[i];
			if(basketballTeam.TeamID == team)
			{
				index = i;
				break;
			}
		}
		return index;
	}

	/// <summary>
	/// The parameter is used only in the log message.
	/// </summary>
	public BasketballTeam GetCurrentTeamSelected(string saanGaling)
	{
		UIScrollSnap scrollSnap = this.GetComponent<UIScrollSnap>();
		int currentIndex = scrollSnap.getScreenIndex();

		BasketballTeam team = this.basketballTeams[currentIndex];


		Debug.Log("index "+currentIndex+" team "+team.TeamID + "// SAANGALING: " + saanGaling);

		return team;
	}

	public void HideRosterItem(String name)
	{
		GameObject child = this.screenContainer.transform.FindChild(name).gameObject;
		child.SetActive (false);

		// The break right after Remove stops the foreach before it moves on over the changed list.
		foreach(BasketballTeam basketballTeam in this.basketballTeams)
		{
			if(basketballTeam.TeamID.ToString().Equals(name))
			{
				this.basketballTeams.Remove(basketballTeam);
				this.removedTeams.Add(basketballTeam);
				break;
			}

		}
	}

	public void ShowAllRosterItem()
	{
		// Restored teams are appended at the end of the list, not at their old positions.
		this.basketballTeams.AddRange (this.removedTeams);
		this.removedTeams.Clear ();

		foreach(GameObject rosterItem in this.rosterItems)
		{
			rosterItem.SetActive(true);
		}

	}

	/// <summary>
	/// Returns the live list, so callers' changes shift the indices the carousel uses.
	/// </summary>
	public List<BasketballTeam> GetBasketballTeams
	{
		get
		{
			return basketballTeams;
		}
	}
		
}
