/*
 * Drives a play-mode picker: two panels slide in from hidden offsets on Show and slide back on
 * Hide, and the holder is turned off only when the left panel's tween finishes. Clicking a mode
 * card stores the chosen ButtonType, swaps the description text, dims every card and clears every
 * glow, then enlarges and lights the chosen card. Start reads the panels' scene positions as their
 * shown positions, so it must run before Show is called. OnClickStartGame dispatches on the stored
 * choice and sets the shared campaign flag before handing off.
 */
using UnityEngine;
using DG.Tweening;


public class PlayUIController : MonoBehaviour {

    /// <summary>
    /// Click handlers index selectedGlows and cards by hand (single 0, campaign 1, nemesis 2), not
    /// by these enum values.
    /// </summary>
    public enum ButtonType {
        single,
        campaign,
        multiplayer,
		nemesis
    }
  
    public Transform holder;
    public Transform leftPanel;
    public Transform rightPanel;
    public UnityEngine.UI.Text descriptionText;
    
    public float tweenSpeed;
    /// <summary>
    /// Shown positions are captured at Start from where the panels sit in the scene; the hide
    /// positions come from the inspector.
    /// </summary>
    Vector2 showPositionLeftPanel;
    public Vector2 hidePositionLeftPanel;
    Vector2 showPositionRightPanel;
    public Vector2 hidePositionRightPanel;

    /// <summary>
    /// The default matches Start, which lights glow 0 and enlarges card 0.
    /// </summary>
    public ButtonType buttonSelected = ButtonType.single;

    public GameObject userPanel;
    public GameObject[] selectedGlows;
    public GameObject[] cards;
    // Use this for initialization
    void Start () {
        showPositionLeftPanel = leftPanel.localPosition;
        showPositionRightPanel = rightPanel.localPosition;

        // Other cards keep whatever scale the scene gives them until a click calls ResetCards.
        cards[0].transform.localScale = new Vector2(1f,1f);
        selectedGlows[0].SetActive(true);
    }

    public void Show()
    {
        holder.gameObject.SetActive(true);

        
        // Snapping to the hidden offset first makes every Show slide in from the same place.
        leftPanel.localPosition = hidePositionLeftPanel;
        rightPanel.localPosition = hidePositionRightPanel;

        leftPanel.DOLocalMove(showPositionLeftPanel, tweenSpeed);
        rightPanel.DOLocalMove(showPositionRightPanel, tweenSpeed);
    }

    public void Hide()
    {
        // Only the left tween carries the completion callback; both tweens use tweenSpeed, so the
        // holder is deactivated once both panels have moved out.
        leftPanel.DOLocalMove(hidePositionLeftPanel, tweenSpeed).OnComplete(OnCompleteHide);
        rightPanel.DOLocalMove(hidePositionRightPanel, tweenSpeed); 

        HideUserPanel();
    }

    private void HideUserPanel()
    {
    }

    public void OnCompleteHide()
    {
        holder.gameObject.SetActive(false);
    }

    public void OnClickSiglePlayerButton()
    {
        buttonSelected = ButtonType.single;
        descriptionText.text = "Play a quick match VS favorite QUAVITIA teams! Includes Gilas and All Star Teams!";

        // Resetting before selecting leaves exactly one glow on and one card at full size.
        ResetGlows();
        ResetCards();

        selectedGlows[0].SetActive(true);
        cards[0].transform.localScale = new Vector2(1f, 1f);
    }

    public void OnClickCampaignButton()
    {
        buttonSelected = ButtonType.campaign;
        descriptionText.text = "Play through all QUAVITIA leagues in campaign mode. Collect trophies, gold and gems!";

        ResetGlows();
        ResetCards();

        selectedGlows[1].SetActive(true);
        cards[1].transform.localScale = new Vector2(1f, 1f);
    }

    public void OnClickNemesisButton()
    {
        buttonSelected = ButtonType.nemesis;
        descriptionText.text = "Challenge players on a 2 minute highscore game for a chance to win AWESOME PRIZES!";

        ResetGlows();
        ResetCards();

        selectedGlows[2].SetActive(true);
        cards[2].transform.localScale = new Vector2(1f, 1f);
    }

    public void ResetGlows()
    {
        foreach(GameObject selecGlow in selectedGlows)
        {
            selecGlow.SetActive(false);
        }
    }

    public void ResetCards()
    {
        foreach (GameObject card in cards)
        {
            // Unselected cards sit at 0.93 scale against 1 for the selected card.
            card.transform.localScale = new Vector2(0.93f, 0.93f);
        }
    }

    public void OnClickStartGame()
    {
        //check here to see what game to launch
        switch(buttonSelected)
        {
            case ButtonType.single:
                // The campaign flag is written before the screen change call.
                CheckIfCampaign.Instance.IsCampaign = false;
                MainScreen.Instance.GoToPlaySingleGame();
                Hide();
                break;
            case ButtonType.campaign:
                CheckIfCampaign.Instance.IsCampaign = true;
                MainScreen.Instance.GoToCampaignScreen();//campaign shop
                Hide();
                break;
			case ButtonType.nemesis:
                CheckIfCampaign.Instance.IsCampaign = false;
                NemesisButton.Instance.LaunchNemesisApp();
                AnalyticsManager.instance.NemesisGame("Tapped");
		        break;
        }
    }
}
