/*
 * Shows the 3D player avatars of the lineup screen: four slots for the two teams' active players,
 * or two for the match MVPs. GetPlayerIndex fixes the slot order, putting team 1 at slots 0 and 2
 * and team 2 at slots 1 and 3. Clicking an unlocked lineup avatar opens AvatarSelection with that
 * team's roster, minus the two players on the court, and remembers the clicked slot.
 * OnNewAvatarSelected later writes the pick into TeamPlayerSelectionManager for that slot.
 * Listeners for player, jersey and shoe changes are added at the end of ShowActiveLineup and
 * removed by Clear and OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvatarLineup : MonoBehaviour
{
    /// <summary>
    /// Name labels created by ShowActiveLineup, one per slot in slot order, so index i matches
    /// selectableAvatars[i]. The list stays empty in the MVP view.
    /// </summary>
    List<Text> playerNameTexts = new List<Text>();

    /// <summary>
    /// The AvatarLineup that woke most recently. The static WillEnableCamera goes through it and
    /// does nothing while it is null.
    /// </summary>
    public static AvatarLineup instance;

    public GameObject selectableAvatarPrefab;
    public AvatarSelection avatarSelection;
    public Transform[] slots;
    public SelectableAvatar[] selectableAvatars;

    /// <summary>
    /// The lineup slot whose click opened the roster. OnNewAvatarSelected compares against it by
    /// reference to know which position to fill.
    /// </summary>
    public SelectableAvatar currentSelectableAvatarLineup;

    public GameObject playerNameHolderPrefab;
    public Vector3 playerNameHolderPosition;

    /// <summary>
    /// Both prefabs are deactivated so that their Instantiate copies start hidden and appear only
    /// after being filled in. Jersey materials are cached here and unloaded again in OnDestroy.
    /// </summary>
    void Awake()
    {
        instance = this;
        selectableAvatarPrefab.SetActive(false);
        playerNameHolderPrefab.SetActive(false);
        TeamConfig.instance.CacheJerseyMaterials();
    }

    public static void WillEnableCamera(bool willEnable)
    {
        if (instance != null)
        {
            instance.gameObject.SetActive(willEnable);
        }
    }

    /// <summary>
    /// MVP view with two slots, 0 for team 1 and 1 for team 2, each locked so clicks do nothing.
    /// SetEventListeners is not called here, so later jersey, shoe or player changes are not shown.
    /// </summary>
    public void ShowLineupMVP(BasketPlayer team1MVP, BasketPlayer team2MVP)
    {
        Clear();
        InitializeAvatars(2);        
        
        for (int i = 0, len = selectableAvatars.Length; i < len; i++)
        {
            var selectableAvatar = selectableAvatars[i];
            selectableAvatar.gameObject.SetActive(true);

            PlayerInfo info = new PlayerInfo();
            // With count 2 only indices 0 and 1 exist, and they match GetPlayerIndex(1, 1) and
            // GetPlayerIndex(2, 1), so both branches are taken once.
            if (i == GetPlayerIndex(1, 1))
            {
                info.player = team1MVP;
                // A userJerseyIndex of 0 puts the user's team in home jerseys, and the opponent
                // test below is its inverse. For example, index 1 gives team 1 away and team 2
                // home.
                info.isHome = BSGameManager.userJerseyIndex == 0;
                info.shoeId = UserModel.instance.activeShoeItemID;
                info.team = TeamPlayerSelectionManager.Instance.Team1;
            }
            else if (i == GetPlayerIndex(2, 1))
            {
                info.player = team2MVP;
                info.isHome = BSGameManager.userJerseyIndex != 0;
                info.shoeId = BSGameManager.opponentShoeIndex;
                info.team = TeamPlayerSelectionManager.Instance.Team2;                   
            }

            selectableAvatars[i].Load(info);
            selectableAvatars[i].isLocked = true;
            selectableAvatars[i].border.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the array with count new copies, one per slot, so slots must have at least count
    /// entries. Each copy is parented to its slot, reset to the slot's origin, and reports clicks
    /// to OnAvatarLineupSelected.
    /// </summary>
    void InitializeAvatars(int count)
    {
        selectableAvatars = new SelectableAvatar[count];


        for (int i = 0, len = selectableAvatars.Length; i < len; i++)
        {
            GameObject avatar = Instantiate(selectableAvatarPrefab, slots[i].position, Quaternion.identity, slots[i]);
            avatar.transform.localPosition = Vector3.zero;
            SelectableAvatar selectableAvatar = avatar.GetComponent<SelectableAvatar>();

            selectableAvatars[i] = selectableAvatar;
            selectableAvatar.onSelect.AddListener(OnAvatarLineupSelected);
        }
    }

    public void ShowActiveLineup()
    {
        Clear();
        InitializeAvatars(4);

        // When no team 1 player has been chosen yet, both teams default to the first two active
        // players of two fixed teams. Each list must hold at least two players or the indexing
        // throws.
        if (TeamPlayerSelectionManager.Instance.Team1Player1 == null)
        {
            List<BasketPlayer> team1players = PlayerConfig.instance.GetActivePlayersOfTeam(Teams.Blackwater, null);
            List<BasketPlayer> team2players = PlayerConfig.instance.GetActivePlayersOfTeam(Teams.GlobalPort, null);

            TeamPlayerSelectionManager.Instance.SetTeam1(TeamConfig.instance.GetTeam(Teams.Blackwater), team1players[0], team1players[1]);
            TeamPlayerSelectionManager.Instance.SetTeam2(TeamConfig.instance.GetTeam(Teams.GlobalPort), team2players[0], team2players[1]);
        }


        for (int i = 0, len = selectableAvatars.Length; i < len; i++)
        {
            // Labels are added in loop order, so playerNameTexts[i] belongs to slot i and the
            // later lookups by index line up.
            GameObject playerNameHolder = Instantiate(playerNameHolderPrefab, slots[i]);

            RectTransform playerNameHolderTransform = playerNameHolder.GetComponent<RectTransform>();
            playerNameHolderTransform.anchoredPosition3D = playerNameHolderPosition;
            playerNameTexts.Add(playerNameHolderTransform.GetChild(0).GetComponent<Text>());

            var selectableAvatar = selectableAvatars[i];
            var playerNameText = playerNameTexts[i];

            selectableAvatar.gameObject.SetActive(true);
            playerNameText.GetComponent<RectTransform>().parent.gameObject.SetActive(true);

            PlayerInfo info = new PlayerInfo();

            if (i == GetPlayerIndex(1, 1))
            {
                info.player = TeamPlayerSelectionManager.Instance.Team1Player1;
                info.isHome = BSGameManager.userJerseyIndex == 0;
                info.shoeId = UserModel.instance.activeShoeItemID;
                info.team = TeamPlayerSelectionManager.Instance.Team1;

                if (info.player != null)
                {
                    playerNameText.text = info.player.firstName + "\n" + info.player.lastName;
                }

                // Each slot is linked to its teammate so that a roster opened from it can exclude
                // both current players by their ids.
                selectableAvatar.teammateAvatar = selectableAvatars[GetPlayerIndex(1, 2)];


            }
            else if (i == GetPlayerIndex(1, 2))
            {
                info.player = TeamPlayerSelectionManager.Instance.Team1Player2;
                info.isHome = BSGameManager.userJerseyIndex == 0;
                info.shoeId = UserModel.instance.activeShoeItemID;
                info.team = TeamPlayerSelectionManager.Instance.Team1;

                if (info.player != null)
                {
                    playerNameText.text = info.player.firstName + "\n" + info.player.lastName;
                }

                selectableAvatar.teammateAvatar = selectableAvatars[GetPlayerIndex(1, 1)];
            }
            else if (i == GetPlayerIndex(2, 1))
            {
                info.player = TeamPlayerSelectionManager.Instance.Team2Player1;
                info.isHome = BSGameManager.userJerseyIndex != 0;
                info.shoeId = BSGameManager.opponentShoeIndex;
                info.team = TeamPlayerSelectionManager.Instance.Team2;

                if (info.player != null)
                {
                    playerNameText.text = info.player.firstName + "\n" + info.player.lastName;
                }

                selectableAvatar.teammateAvatar = selectableAvatars[GetPlayerIndex(2,2)];
            }
            else if (i == GetPlayerIndex(2, 2))
            {
                info.player = TeamPlayerSelectionManager.Instance.Team2Player2;
                info.isHome = BSGameManager.userJerseyIndex != 0;
                info.shoeId = BSGameManager.opponentShoeIndex;
                info.team = TeamPlayerSelectionManager.Instance.Team2;

                if (info.player != null)
                {
                    playerNameText.text = info.player.firstName + "\n" + info.player.lastName;
                }

                selectableAvatar.teammateAvatar = selectableAvatars[GetPlayerIndex(2, 1)];
            }

            selectableAvatars[i].Load(info);
            selectableAvatars[i].border.SetActive(false);

            // Team 1 slots are unlocked, and in campaign mode or during a time-out both team 2
            // slots are locked. These writes repeat on every pass of the loop, which is why they
            // can reach slots that are not loaded yet.
            selectableAvatars[GetPlayerIndex(1, 1)].isLocked = false;
            selectableAvatars[GetPlayerIndex(1, 2)].isLocked = false;

            if ((ScreenManagerSingleton.Instance.isOnCampaignMode || ScreenManagerSingleton.Instance.isTimeOut))
            {
                selectableAvatars[GetPlayerIndex(2, 1)].isLocked = true;
                selectableAvatars[GetPlayerIndex(2, 2)].isLocked = true;
            }
        }

        // Listeners are added only after every slot has been loaded and labelled.
        SetEventListeners();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    private void OnDestroy()
    {
        ClearEventListeners();
        TeamConfig.instance.UnloadCache();
    }
       
    /// <summary>
    /// Only the team 1 slots, 0 and 2, take the user's new shoe. The null check covers the time
    /// after Clear.
    /// </summary>
    public void OnActiveShoeItemIDChanged(int shoeId)
    {
        if (selectableAvatars == null) return;
        for (int i = 0, len = selectableAvatars.Length; i < len; i++)
        {
            if (i == GetPlayerIndex(1, 1) || i == GetPlayerIndex(1, 2))
            {
                selectableAvatars[i].avatarLoader.SwitchShoes(shoeId);
            }
        }
    }

    /// <summary>
    /// isHome carries the user jersey index. A value of 0 gives the team 1 slots home jerseys and
    /// the others away, and any other value gives the reverse.
    /// </summary>
    public void onUserJerseyIndexChanged(int isHome)
    {
        if (selectableAvatars == null) return;

        for (int i = 0, len = selectableAvatars.Length; i < len; i++)
        {
            if (i == GetPlayerIndex(1, 1) || i == GetPlayerIndex(1, 2))
            {
                selectableAvatars[i].avatarLoader.SwitchJerseyHome(isHome == 0);
            }
            else
            {
                selectableAvatars[i].avatarLoader.SwitchJerseyHome(isHome != 0);
            }
        }
    }

    

    /// <summary>
    /// Each subscription here pairs one to one with ClearEventListeners. Adding twice without
    /// clearing would make each handler run twice per event.
    /// </summary>
    public void SetEventListeners()
    {
        TeamPlayerSelectionManager.Instance.onTeam1Player1Changed += OnTeam1Player1Changed;
        TeamPlayerSelectionManager.Instance.onTeam1Player2Changed += OnTeam1Player2Changed;

        TeamPlayerSelectionManager.Instance.onTeam2Player1Changed += OnTeam2Player1Changed;
        TeamPlayerSelectionManager.Instance.onTeam2Player2Changed += OnTeam2Player2Changed;

        BSGameManager.onUserJerseyIndexChanged += onUserJerseyIndexChanged;
        UserModel.instance.onActiveShoeItemIDChanged += OnActiveShoeItemIDChanged;
    }

    /// <summary>
    /// Removing a handler that was never added has no effect on a C# delegate, so this can run
    /// before any SetEventListeners call.
    /// </summary>
    public void ClearEventListeners()
    {
        TeamPlayerSelectionManager.Instance.onTeam1Player1Changed -= OnTeam1Player1Changed;
        TeamPlayerSelectionManager.Instance.onTeam1Player2Changed -= OnTeam1Player2Changed;

        TeamPlayerSelectionManager.Instance.onTeam2Player1Changed -= OnTeam2Player1Changed;
        TeamPlayerSelectionManager.Instance.onTeam2Player2Changed -= OnTeam2Player2Changed;

        BSGameManager.onUserJerseyIndexChanged -= onUserJerseyIndexChanged;
        UserModel.instance.onActiveShoeItemIDChanged -= OnActiveShoeItemIDChanged;
    }

    /// <summary>
    /// Tears down the current lineup before a rebuild. It drops the listeners, hides and empties
    /// the roster picker, destroys every avatar and every label holder, and then nulls the array,
    /// which the jersey and shoe handlers take as nothing to update.
    /// </summary>
    public void Clear()
    {        
        ClearEventListeners();        
        avatarSelection.gameObject.SetActive(false);
        avatarSelection.Clear();

        // Labels are destroyed only while avatars exist. After one Clear both collections are
        // empty, so another call only repeats the listener removal and the hiding.
        if (selectableAvatars != null)
        {
            for (int i = 0, len = selectableAvatars.Length; i < len; i++)
            {
                if (selectableAvatars[i] == null)
                    continue;

                selectableAvatars[i].onSelect.RemoveAllListeners();
                Destroy(selectableAvatars[i].gameObject);
            }

            for (int i = 0; i < playerNameTexts.Count; i++)
            {
                if (playerNameTexts[i] == null)
                    continue;

                // The label's parent is the instantiated holder, so destroying it removes the
                // whole name plate.
                Destroy(playerNameTexts[i].GetComponent<RectTransform>().parent.gameObject);
            }
            playerNameTexts.Clear();

            selectableAvatars = null;
        }
    }
    
    /// <summary>
    /// The clicked player and its teammate both go into the exclusion list, so the roster offers
    /// neither. teammateAvatar is set only in the four-slot view, and MVP slots are locked and
    /// never get here.
    /// </summary>
    public void OnAvatarLineupSelected(SelectableAvatar selectableAvatarLineup)
    {
        currentSelectableAvatarLineup = selectableAvatarLineup;

        int[] ids = new int[2];
        ids[0] = selectableAvatarLineup.avatarLoader.playerInfo.player.currentIndex;
        ids[1] = selectableAvatarLineup.teammateAvatar.avatarLoader.playerInfo.player.currentIndex;

        avatarSelection.LoadTeamRoster(selectableAvatarLineup.avatarLoader.playerInfo.team.TeamID, selectableAvatarLineup.avatarLoader.playerInfo.isHome, ids);
    }

    /// <summary>
    /// Compares the remembered slot by reference against the four positions and assigns the picked
    /// player to the matching one. Indices up to 3 are read, so the four-slot array must be in
    /// place.
    /// </summary>
    public void OnNewAvatarSelected(SelectableAvatar selectableAvatar)
    {
        print("NEW " + selectableAvatar.avatarLoader.playerInfo.player.lastName);
        if (currentSelectableAvatarLineup == selectableAvatars[GetPlayerIndex(1, 1)])
        {
            TeamPlayerSelectionManager.Instance.Team1Player1 = selectableAvatar.avatarLoader.playerInfo.player;                        
        }
        else if (currentSelectableAvatarLineup == selectableAvatars[GetPlayerIndex(1, 2)])
        {
            TeamPlayerSelectionManager.Instance.Team1Player2 = selectableAvatar.avatarLoader.playerInfo.player;
        }
        else if (currentSelectableAvatarLineup == selectableAvatars[GetPlayerIndex(2, 1)])
        {
            TeamPlayerSelectionManager.Instance.Team2Player1 = selectableAvatar.avatarLoader.playerInfo.player;
        }
        else if (currentSelectableAvatarLineup == selectableAvatars[GetPlayerIndex(2, 2)])
        {
            TeamPlayerSelectionManager.Instance.Team2Player2 = selectableAvatar.avatarLoader.playerInfo.player;
        }
    }

    /// <summary>
    /// Maps a team and player number to a slot: team 1 gives 0 and 2, and team 2 gives 1 and 3. Any
    /// team other than 1 counts as team 2, and any player other than 1 counts as the second, so (2,
    /// 2) returns 3.
    /// </summary>
    int GetPlayerIndex(int team, int player)
    {
        if (team == 1)
        {
            if (player == 1)
                return 0;
            return 2;
        }
        else
        {
            if (player == 1)
                return 1;
            return 3;
        }
    }

    void OnTeam1Player1Changed(BasketPlayer player)
    {
        OnPlayerChanged(GetPlayerIndex(1,1), player, TeamPlayerSelectionManager.Instance.Team1);
    }

    void OnTeam1Player2Changed(BasketPlayer player)
    {
        OnPlayerChanged(GetPlayerIndex(1,2), player, TeamPlayerSelectionManager.Instance.Team1);
    }

    void OnTeam2Player1Changed(BasketPlayer player)
    {
        OnPlayerChanged(GetPlayerIndex(2, 1), player, TeamPlayerSelectionManager.Instance.Team2);
    }

    void OnTeam2Player2Changed(BasketPlayer player)
    {
        OnPlayerChanged(GetPlayerIndex(2, 2), player, TeamPlayerSelectionManager.Instance.Team2);
    }

    /// <summary>
    /// Does nothing while the lineup is inactive or the slot is missing. Otherwise it edits the
    /// slot's existing PlayerInfo in place, keeping its jersey side and shoe, then rewrites the
    /// label and reloads the slot. player must not be null, and playerNameTexts must have an entry
    /// at index, which holds only in the four-slot view.
    /// </summary>
    void OnPlayerChanged(int index, BasketPlayer player, BasketballTeam team)
    {
        if (gameObject != null && gameObject.activeInHierarchy)
        {
            if (selectableAvatars != null && selectableAvatars.Length > index && selectableAvatars[index] != null)
            {
                PlayerInfo info = selectableAvatars[index].avatarLoader.playerInfo;
                info.player = player;
                info.team = team;
                playerNameTexts[index].text = info.player.firstName + "\n" + info.player.lastName;
                selectableAvatars[index].Load(info);
                selectableAvatars[index].isLocked = false;
            }
        }
    }
}
