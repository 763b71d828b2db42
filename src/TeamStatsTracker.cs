/*
 * Keeps one team's running total, its per-quarter scores, and a stats tracker per player keyed by
 * player id. The total is read and written through MaskInt's Get and Set via the private score
 * property. LoadPlayer hands a returning player the tracker already stored for its id, so stats
 * carry across reloads. A new id instead registers the player's own tracker.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class TeamStatsTracker 
{
    #region  ······························································ FIELDS
    private MaskInt _score;
    private Teams team;

    /// <summary>
    /// One-based quarters map to index quarter - 1, and the list is padded with zeros on demand.
    /// </summary>
    private List<int> quarterScores;

    private Dictionary<int, PlayerStatsTracker> playersStatsTracker;
    #endregion

    #region  ······························································ PROPERTIES
    private int score
    {
        get{ return _score.Get(); }
        set{ _score.Set(value); }
    }
    #endregion


    #region  ······························································ INITIALIZATION
    public TeamStatsTracker()
    {
        playersStatsTracker = new Dictionary<int, PlayerStatsTracker>();
        quarterScores = new List<int>();
    }
    #endregion


    public void SetTeam(Teams team) { this.team = team; }

    #region  ······························································ STATS TRACKING METHODS
    public void LoadPlayer( PlayerController player )
    {
        if ( playersStatsTracker.ContainsKey (player.id) )
        {
            // Known id: the stored tracker replaces the player's own and is told about this
            // controller.
            player.statsTracker = playersStatsTracker[player.id];
            player.statsTracker.AddPlayerControllerReference(player);
            player.statsTracker.SetID(player.id);
        } 
        else 
        {
            // New id: the player's existing tracker object is the one stored.
            playersStatsTracker.Add (player.id, player.statsTracker);
            player.statsTracker = playersStatsTracker [player.id];
            player.statsTracker.SetID(player.id);
        }
    }

    public PlayerStatsTracker GetPlayerStats( int playerIndex )
    {
        if( playersStatsTracker.ContainsKey(playerIndex) ) {
            return playersStatsTracker[playerIndex];
        }

        return null;
    }

    public PlayerStatsTracker GetMVP()
    {
        PlayerStatsTracker mvp = null;

        // Highest fieldGoalMade wins. The >= makes ties go to the entry enumerated later, and an
        // empty table returns null.
        foreach (KeyValuePair<int, PlayerStatsTracker> pair in playersStatsTracker) 
        {
            if(mvp == null)
            {
                mvp = pair.Value;
            }else 
                if(pair.Value.fieldGoalMade >= mvp.fieldGoalMade)
                {
                    mvp = pair.Value;
                }
        }
        return mvp;
    }

    public Teams GetTeam() { return team; }

    public void AddScore(int value, int quarter)
    {
        // Pads missing quarters with 0: AddScore(2, 3) on an empty list adds three zeros and then
        // sets index 2 to 2. quarter must be at least 1, or the indexer below throws.
        while(quarterScores.Count < quarter)
        {
            quarterScores.Add(0);
        }

        score += value;
        quarterScores[quarter - 1] += value;
    }

    public int GetOverallScore()
    {
        return score;
    }

    public int GetQuarterScore(int quarter)
    {
        // A quarter not yet recorded returns 0 instead of throwing.
        if(quarterScores.Count <= quarter - 1) return 0;

        return quarterScores[quarter - 1];
    }
    #endregion
}
