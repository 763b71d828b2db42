using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class TeamConfig : ScriptableObject {
    public List<BasketballTeam> teams;

    public static TeamConfig LoadResources() {
        return Resources.Load("Teams/Teams") as TeamConfig;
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

    public BasketballTeam GetTeam(Teams teamID) {
        foreach (BasketballTeam team in teams) {
            if (team.TeamID == teamID) {
                return team;
            }
        }
        return null;
    }

    public static bool IsOfficialTeam(Teams team) {
        return (int)team < 12;
    }
}
