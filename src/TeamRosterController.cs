/*
 * Builds a scrolling strip of team logos for one player's team picker. InitTeamRoster takes the
 * sorted team list and drops the team chosen by the other side. It rotates the rest so this side's
 * current team sits near the middle, replaces the old logo objects with new ones in that order,
 * and hands the same list to the HorizontalScrollSnap. rosterItems keeps the logos in that order,
 * so index i in ChangeAlpha is the i-th team of the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TeamRosterController : MonoBehaviour {

  private TeamConfig teamConfig;

  private List<BasketballTeam> teams;

  public GameObject teamRosterPrefab;
  public GameObject container;

  private List<GameObject> rosterItems;

  private QUAVITIATeamLogo teamLogo;

  public TeamRosterController() {
  }

  /// <summary>
  /// Logo setup runs here and again in each OnEnable.
  /// </summary>
  private void Awake() {
    teamConfig = Resources.Load ("Teams/Teams") as TeamConfig;
    teams = teamConfig.GetSortedTeams;
    rosterItems = new List<GameObject>();
    teamLogo = GetComponent<QUAVITIATeamLogo>();
    teamLogo.InitTeamRosterController ();
  }

  public void OnEnable () {
    teamLogo.InitTeamRosterController ();
  }

  public void InitTeamRoster() {

    /** Initial team selected for the player */
    Teams otherTeam = teamLogo.otherTeam.CurrentTeam.TeamID;
    Teams currentTeam = teamLogo.CurrentTeam.TeamID;

    /** Initial available team for the this controller */
    List<BasketballTeam> availableTeams = CreateTeamRosterWithout(otherTeam);
    CenterCurrentlySelectedTeamInQueue(availableTeams, currentTeam);

    DestroyAllRosterItems();

    /** Place and prepare the placed roster. This list takes in mind the selected team to be placed at the center*/
    PlaceRosterItems (availableTeams);
    HorizontalScrollSnap scrollSnap = GetComponent<HorizontalScrollSnap> ();
    scrollSnap.InitScrollSnap (availableTeams);
  }

  /** Rotates <code>availableTeams</code> until <code>team</code> sits at the center of the list */
  private void CenterCurrentlySelectedTeamInQueue (List<BasketballTeam> availableTeams, Teams team) {
    // The target window is the middle index plus or minus one. Example with 11 teams: half 5,
    // window 4 to 6. A team at index 1 is rotated right three times (2, 3, 4), and one at index 9
    // is rotated left three times (8, 7, 6).
    int size = availableTeams.Count;
    int half = size / 2;
	int min = half - 1;
	int max = half + 1;
	int index = GetIndexByTeam(availableTeams, team);
    while(index < min || index > max) {
      if (index < min) {
        // Rotate right: the last team moves to the front, which shifts the target up by one.
        BasketballTeam lastTeam = availableTeams[size -1];
        availableTeams.Remove(lastTeam);
        availableTeams.Insert(0, lastTeam);
      }

      if (index > max) {
        BasketballTeam firstTeam = availableTeams[0];
        availableTeams.Remove(firstTeam);
        // After Remove the list holds size-1 items, so inserting at size-1 appends the first team
        // at the end, which shifts the target down by one.
        availableTeams.Insert(size - 1, firstTeam);
      }

      /** Update index */
      index = GetIndexByTeam(availableTeams, team);
      min = half - 1;
	  max = half + 1;
    }
  }

  /// <summary>
  /// Returns 0 when no team matches, the same result as a match at the first position.
  /// </summary>
  private int GetIndexByTeam(List<BasketballTeam> teams, Teams team) {
    int index = 0;
    for (int i=0; i < teams.Count; i++) {
      BasketballTeam t = teams [i];
      if (t.TeamID == team) {
        index = i;
        break;
      }
    }
    return index;
  }

  private List<BasketballTeam> CreateTeamRosterWithout (Teams team) {
    List<BasketballTeam> availableTeams = new List<BasketballTeam> ();
    for (int i = 0; i < teams.Count; i++) {
      BasketballTeam t = teams[i];
      
      if (t.TeamID == team)
        continue;

      availableTeams.Add(t);
    }

    return availableTeams;
  }

  /// <summary>
  /// Each logo is parented with worldPositionStays false so it follows the container's layout. A
  /// sprite that fails to load is logged and leaves the image with a null sprite.
  /// </summary>
  public void PlaceRosterItems (List<BasketballTeam> availableTeams) {
    for(int i = 0; i < availableTeams.Count; i++) {
      BasketballTeam t = availableTeams[i];
      GameObject rosterItem = Instantiate(teamRosterPrefab);
      rosterItem.transform.SetParent(container.transform,false);

      Image image = rosterItem.GetComponent<Image> ();
      string logoLocation = t.logoLocation;
      if ((image.sprite = Resources.Load<Sprite>(logoLocation)) == null) {
        Debug.Log ("logo location " + logoLocation + " ");
      }

      rosterItems.Add(rosterItem);
    }
  }

  /// <summary>
  /// Dims every logo to alpha 0.3 except the one at index, which gets 1; visibleAll makes all of
  /// them opaque. An index outside the list dims them all.
  /// </summary>
  public void ChangeAlpha(int index, bool visibleAll = false) {
    for(int i = 0; i < rosterItems.Count; i++) {
      Image image = rosterItems[i].GetComponent<Image>();
      Color color = image.color;
      if (!visibleAll) {
        if (i != index)
          color.a = 0.3f;
        else
          color.a = 1.0f;
      } else {
        color.a = 1.0f;
      }
      image.color = color;
    }
  }

  /// <summary>
  /// Destroy takes effect at the end of the frame, but the list is cleared at once so new items
  /// start at index 0.
  /// </summary>
  private void DestroyAllRosterItems () {
    for (int i = 0; i< rosterItems.Count; i++) {
      Destroy(rosterItems[i].gameObject);
    }
    rosterItems.Clear ();
  }

}
