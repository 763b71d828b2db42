using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cup in the campaign's conference list: its title, the coins and gems it pays and whether its
/// trophy is owned. ConferenceItemSelector turns `selected` on for the clicked item.
/// </summary>
public class ConferenceItem : MonoBehaviour {
	public Text titleText;
	public Text coinsText;
	public Text gemsText;
	public GameObject trophyUnlocked;
	public GameObject selected;

	public void Setup (int coins, int gems, string title, bool isTrophyUnlocked) {
		titleText.text = title;
		coinsText.text = coins.ToString();
		gemsText.text = gems.ToString();
		trophyUnlocked.SetActive(isTrophyUnlocked);
	}
}
