using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Elimination stage UI on the eliminations object, beside EliminationSimulator: one
/// EliminationsTeamItem per round-robin team, the round and record labels and the eliminated
/// window. Initialize runs while the object may still be inactive.
/// </summary>
public class EliminationScreen : MonoBehaviour {

	public GameObject rosterItemPrefab;
	public Transform rosterContainer;
	public UIScrollSnap scrollSnap;
	public Text roundText;
	public Text recordText;
	public GameObject eliminatedWindow;

	private Dictionary<Teams, GameObject> rosterItems = new Dictionary<Teams, GameObject>();

	/// <summary>
	/// Builds the items of the current conference's elimination teams, named by team.
	/// </summary>
	public void Initialize () {
		ClearRosterItems();
		eliminatedWindow.SetActive(false);

		TeamConfig teamConfig = TeamConfig.LoadResources();
		foreach (EliminationTeam elimTeam in CampaignManager.instance.GetEliminationInfo().elimTeams) {
			GameObject go = Instantiate(rosterItemPrefab);
			go.name = elimTeam.team.ToString();
			go.transform.SetParent(rosterContainer, false);

			EliminationsTeamItem item = go.GetComponent<EliminationsTeamItem>();
			item.team = elimTeam.team;
			item.teamImage.sprite = Resources.Load<Sprite>(teamConfig.GetTeam(elimTeam.team).logoLocation);
			item.detailText.text = string.Format("W: {0} L: {1}", elimTeam.wins, elimTeam.lose);
			item.nextText.gameObject.SetActive(false);

			rosterItems.Add(elimTeam.team, go);
		}
	}

	public void ReInitScrollSnap () {
		scrollSnap.Init();
		scrollSnap.setScreen(0);
	}

	public void ClearRosterItems () {
		foreach (GameObject go in rosterItems.Values) {
			// Hidden at once, since Destroy only takes effect at the end of the frame and the
			// scroll snap counts the active pages.
			go.SetActive(false);
			Destroy(go);
		}
		rosterItems.Clear();
	}

	/// <summary>
	/// Null when the team has no item.
	/// </summary>
	public GameObject GetRosterItem (Teams team) {
		GameObject go;
		return rosterItems.TryGetValue(team, out go) ? go : null;
	}

	/// <summary>
	/// Shows the player's own record and the campaign's standings table in ranking order.
	/// </summary>
	public void LoadProgressStats () {
		Elimination elimination = CampaignManager.instance.GetEliminationInfo();
		foreach (EliminationTeam elimTeam in elimination.elimTeams) {
			if (elimTeam.team == elimination.team) {
				recordText.text = string.Format("W: {0} L: {1}", elimTeam.wins, elimTeam.lose);
			}
		}
		QUAVITIACampaignController.Instance.standingsController.SortStandingsItems(EliminationLogic.GetStandings(elimination.elimTeams));
	}

	/// <summary>
	/// Orders the items as the round's games are listed, so the two teams of a game sit together.
	/// </summary>
	public void ArrangeRosterItems (List<Teams> teams, int round) {
		foreach (Teams team in teams) {
			GameObject go = GetRosterItem(team);
			if (go != null) go.transform.SetAsLastSibling();
		}
		roundText.text = "ROUND " + round;
	}

	/// <summary>
	/// Marks this round's opponent and scrolls to it.
	/// </summary>
	public void PositionNextOpponent (Teams team, int round) {
		int page = 0, opponentPage = 0;
		foreach (Transform child in rosterContainer) {
			if (!child.gameObject.activeSelf) continue;
			EliminationsTeamItem item = child.GetComponent<EliminationsTeamItem>();
			bool isNext = item.team == team;
			item.nextText.gameObject.SetActive(isNext);
			if (isNext) {
				item.nextText.text = "NEXT - ROUND " + round;
				opponentPage = page;
			}
			page++;
		}
		scrollSnap.Init();
		scrollSnap.setScreen(opponentPage);
	}

	public void ShowEliminatedWindow () {
		eliminatedWindow.SetActive(true);
	}

	public void GoToPlayOffs () {
		QUAVITIACampaignController.Instance.GoToPlayOffsScreen();
	}
}
