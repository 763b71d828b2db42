/*
 * Edit-mode tool: ticking CreateTeamButtons rebuilds this grid with one prefab button per Teams
 * value, named and labelled with that value.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
[ExecuteInEditMode]
public class TeamGridOrganizer : MonoBehaviour {

    public bool CreateTeamButtons = false;
    public GameObject buttonPrefab;
    
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {

        if(CreateTeamButtons)
        {
            // Cleared first so the rebuild runs once per tick rather than every frame.
            CreateTeamButtons = false;
            //let's create the buttons
            for (int i = transform.childCount - 1; i >= 0; i-- )
            {
                DestroyImmediate(transform.GetChild(i).gameObject);
            }

            foreach (Teams team in Enum.GetValues(typeof(Teams)))
            {

                GameObject button = Instantiate(buttonPrefab);
                // Assigning transform.parent keeps the button's world position rather than its
                // local layout.
                button.transform.parent = transform;
                button.name = team.ToString();
                TeamSelectButton buttonComp = button.GetComponent<TeamSelectButton>();
                buttonComp.team = team;
                buttonComp.teamName.text = team.ToString();
            }

            GameObject extraButton = Instantiate(buttonPrefab);
        }
    }

    public void MoveToConference(Teams team)
    {

    }
}
