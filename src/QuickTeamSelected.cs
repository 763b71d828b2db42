using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One side's chosen team in the quick team selection: its logo, name and two players.
/// </summary>
public class QuickTeamSelected : MonoBehaviour {
	public QuickTeamItem teamItem;

	public Image logo;
	public Text teamName;
	public Text player1Name;
	public Text player2Name;

	public void Load (QuickTeamItem _teamItem, bool withTransition) {
		teamItem = _teamItem;
		logo.sprite = teamItem.logo.sprite;
		teamName.text = teamItem.team.displayName;
		player1Name.text = teamItem.player1.formatedName;
		player2Name.text = teamItem.player2.formatedName;

		if (withTransition) {
			// Pops in from half size.
			transform.localScale = Vector3.one * 0.5f;
			transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
		}
	}
}
