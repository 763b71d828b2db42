/*
 * Creates a singleton on demand that survives scene loads. It keeps the config entries of players
 * on the current match's two teams and manages their stamina. InitializePlayerStamina rebuilds
 * that list from the Players resource and sets each player's current stamina to its base value.
 * RegenStamina then adds stamina only to players marked IsUser, and ResetBasketPlayersData clears
 * the user and on-court flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PlayerStaminaManager : MonoBehaviour
{
    private static PlayerStaminaManager instance;
    private PlayerConfig playerConfig;
    private List<BasketPlayer> basketPlayers = new List<BasketPlayer>();
    public static PlayerStaminaManager Instance
    {
        get
        {
            if (PlayerStaminaManager.instance == null)
            {
                // With no instance yet, the first access creates a new GameObject carrying this
                // component. DontDestroyOnLoad keeps it, and the list, across scene changes.
                GameObject managerObject = new GameObject("PlayerStaminaManger");
                PlayerStaminaManager.instance = managerObject.AddComponent<PlayerStaminaManager>();
                UnityEngine.Object.DontDestroyOnLoad(managerObject);
            }
            return PlayerStaminaManager.instance;
        }
    }
    private void Init()
    {
        // The list is cleared first, so repeated initialisation doesn't add the same players
        // twice.
        this.basketPlayers.Clear();
        this.playerConfig = (Resources.Load("Players/Players") as PlayerConfig);
        for (int i = 0; i < this.playerConfig.basketplayers.Count; i++)
        {
            // This reads the team stats trackers on BSGameManager, which must already have their
            // teams set.
            if (this.playerConfig.basketplayers[i].team == BSGameManager.teamAStats.GetTeam() || this.playerConfig.basketplayers[i].team == BSGameManager.teamBStats.GetTeam())
            {
                // Only players that are both hidden and locked by default are skipped.
                if (!this.playerConfig.basketplayers[i].isHidden || !this.playerConfig.basketplayers[i].isLockedByDefault)
                {
                    this.basketPlayers.Add(this.playerConfig.basketplayers[i]);
                }
            }
        }
    }
    public void ResetBasketPlayersData()
    {
        for (int i = 0; i < this.basketPlayers.Count; i++)
        {
            this.basketPlayers[i].IsUser = false;
            this.basketPlayers[i].IsOnCourt = false;
        }
    }
    public void InitializePlayerStamina()
    {
        this.Init();
        for (int i = 0; i < this.basketPlayers.Count; i++)
        {
            this.basketPlayers[i].CurrentStamina = this.basketPlayers[i].stamina;
        }
    }
    public void RegenStamina(float staminaToAdd)
    {
        for (int i = 0; i < this.basketPlayers.Count; i++)
        {
            if (this.basketPlayers[i].IsUser)
            {
                this.basketPlayers[i].CurrentStamina += staminaToAdd;
            }
        }
    }
}
