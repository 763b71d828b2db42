/*
 * Holds references to the Text elements that show a player's name and attributes.
 */
using UnityEngine;
using UnityEngine.UI;

public class QUAVITIAPlayerDetails : MonoBehaviour {

	public Text name;
	public Text speed;
	public Text threePt;
	public Text dunk;
	public Text pass;
	public Text drible;
	public Text steal;
	public Text block;
	public Text clutch;
}
