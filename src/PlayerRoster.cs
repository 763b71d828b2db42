/*
 * Fills one roster slot with a player's portrait and stat texts and reports clicks on it. Awake
 * caches the player config and the details component. InitPlayerRoster stores the player, then
 * fills the portrait and texts for the given team. Disabled shows the lock and stops Clicked from
 * reaching the callback. A null player shows dashes and the default portrait.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerRoster : MonoBehaviour {
    PlayerConfig playerConfig;

    BasketPlayer player;
    public GameObject portrait;
    public GameObject lockObject;
    QUAVITIAPlayerDetails details;
    public Action<BasketPlayer> clicked;
    bool isDisabled;

    RatingChart ratingChart;

    void Awake() {
        playerConfig = Resources.Load("Players/Players") as PlayerConfig;
        details = GetComponent<QUAVITIAPlayerDetails>();
    }

    public void InitPlayerRoster(BasketPlayer player, Teams teamID) {
        this.player = player;
        SetPortrait(teamID);
        SetDetails(teamID);
    }

    public void Disabled() {
        isDisabled = true;
        lockObject.SetActive(true);
    }

    public void SetDetails(Teams teamID) {
        string position = string.Empty;
        if (player != null) {
            position = player.positionCode;
            details.name.text = player.firstName + "\n" + player.lastName + " (" + position + ")";
            details.speed.text = player.speed.ToString();
            details.threePt.text = player.threePoints.ToString();
            details.dunk.text = player.dunk.ToString();
            details.pass.text = player.pass.ToString();
            details.drible.text = player.dribble.ToString();
            details.steal.text = player.steal.ToString();
            details.block.text = player.block.ToString();
            // The clutch text receives the jersey number from the player's data for this team, not
            // a clutch stat.
            details.clutch.text = player.getTeamPlayerData(teamID).jerseyNumber.ToString();
        }
        else {
            details.name.text = "-";
            details.speed.text = "-";
            details.threePt.text = "-";
            details.dunk.text = "-";
            details.pass.text = "-";
            details.drible.text = "-";
            details.steal.text = "-";
            details.block.text = "-";
            details.clutch.text = "-";
        }
    }

    /// <summary>
    /// Clamps to 0..1, then scales and truncates, so 0.5 gives 127 and 1.5 gives 255.
    /// </summary>
    static byte ToByte(float f) {
        f = Mathf.Clamp01(f);
        return (byte)(f * 255);
    }

    public void SetPortrait(Teams teamID) {
        string location = string.Empty;
        if (player != null) {
            location = player.getTeamPlayerData(teamID).portraitLocation;
        }
        Image image = portrait.GetComponent<Image>();
        image.preserveAspect = true;
        // With a null player the location stays empty; whenever no sprite loads, the default
        // portrait below replaces it.
        Sprite sprite = Resources.Load<Sprite>(location);
        image.sprite = sprite;
        if (sprite == null) {
            Sprite defaultImage = Resources.Load<Sprite>("portraits/defaultpic");
            image.sprite = defaultImage;
        }
    }
    public void Clicked() {
        // Once Disabled has run, clicks are ignored, since nothing here clears isDisabled.
        if (clicked != null && !isDisabled) {
            clicked(player);
        }
    }
}
