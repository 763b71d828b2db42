using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Step 5: the created player's name and jersey number. Done saves the player to the current slot
/// and opens the stage.
/// </summary>
public class CMPInputTweetController : MonoBehaviour
{
    public static CMPInputTweetController Instance
    {
        get { return instance; }
    }
    private static CMPInputTweetController instance = null;

    public GameObject holder;
    public InputField firstNameInput;
    public InputField lastNameInput;
    public InputField jerseyNumberInput;

    /// <summary>
    /// Stage and complete screens, shown once the player is saved.
    /// </summary>
    public GameObject stage;

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        holder.SetActive(true);
    }

    /// <summary>
    /// Button target. A first name is needed, since players are shown as "F. Lastname".
    /// </summary>
    public void Done()
    {
        int jerseyNumber;
        if (string.IsNullOrEmpty(firstNameInput.text) || !int.TryParse(jerseyNumberInput.text, out jerseyNumber))
        {
            ModalPanel.Show("Enter your name and jersey number.", null, null, null, null, "OK", null, null, string.Empty, string.Empty);
            return;
        }

        FacePersonalizeController face = FacePersonalizeController.Instance;
        face.firstName = firstNameInput.text;
        face.lastName = lastNameInput.text;
        face.jerseyNumber = jerseyNumber;
        face.team = SaveCore.PlayerSaveData.CurrentSelectedTeam;
        face.hasData = true;
        face.SaveNewPlayer();

        holder.SetActive(false);
        stage.SetActive(true);
    }
}
