/*
 * Singleton pop-up that shows one trophy model and a title for a cup and difficulty. The static
 * Show activates the holder and hides every model. In each entry whose cupType matches, it turns
 * on the model for the difficulty, then writes the title and sets the static isPopUpActive that
 * ScreenTouchController checks. Hide turns off the models and holder and clears the flag.
 */
using UnityEngine;

public class TrophyPopUpController : MonoBehaviour {

    public GameObject holder;

    static TrophyPopUpController instance = null;
    public static TrophyPopUpController Instance {
        get { return instance; }
    }

    public static bool isPopUpActive;

    public PopUpTrophies[] popUpTrophies;

    void Awake() {
        instance = this;
        // Reset here because the static flag would otherwise keep its value from an earlier scene.
        isPopUpActive = false;
    }

    public static void Show(CupType cupType, Difficulty difficulty) {

        Instance.holder.SetActive(true);
        Instance.HideAllTrophies();

        // GameObject.Find returns only active objects, so the object named trophylabel must be
        // active when Show runs.
        UILabel cupTypeAndDifficultyLabel = GameObject.Find("trophylabel").GetComponent<UILabel>();
        string cupString = string.Empty;

        // HARDCORE, LEGEND, VETERAN and ROOKIE map to the hardcore, gold, silver and bronze
        // models. Any other difficulty, or no matching entry, leaves cupString empty and clears
        // the label.
        foreach (PopUpTrophies popUpTrophy in Instance.popUpTrophies) {
            if (cupType == popUpTrophy.cupType) {

                if (difficulty == Difficulty.HARDCORE) {
                    popUpTrophy.trophyObjectHardcore.SetActive(true);
                    cupString = cupType.ToString() + " - HARDCORE";
                } else if (difficulty == Difficulty.LEGEND) {
                    popUpTrophy.trophyObjectGold.SetActive(true);
                    cupString = cupType.ToString() + " - LEGEND";
                } else if (difficulty == Difficulty.VETERAN) {
                    popUpTrophy.trophyObjectSilver.SetActive(true);
                    cupString = cupType.ToString() + " - VETERAN";
                } else if (difficulty == Difficulty.ROOKIE) {
                    popUpTrophy.trophyObjectBronze.SetActive(true);
                    cupString = cupType.ToString() + " - ROOKIE";
                }
            }
        }

        // A cupType named A_B with LEGEND becomes "A B - LEGEND"; the spelling GOVERNERS in a name
        // is shown as GOVERNORS.
        cupString = cupString.Replace("_", " ");
        cupTypeAndDifficultyLabel.text = cupString.Replace("GOVERNERS", "GOVERNORS");

        isPopUpActive = true;
    }

    void HideAllTrophies() {
        foreach (PopUpTrophies popUpTrophy in Instance.popUpTrophies) {
            popUpTrophy.trophyObjectHardcore.SetActive(false);
            popUpTrophy.trophyObjectGold.SetActive(false);
            popUpTrophy.trophyObjectSilver.SetActive(false);
            popUpTrophy.trophyObjectBronze.SetActive(false);
        }
    }

    public void Hide() {
        HideAllTrophies();

        holder.SetActive(false);
        isPopUpActive = false;
    }

    [System.Serializable]
    public class PopUpTrophies {
        public CupType cupType;
        public GameObject trophyObjectBronze;
        public GameObject trophyObjectSilver;
        public GameObject trophyObjectGold;
        public GameObject trophyObjectHardcore;
    }
}
