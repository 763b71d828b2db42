using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The CreateMyPlayer scene: the player slots, and the team carousel that moves a slot's player to
/// another team. An empty slot starts the capture scenes.
/// </summary>
public class CreateMyPlayerButtonsManager : MonoBehaviour
{
    public static CreateMyPlayerButtonsManager Instance
    {
        get { return instance; }
    }
    private static CreateMyPlayerButtonsManager instance = null;

    /// <summary>
    /// Each slot button has a CMPSlotStatus with its SlotNumber (from 1) and a child "Team" Image.
    /// </summary>
    public GameObject[] slotButtons;
    public GameObject slotsHolder;
    public GameObject teamSelection;
    public GameObject TextHolder;

    public GameObject SlotButtonSelected;
    public BasketPlayer player;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ShowMyPlayerSlots();
        CMPTextTweenController.Instance.DisplayTextEffect1("CHOOSE A PLAYER SLOT", 40, TextHolder);
    }

    /// <summary>
    /// Shows the slots, each with its saved player's team logo.
    /// </summary>
    public void ShowMyPlayerSlots()
    {
        teamSelection.SetActive(false);
        slotsHolder.SetActive(true);

        TeamConfig teamConfig = TeamConfig.LoadResources();
        foreach (GameObject slotButton in slotButtons)
        {
            CMPSlotStatus slot = slotButton.GetComponent<CMPSlotStatus>();
            BasketPlayer saved = SaveCore.PlayerSaveData.GetPlayerData(slot.SlotNumber);
            if (saved != null && saved.hasData)
            {
                slot.slotStatus = SlotStatus.WithCharacter;
                slot.TeamSelected = saved.team.ToString();
                slotButton.transform.FindChild("Team").GetComponent<Image>().sprite = Resources.Load<Sprite>(teamConfig.GetTeam(saved.team).logoLocation);
            }
        }
    }

    /// <summary>
    /// Button target. The slot becomes the current one and is kept in the slot collection, so its
    /// player joins the rosters. A slot with a player goes on to the team carousel; an empty one to
    /// the capture scenes.
    /// </summary>
    public void SelectSlot(int slotNumber)
    {
        foreach (GameObject slotButton in slotButtons)
        {
            if (slotButton.GetComponent<CMPSlotStatus>().SlotNumber == slotNumber)
                SlotButtonSelected = slotButton;
        }

        PlayerSaveData saveData = (PlayerSaveData)SaveCore.PlayerSaveData;
        saveData.CurrentSelectedSlot = slotNumber;
        saveData.BuySlot(slotNumber);

        player = saveData.GetPlayerData(slotNumber);
        if (player != null && player.hasData)
        {
            slotsHolder.SetActive(false);
            teamSelection.SetActive(true);
            CMPTextTweenController.Instance.DisplayTextEffect1("CHOOSE A TEAM", 40, TextHolder);
        }
        else
        {
            player = new BasketPlayer();
            SceneLoader.LoadScene("PlayerCreationCaptureMain");
        }
    }
}
