using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One team in the quick team grid with the two players drawn for it. A tap on its Button reports
/// the item through onClick.
/// </summary>
public class QuickTeamItem : MonoBehaviour {
	public Action<QuickTeamItem> onClick;

	public BasketballTeam team;
	public BasketPlayer player1;
	public BasketPlayer player2;

	public Image logo;
	public Text teamName;
	public GameObject selected;

	void Awake () {
		GetComponent<Button>().onClick.AddListener(() => {
			if (onClick != null) onClick(this);
		});
	}

	public void Load (BasketballTeam _team, BasketPlayer _player1, BasketPlayer _player2) {
		team = _team;
		player1 = _player1;
		player2 = _player2;
		logo.sprite = Resources.Load<Sprite>(team.logoLocation);
		teamName.text = team.displayName;
		WillSelect(false);
	}

	public void WillSelect (bool willSelect) {
		selected.SetActive(willSelect);
	}
}
