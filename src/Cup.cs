using System.Collections.Generic;

[System.Serializable]
public class Cup {

  private CupType cupType;

  /** int - 0 = Locked, 1 = Bronze, 2 = Silver, 3 = Gold */
  private Dictionary<TrophyTeam, int> teams;

  public Cup(CupType cupType = CupType.NONE) {
    this.cupType = cupType;
    teams = new Dictionary<TrophyTeam, int> ();
  }

  public CupType MyCupType {
    get {
      return cupType;
    }
    set {
      cupType = value;
    }
  }

  public Dictionary<TrophyTeam, int> Teams {
    get {
      return teams;
    }

    set {
      teams = value;
    }
  }

  /** If there's already a save for <code>team</code> it overwrites that values, if not creates a new instance at <code>teams</code> */
  public void SaveCupData (TrophyTeam team, Difficulty difficulty) {
    if (this.Teams.ContainsKey (team)) {
      this.Teams [team] = (int) difficulty;
    } else {
      teams.Add (team, (int) difficulty);
    }  
  }
}
