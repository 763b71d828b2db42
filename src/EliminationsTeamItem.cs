/*
 * Holds the Inspector references for one team's roster entry on the elimination screen.
 */
using UnityEngine;
using UnityEngine.UI;

#region UI
public class EliminationsTeamItem : MonoBehaviour {
	public Teams team;
	public Image teamImage;
	public Text detailText;

	public Image fadePanel;
	public GameObject questionMark;
	
	public GameObject detailBox;
	public Text nextText;
} 
#endregion
