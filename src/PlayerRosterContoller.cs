/*
 * Builds a scrollable list of substitute candidates for one team slot, one prefab instance per
 * eligible player, and tears it down again. IntantiatePlayerRosters first blocks input on the
 * registered background graphics, then filters the team's players, spawns an entry for each under
 * this transform and wires each click to swap the slot's player, raise OnSubstitute and hide the
 * panel. HidePlayerRoster restores background input when enableRaycast is set, destroys the
 * spawned entries and deactivates the panel. Awake loads the player config that the build step
 * reads.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerRosterContoller : MonoBehaviour {

	public GameObject playerRosterPrefab;
	public GameObject playerRosterGameObject;
	public ScrollRect scrollRect;
	private Action onSubstitute;
	private PlayerConfig playerConfig;
	/// <summary>
	/// Graphics behind the roster whose interactable flag is switched off while the roster is open
	/// and back on when it hides.
	/// </summary>
	public List<GraphicIgnoreRaycast> uiBehind = new List<GraphicIgnoreRaycast>();
	/// <summary>
	/// Tracks every spawned entry so CleanPlayerRoster can destroy them all.
	/// </summary>
	private List<GameObject> playerRosters = new List<GameObject>();
	/// <summary>
	/// When false, HidePlayerRoster leaves the background graphics non-interactable.
	/// </summary>
	public bool enableRaycast = true;

	/// <summary>
	/// Outside code can only subscribe or unsubscribe; the delegate is raised after a selection has
	/// been applied to the slot.
	/// </summary>
	public event Action OnSubstitute {
		add {
			onSubstitute += value;
		}
		remove {
			onSubstitute -= value;
		}
	}

	void Awake(){
		playerConfig = Resources.Load("Players/Players") as PlayerConfig;
	}

	public void IntantiatePlayerRosters(QUAVITIATeamPlayer quavitiaTeamPlayer, Teams teamID){
		//disable the raycast behind?

		Teams team = teamID;
		disableRaycast ();

		List<BasketPlayer> list = new List<BasketPlayer>();
		List<BasketPlayer> lockedList = new List<BasketPlayer>();

		List<BasketPlayer> teamPlayers = playerConfig.GetPlayersOfTeam(team);
		// Skips players locked by default; in campaign mode, players not active in the current
		// conference go to lockedList instead; also skips the player in this slot and the one in
		// the other portrait's slot, so neither is offered.
		for(int i =0; i < teamPlayers.Count; i++){
			BasketPlayer player = teamPlayers[i];
			if(player.isLockedByDefault) continue;
			if(ScreenManagerSingleton.Instance.isOnCampaignMode) {
				ConferenceData confData = CampaignManager.instance.GetCurrentConferenceData();
				if(confData != null && !playerConfig.IsActiveConference(confData.conference, player.activeConferences)){
					lockedList.Add(player);
					continue;
				}
			}
			if(quavitiaTeamPlayer.otherPortrait.CurrentPlayer.currentIndex == player.currentIndex) continue;
			if(player.currentIndex == quavitiaTeamPlayer.CurrentPlayer.currentIndex) continue;
			list.Add(player);
		}

		if(ScreenManagerSingleton.Instance.isOnCampaignMode) {
			for(int i =0; i < list.Count; i++){
				BasketPlayer player = list[i];
				GameObject playerRoster = GameObject.Instantiate(playerRosterPrefab);
				playerRosters.Add(playerRoster);
				// Passing false keeps the prefab's local layout instead of preserving its world
				// position.
				playerRoster.transform.SetParent(transform, false);
				PlayerRoster roster = playerRoster.GetComponent<PlayerRoster>();
				roster.InitPlayerRoster(player, teamID);
				if(player.isLockedByDefault) roster.Disabled();

				if(ScreenManagerSingleton.Instance.isOnCampaignMode) {
					ConferenceData confData = CampaignManager.instance.GetCurrentConferenceData();
					if(confData != null && !playerConfig.IsActiveConference(confData.conference, player.activeConferences))
						roster.Disabled();
				}
				// Captures quavitiaTeamPlayer, so a click replaces that slot's player, notifies
				// subscribers, then hides the roster, which also destroys this entry.
				Action<BasketPlayer>callback = (selected) => {
					quavitiaTeamPlayer.CurrentPlayer = selected;
					if(onSubstitute != null) onSubstitute.Invoke();
					HidePlayerRoster();
				};
				
				roster.clicked = callback;
			}
		}else{
			for(int i =0; i < list.Count; i++){
				BasketPlayer player = list[i];
				GameObject playerRoster = GameObject.Instantiate(playerRosterPrefab);
				playerRosters.Add(playerRoster);
				playerRoster.transform.SetParent(transform, false);
				PlayerRoster roster = playerRoster.GetComponent<PlayerRoster>();
				roster.InitPlayerRoster(player, teamID);
				if(player.isLockedByDefault) roster.Disabled();
				if(ScreenManagerSingleton.Instance.isOnCampaignMode) {
					ConferenceData confData = CampaignManager.instance.GetCurrentConferenceData();
					if(confData != null && !playerConfig.IsActiveConference(confData.conference, player.activeConferences))
						roster.Disabled();
				}
				Action<BasketPlayer>callback = (selected) => {
					quavitiaTeamPlayer.CurrentPlayer = selected;
					if(onSubstitute != null) onSubstitute.Invoke();
					HidePlayerRoster();
				};
				
				roster.clicked = callback;
			}
		}

		// Resets the scroll so a freshly built list starts at its first entry.
		scrollRect.horizontalNormalizedPosition = 0;
	}

	/// <summary>
	/// Stable partition: players whose portrait sprite loads from Resources come first, the rest
	/// after, each group in its original order, e.g. A without, B with, C with gives B, C, A.
	/// </summary>
	private List<BasketPlayer> ArrangeList(List<BasketPlayer> list, Teams teamID){
		List<BasketPlayer> withoutPortrait = new List<BasketPlayer>();
		List<BasketPlayer> withPortrait = new List<BasketPlayer>();
		for(int i =0; i < list.Count; i++){
			BasketPlayer player = list[i];
			string portraitURL = player.getTeamPlayerData(teamID).portraitLocation;
			Sprite portrait = Resources.Load<Sprite>(portraitURL);
			if(portrait != null)
				withPortrait.Add(player);
			else 
				withoutPortrait.Add(player);
		}
		withPortrait.AddRange(withoutPortrait);
		return withPortrait;
	}

	public void CleanPlayerRoster(){
		for(int i = 0; i < playerRosters.Count; i++){
			GameObject playerRoster = playerRosters[i];
			Destroy(playerRoster);
		}
		// Clearing after destroying keeps the next build from holding references to destroyed
		// objects.
		playerRosters.Clear();
	}

	public void disableRaycast() {
		for(int i = 0; i < uiBehind.Count; i++) {
			uiBehind[i].interactable = false;
		}
	}

	public void EnableRaycast() {
		for(int i = 0; i < uiBehind.Count; i++) {
			uiBehind[i].interactable = true;
		}
	}

	public void HidePlayerRoster(){
		if(enableRaycast)
			EnableRaycast();
		CleanPlayerRoster();
		playerRosterGameObject.SetActive(false);
	}
}
