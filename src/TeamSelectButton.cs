using UnityEngine;
using UnityEngine.UI;
using System;
public class TeamSelectButton : MonoBehaviour {

    public Teams team;
    public Text teamName;
    public Button button;
    public Action<Teams> MoveToConference;
	public GameObject chooseConference;
	// Use this for initialization
	void Start () {
        button = GetComponent<Button>();
        // The listener is added once, in Start, so clicks before Start do nothing.
        button.onClick.AddListener(onClicked);
	}

	private	void onClicked()
	{
        //create a new save data

        float randomValue = UnityEngine.Random.value;
        BSDebugger.Log(randomValue + " = " + Mathf.RoundToInt(randomValue));

        CampaignManager.instance.CreateTeamData(team);

        // Hides the whole team grid, the button's parent, and then opens the conference choice.
        transform.parent.gameObject.SetActive(false);
        chooseConference.SetActive(true);

	}
	
	// Update is called once per frame
	void Update () {
	}
}
