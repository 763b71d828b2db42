/*
 * Shows a horizontal roster of selectable avatars for one team and reports which one the user
 * picks. LoadTeamRoster reuses existing children of the container, creates more from the prefab
 * when needed, and sizes the container to fit them. OnEnable narrows the viewport camera to the
 * scroll view's area. A pick invokes onAvatarSelected and hides the picker, while Clear destroys
 * every child.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// These UnityEvent subclasses are marked serializable so fields of these types can be shown and
/// wired in the Inspector.
/// </summary>
[System.Serializable]
public class SelectableAvatarEvent : UnityEngine.Events.UnityEvent<SelectableAvatar> {}

[System.Serializable]
public class BasketPlayerEvent : UnityEngine.Events.UnityEvent<BasketPlayer> {}


public class AvatarSelection : MonoBehaviour {

    public AvatarLineup avatarLineup;
    public GameObject selectableAvatarPrefab;
    public GameObject container;

    public int margin;

    public SelectableAvatarEvent onAvatarSelected;

    public Camera viewportCamera;
    public RectTransform canvasTransform;
    public RectTransform scrollViewTransform;

    void OnEnable()
    {
        ResizeViewport();
    }

    /// <summary>
    /// Fits the camera's viewport rect to the scroll view's horizontal span. Only offsetMin is
    /// read, so equal left and right insets are assumed.
    /// </summary>
    private void ResizeViewport()
    {
        //get new x position and width of viewport camera
        //by calculating offsetMax and offsetMin
        
        //calculate offsetMin
        Vector2 offsetMin = scrollViewTransform.offsetMin;
        //convert offsetMin to [0,1] range
        float viewportMinWidthRatio = offsetMin.x / canvasTransform.sizeDelta.x;

        float canvasRatio = canvasTransform.sizeDelta.x / canvasTransform.sizeDelta.y;
        float screenRatio = ((float)Screen.width / Screen.height);
        
        //offset the viewport width to seem smaller becase: canvas width (1334) seems to fit the device screen width(2960) when in fact it doesn't
        float viewportWidthRatioOffset = (1f - (canvasRatio/ screenRatio)) * 0.5f; 

        //calculate the mid x position of the viewport
        float viewportXMid = (1f - viewportWidthRatioOffset * 2) * viewportMinWidthRatio;
        // For example, a 1334x750 canvas on a 2960x1440 screen with offsetMin.x of 200 gives a
        // ratio of 0.150 and an offset of 0.067. That yields an x of 0.197 and a width of 0.606,
        // centred on the screen.
        viewportXMid += viewportWidthRatioOffset;

        //set the camera rect based on the x mid position and width remaining after the mid point        
        viewportCamera.rect = new Rect(viewportXMid, 0, 1 - viewportXMid * 2, 1);            
    }
    
    /// <summary>
    /// In campaign mode with current conference data, the roster is limited to that conference, and
    /// otherwise it is all active players of the team. Players with excluded ids are left out.
    /// </summary>
    public void LoadTeamRoster(Teams team, bool _isHome = true, int[] excludedPlayerIDs = null)
    {
        gameObject.SetActive(true);

        List<BasketPlayer> players = null;

        ConferenceData data = null;

        if (ScreenManagerSingleton.Instance.isOnCampaignMode)
        {
            data = CampaignManager.instance.GetCurrentConferenceData();
        }

        if (data != null)
        {
            players = PlayerConfig.instance.GetActivePlayersOfTeamInConference(team, data.conference, excludedPlayerIDs);
        }
        else
        {
            players = PlayerConfig.instance.GetActivePlayersOfTeam(team, excludedPlayerIDs);
        }

        BasketballTeam basketballTeam = TeamConfig.instance.GetTeam(team);

        
        // Inactive children are included so that avatars hidden by Hide are reused. A reused
        // avatar keeps its position and listener, and Initialize only resets its lock and unlock
        // button.
        SelectableAvatar[] children = container.GetComponentsInChildren<SelectableAvatar>(true);
        container.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        float width = 200;
        bool isLocked = false;

        // Children beyond players.Count are not touched by this loop.
        for (int i = 0, len = players.Count; i < len; i++)
        {
            SelectableAvatar selectableAvatar = null;

            if (i < children.Length)
            {
                selectableAvatar = children[i];                
                selectableAvatar.Initialize();                
            }
            else
            {
                GameObject avatar = Instantiate(selectableAvatarPrefab, container.transform);
                avatar.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
                avatar.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
                avatar.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
                // Each new avatar is anchored left at margin + i * (width + margin). With a margin
                // of 20, the avatar at i = 2 sits at 20 + 2 * 220 = 460.
                avatar.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(margin + i * (width + margin), 0, 0);

                selectableAvatar = avatar.GetComponent<SelectableAvatar>();
                selectableAvatar.onSelect.AddListener(OnAvatarSelected);                
            }

            selectableAvatar.gameObject.SetActive(true);
            selectableAvatar.Load(new PlayerInfo() { player = players[i], isHome = _isHome, team = basketballTeam } );

            // isLocked comes from the avatar itself. Any locked entry brings up the user panel
            // after the loop.
            if (selectableAvatar.isLocked)
            {
                isLocked = true;
            }

            selectableAvatar.avatarLoader.avatarParts.SetLayer(LayerMask.NameToLayer("3dUIObjects"));
        }
        //the container width is the number of players plus the margin added between and around them
        container.GetComponent<RectTransform>().sizeDelta = new Vector2(margin + players.Count * (width + margin), 0);
        if (isLocked)
        {
            UserPanel.Show();
        }
    }


    public void Clear()
    {
        // Counts down from the last child. Destroy takes effect at the end of the frame, so the
        // children can still be found until then.
        for (int i = container.transform.childCount; i > 0; i--)
        {
            Destroy(container.transform.GetChild(i-1).gameObject);
        }
    }

    public void OnAvatarSelected(SelectableAvatar selectableAvatar)
    {
        if (onAvatarSelected != null)
            onAvatarSelected.Invoke(selectableAvatar);
        Hide();
    }

    /// <summary>
    /// Every child is deactivated so that the next roster shows only the entries it loads.
    /// </summary>
    public void Hide()
    {
        UserPanel.Hide();

        gameObject.SetActive(false);        
        for (int i = 0, len = container.transform.childCount; i < len; i++)
        {
            container.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
