/*
 * A button for one trophy team; a click passes its Team to TrophyController.HandleTrophyRoom.
 */
using UnityEngine;

public class TeamItemButtonController : MonoBehaviour {

    TrophyTeam trophyTeam;

    public TrophyTeam Team {
        get { return trophyTeam; }
        set { trophyTeam = value; }
    }

    public Trophy trophy;
    public UISprite spriteLogo;

    void OnClick() {
        TrophyController.HandleTrophyRoom(Team);
    }
}
