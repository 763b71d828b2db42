/*
 * Button handlers that each create one conference on CampaignManager, then show the elimination
 * screen and hide this object's parent panel.
 */
using UnityEngine;

public class ConferenceSelection : MonoBehaviour {

	public GameObject eliminationScreen;

	public void OnQUAVITIAConference(){
		CampaignManager.instance.CreateConference (Conference.AllFilipinoCup);
		MoveToNext ();
	}

	public void OnCommissioner(){
		CampaignManager.instance.CreateConference (Conference.Commisioner);
		MoveToNext ();
	}

	public void OnGovernors(){
		CampaignManager.instance.CreateConference (Conference.Governors);
		MoveToNext ();
	}

	/// <summary>
	/// Relies on transform.parent, so this object needs a parent.
	/// </summary>
	void MoveToNext(){
		eliminationScreen.SetActive (true);
		transform.parent.gameObject.SetActive (false);
	}
}
