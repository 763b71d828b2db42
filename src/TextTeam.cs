using UnityEngine;
using UnityEngine.UI;

public class TextTeam : MonoBehaviour {

    public Teams team;
	
	private Text textComp;
    public string text { get { return textComp.text; } set
    {
		// This is fetched lazily, so setting text before Start still works. Reading text before
		// Start throws.
		if(textComp == null)
		{
			textComp =  GetComponent<Text>();
		}
		textComp.text = value; } }
	// Use this for initialization
	void Start () {
		textComp =  GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
