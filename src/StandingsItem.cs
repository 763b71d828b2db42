/*
 * Displays one standings row; Init writes the rank and the win and loss counts from elimTeam,
 * which must be set first.
 */
using UnityEngine;
using UnityEngine.UI;

public class StandingsItem : MonoBehaviour {
	public EliminationTeam elimTeam;
	public int pos;
	public Text num;
	public Image logo;
	public Text win;
	public Text lose;

	public void Init(){
		num.text = pos.ToString ();
		win.text = elimTeam.wins.ToString ();
		lose.text = elimTeam.lose.ToString ();
	}
}
