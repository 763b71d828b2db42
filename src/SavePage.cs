/*
 * Save-slot screen: each slot button loads one slot through CampaignManager, hides this page, and
 * opens the screen named by the returned CampaignScreenResult.
 */
using UnityEngine;

public class SavePage : MonoBehaviour
{
	public GameObject teamScreen;
	public GameObject conferenceScreen;
    public GameObject eliminationScreen;
	public GameObject playoffScreen;
	CampaignManager campaignManager;
	
	private void Start()
	{
		// Cached in Start, so the slot buttons work only after Start has run.
		campaignManager = CampaignManager.instance;
	}

	public void UserSave1()
	{
		ContinueNextScreen(campaignManager.LoadCampaign(CampaignManager.SAVE_1));
	}

	public void UseSave2()
	{
		ContinueNextScreen(campaignManager.LoadCampaign(CampaignManager.SAVE_2));
	}

	public void UserSave3()
	{
		ContinueNextScreen(campaignManager.LoadCampaign(CampaignManager.SAVE_3));
	}

    public void DeleteShit()
    {
        // This removes all stored preferences that QUAVITIAPref manages, including every save
        // slot.
        QUAVITIAPref.DeleteEverything();
    }

	/// <summary>
	/// Team and Conference results only activate a screen. Elimination, and any other result, which
	/// goes to the playoffs, first reload the conference and then ask the campaign controller to
	/// navigate.
	/// </summary>
	private void ContinueNextScreen(CampaignScreenResult result)
	{
		gameObject.SetActive(false);
		if (result == CampaignScreenResult.Team)
		{
			teamScreen.SetActive(true);
		}
		else if (result == CampaignScreenResult.Conference)
		{
			conferenceScreen.SetActive(true);
		}
        else if (result == CampaignScreenResult.Elimination)
        {
            campaignManager.LoadConference();
            QUAVITIACampaignController.Instance.GoToEliminations();
        }
        else
        {
            campaignManager.LoadConference();
            QUAVITIACampaignController.Instance.GoToPlayOffsScreen();
        }
	}
}
