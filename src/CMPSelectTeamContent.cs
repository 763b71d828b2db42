/*
 * Builds a horizontal carousel of team logo buttons from the team config and styles them by
 * position: the button nearest this object's x is upright, enlarged, fully opaque and clickable,
 * while those to either side are turned away, dimmed and disabled. Awake loads the teams and calls
 * CreateTeams, which calls SetVariables; that collects the container's children into Buttons, runs
 * RotateChild once and schedules OnEndDrag. OnDrag restyles during a drag. OnEndDrag snaps the
 * container to the nearest button and, on its first call, fixes maxDistance, after which
 * RotateChild moves buttons that drift past it to the opposite end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class CMPSelectTeamContent : MonoBehaviour
{
	/// <summary>
	/// Filled in Awake from the config; its order sets the sibling order of the created buttons and
	/// the order of TeamLogos.
	/// </summary>
	public List<BasketballTeam> basketballTeams;
	/// <summary>
	/// One entry per team in team order; an entry is null when its logo failed to load.
	/// </summary>
	public List<Sprite> TeamLogos;
	private List<GameObject> rosterItems;
	public GameObject teamRosterPrefab;
	/// <summary>
	/// Parent of every button; LerpToButton moves its local position, and it needs a RectTransform
	/// and a GridLayoutGroup.
	/// </summary>
	public GameObject screenContainer;

    /// <summary>
    /// RotateChild measures each entry of buttonDistance against this transform's world x.
    /// </summary>
    public Transform center;
    public GameObject[] Buttons;
    /// <summary>
    /// Half-width of the band around this object's x in which a button counts as centred; OnEnable
    /// overwrites it.
    /// </summary>
    public float distanceToRotate;
    /// <summary>
    /// Duration in seconds of the rotation tweens in RotateChild.
    /// </summary>
    public float rotateSpeed;

    private static CMPSelectTeamContent instance = null;
    public static CMPSelectTeamContent Instance
    {
        get { return instance; }
    }
    // Use this for initialization
    void Awake()
    {
		TeamConfig teamConfig = Resources.Load ("Teams/Teams") as TeamConfig;
		TeamLogos = new List<Sprite> ();
		basketballTeams = new List<BasketballTeam> (teamConfig.teams);
        // 200 wide per team, so 12 teams give a 2400 by 300 container.
        screenContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(basketballTeams.Count * 200,300);
		rosterItems = new List<GameObject> ();
		CreateTeams ();
    }


	private void CreateTeams()
	{
		for( int i = 0; i < basketballTeams.Count; i++ )
		{
			BasketballTeam team = basketballTeams[ i ];
			
			GameObject rosterItem = GameObject.Instantiate( teamRosterPrefab );
			rosterItem.name = team.TeamID.ToString();
			// Passing false keeps the prefab's local position and scale under the new parent.
			rosterItem.transform.SetParent( screenContainer.transform, false );
			rosterItem.AddComponent ( typeof(CMPTeamButton) );
			var logoImage =rosterItem.GetComponent<Image>();
            string l_logoLocation = team.logoLocation;

			Sprite TeamLogo = (Resources.Load <Sprite>( l_logoLocation ));


			logoImage.sprite = TeamLogo;
            if (TeamLogo != null)
                TeamLogo.name = team.TeamID.ToString();
			TeamLogos.Add( TeamLogo );

			var btn = rosterItem.GetComponent<Button>();
			var btnColor = btn.colors;
			// Every button starts at half alpha; RotateChild raises only the centred one to full
			// alpha.
			btnColor.highlightedColor = new Color(1, 1, 1, 0.5f);
			btnColor.normalColor = new Color(1, 1, 1, 0.5f);
			btn.colors = btnColor;


			// This check only logs; a missing logo leaves the button without a sprite.
			if (TeamLogo ==null)
			{
				Debug.Log("logo location " + l_logoLocation +" ");
			}
				
			rosterItems.Add( rosterItem );
		}

        SetVariables();
    }


    /// <summary>
    /// Copies the container's children in sibling order, so Buttons holds every child present, not
    /// only the created ones.
    /// </summary>
    void SetVariables()
    {
        int childCount = screenContainer.transform.childCount;              
        Buttons = new GameObject[childCount];
        int c = 0;
        foreach (Transform child in screenContainer.transform)
        {
            Buttons[c] = child.transform.gameObject;
            c++;
        }

        // Parallel to Buttons: entry i is the horizontal offset of Buttons[i] from center.
        buttonDistance = new float[Buttons.Length];

        screenContainer.transform.localPosition = new Vector3(0, 0, 0);

        RotateChild();
        // Invoke looks the method up by name, so renaming OnEndDrag breaks this call silently.
        Invoke("OnEndDrag", 0.2f);
    }

    public void OnDrag()
    {
        RotateChild();
        
    }

    void OnEnable()
    {
        Camera.main.orthographic = false;
        // Any scene other than CreateMyPlayer uses the wider band of 20.
        if (Application.loadedLevelName == "CreateMyPlayer")
        {
            distanceToRotate = 2;
        }
        else
        {
            distanceToRotate = 20;
        }
    }

    /// <summary>
    /// Sorts each button into three cases by world x: with this object at 0 and distanceToRotate
    /// 20, x = -25 is left (Y 280), x = 25 is right (Y 80), x = 5 is centred (upright, scale 1.3).
    /// A button exactly on a band edge matches no branch and keeps its last styling.
    /// </summary>
    void RotateChild()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            ButtonXPos = Buttons[i].transform.position.x;

            float distMinXAnchor = this.transform.position.x + distanceToRotate;
            float distMaxXAnchor = this.transform.position.x - distanceToRotate;

            if (ButtonXPos < distMaxXAnchor)
            {
                var btn = Buttons[i].GetComponent<Button>();
                var btnColor = btn.colors;
                btnColor.highlightedColor = new Color(1, 1, 1, 0.5f);
                btnColor.normalColor = new Color(1, 1, 1, 0.5f);
                btn.colors = btnColor;

                Buttons[i].GetComponent<Button>().interactable = false;
                
                Buttons[i].transform.DORotate(new Vector3(0, 280, -1), rotateSpeed);
                Buttons[i].transform.DOScale(new Vector3(1, 1, 1), 0.2f);
            }
            else if (ButtonXPos > distMinXAnchor)
            {
                var btn = Buttons[i].GetComponent<Button>();
                var btnColor = btn.colors;
                btnColor.highlightedColor = new Color(1, 1, 1, 0.5f);
                btnColor.normalColor = new Color(1, 1, 1, 0.5f);
                btn.colors = btnColor;

                Buttons[i].GetComponent<Button>().interactable = false;
                
                Buttons[i].transform.DORotate(new Vector3(0, 80, -1), rotateSpeed);
                Buttons[i].transform.DOScale(new Vector3(1, 1, 1), 0.2f);
            }
            else if(ButtonXPos > distMaxXAnchor && ButtonXPos < distMinXAnchor )
            {
                var btn = Buttons[i].GetComponent<Button>();
                var btnColor = btn.colors;
                btnColor.highlightedColor = new Color(1, 1, 1, 1f);
                btnColor.normalColor = new Color(1, 1, 1, 1f);
                btn.colors = btnColor;

                Buttons[i].GetComponent<Button>().interactable = true;
                
                Buttons[i].transform.DORotate(new Vector3(0, 0, 0), rotateSpeed);
                Buttons[i].transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f);
            }

            // Positive when the button lies left of center.
            buttonDistance[i] = center.transform.position.x - Buttons[i].transform.position.x;

            // No wrapping happens until GetMaxDistance has run once from OnEndDrag.
            if(HasMaxDistance)
            {
                if(buttonDistance[i] > maxDistance)
                {
                    // Read before SetAsLastSibling, so this is the previous last child's x and the
                    // moved button lands 180 to its right.
                    float MostRightSiblingXPos = screenContainer.transform.GetChild(Buttons.Length - 1).GetComponent<RectTransform>().anchoredPosition.x;

                    Buttons[i].transform.SetAsLastSibling();

                    Buttons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(MostRightSiblingXPos + 180, -150);
                }
                else if (buttonDistance[i] < -maxDistance)
                {
                    // Read before SetAsFirstSibling, so the moved button lands 180 left of the
                    // previous first child.
                    float MostLeftSiblingXPos = screenContainer.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition.x;

                    Buttons[i].transform.SetAsFirstSibling();
                    Buttons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(MostLeftSiblingXPos - 180, -150);
                }
            }
        }
    }

    public void OnEndDrag()
    {
        // With the layout group off, the anchoredPosition changes made by RotateChild are not
        // overridden.
        screenContainer.GetComponent<GridLayoutGroup>().enabled = false;

        RotateChild();

        // Strict less-than keeps the lower index on ties; distances of -150, 30 and 210 pick index
        // 1.
        minDistance = Mathf.Abs(buttonDistance[0]);
        int minButtonNum = 0;

        for (int i = 0; i < Buttons.Length; i++)
        {
            if (Mathf.Abs(buttonDistance[i]) < minDistance)
            {
                minDistance = Mathf.Abs(buttonDistance[i]);
                minButtonNum = i;
            }
        }

        // Moving the container to minus the button's local x puts that button at the container's
        // origin.
        LerpToButton(Buttons[minButtonNum].transform.localPosition.x);
        // Uses the distances computed by the RotateChild call at the start of this method, before
        // the 0.5 second tween has moved anything.
        GetMaxDistance();
    }



    /// <summary>
    /// Runs only once; it starts from the absolute first distance and takes larger signed values,
    /// so distances of -300, -100 and 100 give 300.
    /// </summary>
    void GetMaxDistance()
    {
        if(HasMaxDistance == false)
        {
            maxDistance = Mathf.Abs(buttonDistance[0]);
            for (int i = 0; i < buttonDistance.Length; i++)
            {
                if(maxDistance < buttonDistance[i])
                {
                    maxDistance = buttonDistance[i];
                }
            }
            HasMaxDistance = true;
        }
        
    }

    /// <summary>
    /// Scratch values: minDistance for OnEndDrag's search, ButtonXPos for the current button in
    /// RotateChild.
    /// </summary>
    float minDistance, ButtonXPos;

    void LerpToButton(float xPos)
    {
        // OnComplete runs RotateChild again so the styling and wrapping match the final position.
        screenContainer.transform.DOLocalMove(new Vector3(-xPos, 0, 0), 0.5f).SetEase(Ease.Linear).OnComplete(RotateChild);
    }


    public float[] buttonDistance;

    public float maxDistance;

    bool HasMaxDistance = false;
}
