/*
 * Holds the built-in players as an asset and answers per-team queries for starters, rosters,
 * rotations and nemesis games, plus lookup by id. Outside campaign mode most queries also pull in
 * players saved in the user's slots through SaveCore, reading each slot item's player data. In
 * campaign mode only built-in players are used. Built-in players are filtered by a hidden flag, a
 * locked-by-default flag and a conference bitmask, which IsActiveConference and
 * SetActiveConference read and write. Each query builds a new list, and a player is added once for
 * each of its team entries that names the team.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class PlayerConfig : ScriptableObject
{
	/// <summary>
	/// Built-in players from the asset; the queries here read this list but do not change it.
	/// </summary>
	public List<BasketPlayer> basketplayers;

	/// <summary>
	/// Loads the asset stored as Players/Players in a Resources folder; the result is null if the
	/// asset is missing or of another type, since the cast uses as.
	/// </summary>
	public static PlayerConfig LoadResources(){
		return Resources.Load("Players/Players") as PlayerConfig;
	}

	/// <summary>
	/// No field keeps the result, so each read of instance calls LoadResources again.
	/// </summary>
	public static PlayerConfig instance{
		get { return LoadResources(); }
	}

	/// <summary>
	/// Returns at most two starters. Saved starters are taken first, so they push out built-in
	/// ones, and hidden built-in players are skipped, as are those not active in the conference
	/// when one is given.
	/// </summary>
	public List<BasketPlayer> GetStarters(Teams teamID, Conference? conference = null)
	{
		List<BasketPlayer> players = new List<BasketPlayer> ();

		int currCount = 0;

		// Saved players are read only outside campaign mode and only when save data exists.
		if (currCount < 2 && SaveCore.PlayerSaveData != null && !CheckIfCampaign.Instance.IsCampaign )
        {
            SlotItemCollection slotItemCollection = new SlotItemCollection();
            slotItemCollection = SaveCore.PlayerSaveData.GetSlotItemCollection();

            if (slotItemCollection != null)
            {
                for (int i = 0; i < slotItemCollection.slotItems.Count; i++)
                {
                    if (SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber) != null)
                    {
                        foreach (TeamPlayerData t in SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber).teams)
                        {
                            // Only a saved player flagged isStarter counts, and adding stops once
                            // two players are held.
                            if (t.teamID == teamID && SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber).isStarter && currCount < 2)
                            {
                                players.Add(SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber));
                                currCount++;
                            }
                        }
                    }
                }
            }
        }
		// Built-in starters fill only what saved starters left, up to two in total.
		for (int i = 0; i < basketplayers.Count; i++) {
			BasketPlayer p = basketplayers[i];
			
			if (p.isHidden)
			{
				continue;
			}

			// With no conference given, built-in starters of any conference qualify;
			// locked-by-default players are not skipped in this method.
			if (conference != null && !IsActiveConference(conference.Value, p.activeConferences))
			{
				continue;
			}

            foreach (TeamPlayerData t in p.teams)
            {
                if (t.teamID == teamID && p.isStarter && currCount < 2)
                {
                    players.Add(p);
                    currCount++;
                    // This break only leaves the team loop; the check below ends the player loop
                    // as well.
                    if (currCount >= 2)
                    {
                        break;
                    }
                }
            }

			if (currCount >= 2) 
			{
				break;
			}
		}

		return players;
	}

	#region for roster

	/// <summary>
	/// Whole roster of a team, with no lock or conference filter; hidden built-in players are still
	/// left out.
	/// </summary>
	public List<BasketPlayer> GetPlayersOfTeam(Teams teamID)
	{
		List<BasketPlayer> players = new List<BasketPlayer> ();
		for (int i = 0; i < basketplayers.Count; i++) {
			BasketPlayer p = basketplayers[i];
			
			if (p.isHidden)
			{
				continue;
			}

            foreach (TeamPlayerData t in p.teams)
            {
                if (t.teamID == teamID)
                {
                    players.Add(p);                    
                }
            }           
		}

        // The sort runs before saved players are added, so only built-in players are in last-name
        // order.
        players.Sort((a, b) => a.lastName.CompareTo(b.lastName));

        if (SaveCore.PlayerSaveData != null && !CheckIfCampaign.Instance.IsCampaign)
        {
            SlotItemCollection slotItemCollection = new SlotItemCollection();
            slotItemCollection = SaveCore.PlayerSaveData.GetSlotItemCollection();

            if (slotItemCollection != null)
            {
                for (int i = 0; i < slotItemCollection.slotItems.Count; i++)
                {
                    if (SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber) != null)
                    {
                        foreach (TeamPlayerData t in SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber).teams)
                        {
                            if (t.teamID == teamID)
                            {
                                // Each saved player is inserted at the front, so saved players end
                                // up before built-in ones in reverse slot order: slots A then B
                                // give B, A, then the sorted built-in players.
                                players.Insert(0, SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber));
                            }
                        }
                    }
                }
            }
        }
        return players;
	}
	#endregion

	#region for rotation and games

	/// <summary>
	/// Saved players come first in slot order, then built-in players that are neither hidden nor
	/// locked by default. Players whose id is in excludedIDs are left out. The result is not sorted.
	/// </summary>
	public List<BasketPlayer> GetActivePlayersOfTeam(Teams teamID, int[] excludedIDs = null)
	{
		List<BasketPlayer> players = new List<BasketPlayer> ();

        // Saved players come first in slot order and skip the hidden and lock checks.
        if (SaveCore.PlayerSaveData != null && !CheckIfCampaign.Instance.IsCampaign)
        {
            SlotItemCollection slotItemCollection = new SlotItemCollection();
            slotItemCollection = SaveCore.PlayerSaveData.GetSlotItemCollection();

            if (slotItemCollection != null)
            {
                for (int i = 0; i < slotItemCollection.slotItems.Count; i++)
                {
                    if (SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber) != null)
                    {
                        foreach (TeamPlayerData t in SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber).teams)
                        {
                            if (t.teamID == teamID)
                            {
                                players.Add(SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber));
                            }
                        }
                    }
                }
            }
        }

        for (int i = 0; i < basketplayers.Count; i++) {
			BasketPlayer p = basketplayers[i];
			
			if (p.isHidden)
			{
				continue;
			}

            if (p.isLockedByDefault)
            {
				continue;
            }

			foreach (TeamPlayerData t in p.teams)
            {
                if (t.teamID == teamID)
                { 
					players.Add(p);
				}
			}

		}

		if (excludedIDs != null)
		{
			// The match is on currentIndex for saved and built-in players alike, so excludedIDs
			// {5} removes every player whose currentIndex is 5.
			players.RemoveAll(p => Array.IndexOf(excludedIDs, p.currentIndex) >= 0);
		}

		return players;
	}

    /// <summary>
    /// Uses built-in players only, even outside campaign mode: they must be not hidden, not locked
    /// by default and active in AllFilipinoCup.
    /// </summary>
    public List<BasketPlayer> GetPlayersOfTeamForNemesis(Teams teamID)
    {
        List<BasketPlayer> players = new List<BasketPlayer>();

        for (int i = 0; i < basketplayers.Count; i++)
        {
            BasketPlayer p = basketplayers[i];

            if (p.isHidden)
            {
                continue;
            }

            if (p.isLockedByDefault)
            {
                continue;
            }

            if(!IsActiveConference(Conference.AllFilipinoCup, p.activeConferences))
            {
                continue;
            }

            foreach (TeamPlayerData t in p.teams)
            {
                if (t.teamID == teamID)
                {
                    players.Add(p);
                }
            }

        }

        return players;
    }

    /// <summary>
    /// The conference filter applies only to built-in players; every saved player of the team is
    /// included. Players whose id is in excludedIDs are left out.
    /// </summary>
    public List<BasketPlayer> GetActivePlayersOfTeamInConference(Teams teamID, Conference conference, int[] excludedIDs = null)
    {
        List<BasketPlayer> players = new List<BasketPlayer>();
        if (SaveCore.PlayerSaveData != null && !CheckIfCampaign.Instance.IsCampaign)
        {
            SlotItemCollection slotItemCollection = new SlotItemCollection();
            slotItemCollection = SaveCore.PlayerSaveData.GetSlotItemCollection();

            if (slotItemCollection != null)
            {
                for (int i = 0; i < slotItemCollection.slotItems.Count; i++)
                {
                    if (SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber) != null)
                    {
                        foreach (TeamPlayerData t in SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber).teams)
                        {
                            if (t.teamID == teamID)
                            {
                                players.Add(SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber));
                            }
                        }
                    }
                }
            }
        }

        // Built-in players must be neither hidden nor locked by default and must be active in the
        // given conference.
        for (int i = 0; i < basketplayers.Count; i++)
        {
            BasketPlayer p = basketplayers[i];

            if (p.isHidden)
            {
                continue;
            }

            if (p.isLockedByDefault)
            {
                continue;
            }

            if (!IsActiveConference(conference, p.activeConferences))
            {
                continue;
            }

            foreach (TeamPlayerData t in p.teams)
            {
                if (t.teamID == teamID)
                {
                    players.Add(p);
                }
            }

        }

        if (excludedIDs != null)
        {
            // Same id filter as GetActivePlayersOfTeam, applied after both sources are merged.
            players.RemoveAll(p => Array.IndexOf(excludedIDs, p.currentIndex) >= 0);
        }

        return players;
    }
	#endregion

	/// <summary>
	/// Built-in players are searched first, so a built-in player wins over a saved one with the
	/// same id; returns null when none match.
	/// </summary>
	public BasketPlayer GetPlayer(int id)
	{
		for (int i = 0; i < basketplayers.Count; i++) {
			BasketPlayer p = basketplayers[i];

			if(p.currentIndex == id)
			{
				return p;
			}
		}
        // Only ids of 1000000 or more are looked up among saved players, and only outside campaign
        // mode.
        if (id >= 1000000 && SaveCore.PlayerSaveData != null && !CheckIfCampaign.Instance.IsCampaign)
        {
            SlotItemCollection slotItemCollection = new SlotItemCollection();
            slotItemCollection = SaveCore.PlayerSaveData.GetSlotItemCollection();

            if (slotItemCollection != null)
            {
                for (int i = 0; i < slotItemCollection.slotItems.Count; i++)
                {
                    if (SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber) != null)
                    {
                        BasketPlayer player = SaveCore.PlayerSaveData.GetPlayerData(slotItemCollection.slotItems[i].slotNumber);
                        if (player.currentIndex == id)
                        {
                            return player;
                        }
                    }
                }
            }
        }
		return null;
	}

    /// <summary>
    /// Each conference owns one bit, 2 to the power of its enum value, and the result is true when
    /// that bit is set in activeConferences. For example, a conference with value 2 gives mask 4,
    /// and a mask of 5 (binary 101) gives 5 &amp; 4 = 4, so it is active.
    /// </summary>
    public bool IsActiveConference(Conference conference, int activeConferences)
    {
        int activeConference = (int)(Math.Pow(2, (int)conference));
        return (activeConference == (activeConferences & activeConference));
    }

    /// <summary>
    /// Returns the changed mask rather than storing it, so the caller must keep the return value.
    /// For example, with mask 5, removing value 2 gives 5 &amp; ~4 = 1, and adding value 1 gives 5
    /// | 2 = 7.
    /// </summary>
    public int SetActiveConference(Conference conference, int activeConferences , bool willAdd)
    {
        int activeConference = (int)(Math.Pow(2, (int)conference));

        if(willAdd)
        {
            activeConferences |= activeConference;
        }
        else
        {
            activeConferences &= ~activeConference;
        }

        return activeConferences;
    }
}
