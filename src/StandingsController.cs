/*
 * Builds one standings row per official team on Awake, names each by team ID and parents it under
 * the panel, then raises OnLoadStandings. SortStandingsItems later reorders those rows and fills
 * them from elimination results, finding each row by that name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class StandingsController : MonoBehaviour {
	public GameObject standingsItemPrefab;
	public GameObject panel;
	public Action OnLoadStandings;
	
	public void Awake(){
        TeamConfig teamConfig = Resources.Load("Teams/Teams") as TeamConfig;
        CreateStandingsItems(teamConfig.GetSortedTeams);
        Debug.Log("standings items created");
    }

	void CreateStandingsItems(List<BasketballTeam> teams){
		foreach (BasketballTeam team in teams) {
			// Teams that are not official get no row, so SortStandingsItems must only be given
			// official teams or its lookup finds nothing.
			if (TeamConfig.IsOfficialTeam (team.TeamID)) {
				GameObject standingsItemGo = Instantiate (standingsItemPrefab);
				standingsItemGo.name = team.TeamID.ToString ();
				standingsItemGo.transform.SetParent (panel.transform, false);	

				StandingsItem standingsItem = standingsItemGo.GetComponent<StandingsItem> ();

				//load logo
				Image logoImage = standingsItem.logo;
				string logoLoc = team.logoLocation;

				Sprite sprite = Resources.Load<Sprite>(logoLoc);
				logoImage.sprite = sprite;
				if(sprite == null){
					Debug.Log("logo location " + logoLoc + " ");
				}
			}
		}
        // Raised inside Awake, so only handlers attached before this component wakes are notified.
        if(OnLoadStandings != null) {
            OnLoadStandings();
        }
	}

	public void SortStandingsItems(List<EliminationTeam> teams){
		for(int i = 0; i < teams.Count; i++){
			int pos = i+1;
			EliminationTeam eliminationTeam = teams[i];
			string teamName = eliminationTeam.team.ToString ();
			// Moving each found row to the last sibling in list order leaves the panel ordered
			// like the list: for [B, A], B moves last, then A, so A ends at the bottom with pos 2.
			GameObject standingsItemObj = panel.transform.FindChild (teamName).gameObject;
			standingsItemObj.transform.SetAsLastSibling ();

			//load standingsItem
			StandingsItem standingsItem = standingsItemObj.GetComponent<StandingsItem>();
			standingsItem.pos = pos;
			standingsItem.elimTeam = eliminationTeam;
			standingsItem.Init ();
		}
	}
}
