/*
 * Keeps, for one cup type, the best trophy status each of twelve teams has reached, mirrored in
 * PlayerPrefs under keys of the form save_{team}_{cupType}. The constructor loads every team's
 * stored value, creating it as 0 when missing. SaveTeamTrophyStatus raises a value and writes it
 * through to PlayerPrefs, while MergeWithCloudSaveData raises in-memory values from another
 * collection without writing them. cupType is set before Initialize runs because it is part of
 * every key.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CupStatusController {

  /** 0 = Locked, 1 = Bronze, 2 = Silver, 3 = Gold */
  public CupType cupType;
  /// <summary>
  /// Holds one entry per team added in Initialize; reading a team outside that set throws.
  /// </summary>
  public Dictionary<TrophyTeam, int> teamCupStatusCollection;

  public CupStatusController(CupType cupType = CupType.NONE) {
    this.cupType = cupType;
    teamCupStatusCollection = new Dictionary<TrophyTeam, int>();
    Initialize();
  }

  /** Sets the list to default value. Based from the <code>cupType</code>*/
  private void Initialize () {
    // Add throws if a team appears twice, so each team is listed once here.
    teamCupStatusCollection.Add (TrophyTeam.ALASKA, CreateData(string.Format("save_{0}_{1}", TrophyTeam.ALASKA.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.BARAKO, CreateData(string.Format("save_{0}_{1}", TrophyTeam.BARAKO.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.BLACKWATER, CreateData(string.Format("save_{0}_{1}", TrophyTeam.BLACKWATER.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.GINEBRA, CreateData(string.Format("save_{0}_{1}", TrophyTeam.GINEBRA.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.GLOBALPORT, CreateData(string.Format("save_{0}_{1}", TrophyTeam.GLOBALPORT.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.KIA, CreateData(string.Format("save_{0}_{1}", TrophyTeam.KIA.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.MERALCO, CreateData(string.Format("save_{0}_{1}", TrophyTeam.MERALCO.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.NLEX, CreateData(string.Format("save_{0}_{1}", TrophyTeam.NLEX.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.RAINORSHINE, CreateData(string.Format("save_{0}_{1}", TrophyTeam.RAINORSHINE.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.SANMIGUEL, CreateData(string.Format("save_{0}_{1}", TrophyTeam.SANMIGUEL.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.STARSHOTS, CreateData(string.Format("save_{0}_{1}", TrophyTeam.STARSHOTS.ToString(), cupType.ToString())));
    teamCupStatusCollection.Add (TrophyTeam.TALKANDTEXT, CreateData(string.Format("save_{0}_{1}", TrophyTeam.TALKANDTEXT.ToString(), cupType.ToString())));
  }

  /** Saves specified team by index to specified medal type */
  public CupStatusController SaveTeamTrophyStatus(TrophyTeam team, Difficulty difficulty) {
    // Status only ever goes up: an equal or lower value leaves both PlayerPrefs and memory
    // untouched. Example: stored 2, saving 1 does nothing, saving 3 stores 3.
    if (((int) difficulty) > GetTrophyStatus (team)) {
      PlayerPrefs.SetInt (string.Format("save_{0}_{1}", team.ToString(), cupType.ToString()), (int) difficulty);
      PlayerPrefs.Save();
      teamCupStatusCollection[team] = (int) difficulty;
    }
    // Returns this so calls can be chained.
    return this;
  }

  public int GetTrophyStatus (TrophyTeam team) {
    return teamCupStatusCollection [team];
  }

  /// <summary>
  /// Keeps the higher value per team. Cloud entries for teams not already present are ignored, and
  /// merged values are not written back to PlayerPrefs.
  /// </summary>
  public void MergeWithCloudSaveData (Dictionary<TrophyTeam, int> cloudSaveteamCupStatusCollection) {
    foreach (KeyValuePair<TrophyTeam, int> kvp in cloudSaveteamCupStatusCollection) {
      if (teamCupStatusCollection.ContainsKey (kvp.Key))
      if (kvp.Value > teamCupStatusCollection [kvp.Key]) {
        teamCupStatusCollection[kvp.Key] = kvp.Value;
      }
    }
  }

  /// <summary>
  /// Creates the key with 0 when absent so the read below always finds a stored value, then returns
  /// that int.
  /// </summary>
  private int CreateData (string key) {
    if (!PlayerPrefs.HasKey(key)) {
      PlayerPrefs.SetInt(key, 0);
      PlayerPrefs.Save();
    }

    if (PlayerPrefs.GetInt(key) > 0) {
      Debug.Log (PlayerPrefs.GetInt (key));
    }

    return PlayerPrefs.GetInt(key);
  }

}
