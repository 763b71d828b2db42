/*
 * Loads the team list asset from Resources and answers lookups over it. Teams whose enum value is
 * below 12 count as official. GetSortedTeams lists official teams first and GetNormalCampaignTeam
 * lists only them, each group ordered by display name. CacheJerseyMaterials and UnloadCache
 * bracket a period in which all jersey materials stay loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class TeamConfig : ScriptableObject {
    public List<BasketballTeam> teams;

    public static TeamConfig LoadResources() {
        // Returns null when the asset at Teams/Teams is missing or is not a TeamConfig.
        return Resources.Load("Teams/Teams") as TeamConfig;
    }

    public static TeamConfig instance {
        // Calls Resources.Load on every access; this class keeps no reference of its own.
        get { return LoadResources(); }
    }

    List<Material> jerseyMaterials = new List<Material>();

    /// <summary>
    /// Loads every team's home and away jersey material and holds them until UnloadCache, so
    /// jerseys switched meanwhile are already loaded.
    /// </summary>
    public void CacheJerseyMaterials() {
        foreach (BasketballTeam team in teams) {
            // Appends without checking, so a second call before UnloadCache adds every material
            // again.
            jerseyMaterials.Add(Resources.Load<Material>(team.homeJerseyLocation));
            jerseyMaterials.Add(Resources.Load<Material>(team.awayJerseyLocation));
        }
    }

    public void UnloadCache() {
        foreach (Material material in jerseyMaterials) {
            Resources.UnloadAsset(material);
        }
        // Cleared so the next caching pass starts from an empty list.
        jerseyMaterials.Clear();
    }

    public List<BasketballTeam> GetSortedTeams {
        get {
            return SortTeams(teams);
        }
    }

    private List<BasketballTeam> SortTeams(List<BasketballTeam> unsortedTeams) {
        List<BasketballTeam> sortedTeams = new List<BasketballTeam>();
        List<BasketballTeam> officialTeams = new List<BasketballTeam>();
        List<BasketballTeam> otherTeams = new List<BasketballTeam>();

        for (int i = 0, l = unsortedTeams.Count; i < l; i++) {
            if (IsOfficialTeam(unsortedTeams[i].TeamID)) {
                officialTeams.Add(unsortedTeams[i]);
            } else {
                otherTeams.Add(unsortedTeams[i]);
            }
        }

        // List.Sort is not stable, so teams with equal names may swap; CompareTo orders names by
        // the current culture.
        officialTeams.Sort((a, b) => { return a.displayName.CompareTo(b.displayName); });
        otherTeams.Sort((a, b) => { return a.displayName.CompareTo(b.displayName); });

        for (int i = 0, l = officialTeams.Count; i < l; i++) {
            sortedTeams.Add(officialTeams[i]);
        }

        for (int i = 0, l = otherTeams.Count; i < l; i++) {
            sortedTeams.Add(otherTeams[i]);
        }

        return sortedTeams;
    }

    public List<BasketballTeam> GetNormalCampaignTeam {
        get {
            List<BasketballTeam> normalCampaignTeam = new List<BasketballTeam>();

            foreach (BasketballTeam team in teams) {
                if (!IsOfficialTeam(team.TeamID)) continue;
                normalCampaignTeam.Add(team);
            }

            normalCampaignTeam.Sort((a, b) => { return a.displayName.CompareTo(b.displayName); });

            return normalCampaignTeam;
        }
    }

    /// <summary>
    /// Returns the first team with that ID, or null when none matches.
    /// </summary>
    public BasketballTeam GetTeam(Teams teamID) {
        foreach (BasketballTeam team in teams) {
            if (team.TeamID == teamID) {
                return team;
            }
        }
        return null;
    }

    public static bool IsOfficialTeam(Teams team) {
        // Compares the underlying value: 11 is official, 12 is not.
        return (int)team < 12;
    }
}
