/*
 * Runs a trophy room scene. Awake registers the static instance and fills an NGUI grid with one
 * button per configured team, laying the grid out after a short delay. For a chosen team,
 * HandleTrophyRoom hides every trophy model and resets every collider, then for each cup asks the
 * user's unlocked trophies for the best difficulty, shows the matching tier model, tags that cup's
 * colliders with it, and shows only that team's banner. The colliders are gathered in Start, so
 * HandleTrophyRoom relies on Start having run. A static processing flag notifies subscribers each
 * time it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NGUI = UnityEngine.GUI;
using System;
using DarkTonic.MasterAudio;

#pragma warning disable 0414

public class TrophyController : MonoBehaviour
{
    /// <summary>
    /// Static backing delegate, so subscriptions do not depend on any instance existing.
    /// </summary>
    private static Action<bool>                     GameProcessingChanged;
    public static event Action<bool>                OnGameProcessingChanged
    {
        add     { GameProcessingChanged += value; }
        remove  { GameProcessingChanged -= value; }
    }

    /// <summary>
    /// Awake overwrites this, so the last instance to wake is the one the static methods use.
    /// </summary>
    private static TrophyController instance = null;
    public  static TrophyController Instance
    {
        get { return instance; }
    }

    [System.Serializable]
    public class TeamObjects
    {
        public TrophyTeam                   trophyTeam;
        public string                       spriteName;        
    }

    

	/// <summary>
	/// Each entry becomes one scroll view button, in array order.
	/// </summary>
	public TeamObjects[]                    teams;

    [System.Serializable]
	public class TrophyRoomTrophies
    {
        /// <summary>
        /// ShowTrophy matches this key against both these entries and the colliders.
        /// </summary>
        public CupType                      cupType;
        
        public GameObject                   trophyObjectBronze;
        public GameObject                   trophyObjectSilver;
        public GameObject                   trophyObjectGold;
        public GameObject                   trophyObjectHardcore;
        public GameObject                   trophyLight;
    }

    //* Trophy Room
    public TrophyRoomTrophies[]             trophyRoomTrophies;

    //Banners
    [System.Serializable]
    public class TeamBanners
    {
        public TrophyTeam                   team;
        public GameObject                   banner;
    }
    public TeamBanners[]                    teamBanners;

	//scroll view
	public GameObject                       teamScrollViewItemPrefab;
	public UIScrollView                     scrollview;
	public UIGrid                           grid;

    private CupType currentLoadingCup;

    
    //camera to move here
    public GameObject Trophies;
    public TrophyTypeCollider[] trophyTypeColliderCollection;

    private static bool                     isGameProcesssing;

    private int loadCounter;

	void Awake()
	{
		instance = this;
		// Filling the grid in Awake means the buttons exist before any Start runs.
		PopulateScrollView();
	}

	void Start()
	{
        loadCounter = 0;

        // Replaces any inspector-assigned array with the active TrophyTypeCollider components
        // found under Trophies.
        trophyTypeColliderCollection = Trophies.GetComponentsInChildren<TrophyTypeCollider>();

        MasterAudio.ChangePlaylistByName("SigeLang", true);

        InitializeCloudSave();
    }

    private void InitializeCloudSave()
    {
    }

    public void PopulateScrollView()
	{
		foreach (var team in teams)
		{
            // AddChild instantiates the prefab parented under the grid.
            GameObject button = NGUITools.AddChild(grid.gameObject, teamScrollViewItemPrefab);

            button.GetComponent<TeamItemButtonController>().Team = team.trophyTeam;
            button.GetComponent<TeamItemButtonController>().spriteLogo.spriteName = team.spriteName;
            button.GetComponent<TeamItemButtonController>().spriteLogo.MakePixelPerfect();

        }
        StartCoroutine(RepositionScrollView());
	}

	IEnumerator RepositionScrollView()
	{
		// Waits 0.35 seconds of scaled time, then lays out the grid and snaps the scroll view back
		// to its start.
		yield return new WaitForSeconds(0.35f);
		grid.Reposition();
		scrollview.ResetPosition();
	}

    public static void HandleTrophyRoom(TrophyTeam team)
    {
        // Hiding first is required because ShowTrophy only ever turns models on.
        Instance.HideAllTrophies();
        
        foreach (var cup in Instance.trophyRoomTrophies)
        {
            // Get legit earned difficulty in Unlocked Trophies Code
            Instance.ShowTrophy(cup.cupType, UserModel.instance.unlockedTrophies.GetBestTrophy(team.ToTeams(), cup.cupType));
        }

        Instance.ShowBanner(team);
    }

    private void ShowTrophy(CupType cupType, Difficulty difficulty)
    {
        foreach (var cup in trophyRoomTrophies)
        {
            if (cup.cupType == cupType)
            {
                // HARDCORE shows hardcore, LEGEND gold, VETERAN silver, ROOKIE bronze; any other
                // value, such as NONE, shows no model but is still logged and written to the
                // colliders.
                if (difficulty == Difficulty.HARDCORE)
                {
                    cup.trophyObjectHardcore.SetActive(true);
                }
                else if (difficulty == Difficulty.LEGEND)
                {
                    cup.trophyObjectGold.SetActive(true);
                }
                else if (difficulty == Difficulty.VETERAN)
                {
                    cup.trophyObjectSilver.SetActive(true);
                }
                else if (difficulty == Difficulty.ROOKIE)
                {
                    cup.trophyObjectBronze.SetActive(true);
                }

                debugLabel.text += string.Format("CUPTYPE: {0} QUALITY: {1} \n", cupType, difficulty.ToString());
            }
        }

        // Every collider of the cup gets the difficulty, even when no model was shown.
        foreach (var collider in trophyTypeColliderCollection)
        {
            if (collider.cupType == cupType)
            {
                collider.difficulty = difficulty;
            }
        }
    }

    public UILabel debugLabel;
    private void HideAllTrophies()
    {
        foreach (var cup in trophyRoomTrophies)
        {
            cup.trophyObjectHardcore.SetActive(false);
            cup.trophyObjectGold.SetActive(false);
            cup.trophyObjectSilver.SetActive(false);
            cup.trophyObjectBronze.SetActive(false);
        }

        foreach (var collider in trophyTypeColliderCollection)
        {
            // NONE marks the collider as having no earned trophy until ShowTrophy sets it again.
            collider.difficulty = Difficulty.NONE;
        }
    }

    private void ShowBanner(TrophyTeam team)
    {
        // After hiding all banners, every entry whose team matches is turned on; with no match
        // none is shown.
        HideAllBanners();
        foreach (var banner in teamBanners)
        {
            if (banner.team == team)
                banner.banner.SetActive(true);
        }
    }

    private void HideAllBanners()
    {
        foreach (var banner in teamBanners)
        {
            banner.banner.SetActive(false);
        }
    }

    public static void TurnOnTrophyLight(CupType cupType)
    {
    }

    // Turns off all trophy lights
    public static void TurnOffAllTrophyLight()
    {
        // Deactivates the light of each configured cup, relying on the static instance being set.
        foreach(var cup in Instance.trophyRoomTrophies)
        {
            cup.trophyLight.SetActive(false);
        }
    }

    public static bool IsGameProcesssing
    {
        get { return isGameProcesssing; }
        // Subscribers are notified on every assignment, even when the value is unchanged; the null
        // check skips the call when nobody is subscribed.
        set
        {   isGameProcesssing = value;
            if (GameProcessingChanged != null)
                GameProcessingChanged(isGameProcesssing);
        }
    }

    public void GoToMainScreenRoom()
    {
        // Leaves the trophy room by loading the named scene through SceneLoader.
        SceneLoader.LoadScene("ScreenTest");
    }
}
