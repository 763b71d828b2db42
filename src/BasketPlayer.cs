/*
 * Holds one player's roster data: name, position, ratings, head sprites, accessories and per-team
 * entries. getTeamPlayerData first searches the player's own teams list. Outside a campaign it
 * then falls back to player data saved in each save slot, so its result depends on SaveCore and
 * CheckIfCampaign state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BasketPlayer
{
    /// <summary>
    /// The material assigned (bodyMaterial); without one it loads from bodyMaterialLocation.
    /// </summary>
    public Material bodyMaterial2
    {
        // Only an assigned material is kept; the fallback load runs on every read and is never
        // stored in bodyMaterial.
        get { return this.bodyMaterial != null ? this.bodyMaterial : Resources.Load(this.bodyMaterialLocation, typeof(Material)) as Material; }
        set { this.bodyMaterial = value; }
    }

    public string formatedName
    {
        get
        {
            // Uses only the first character of firstName, then a period, a space and the full
            // lastName.
            return string.Format("{0}. {1}", this.firstName[0], this.lastName);
        }
    }

    public Teams currentTeam;
    public int currentIndex;
	public string firstName;
	public string lastName;
	public bool isCreatedPlayer;

    public int materialIndex;

    public Material bodyMaterial;
    public string bodyMaterialLocation;

	public List<TeamPlayerData> teams;

    public Teams team
    {
        get
        {
            // The first entry in teams counts as the player's team; with no entries it reports
            // SelectTeam.
            if (this.teams != null && this.teams.Count > 0)
            {
                return this.teams[0].teamID;
            }
            return Teams.SelectTeam;
        }
        set
        {

        }
    }

    public TeamPlayerData getTeamPlayerData(Teams teamID)
    {
        foreach (TeamPlayerData tpd in teams)
        {
            if (tpd.teamID == teamID)
            {
                return tpd;
            }
        }

        //added for checking so that it won't throw exception if slot is saved but no player data was saved
        if (SaveCore.PlayerSaveData != null && !CheckIfCampaign.Instance.IsCampaign)
        {
            //added for checking
            SlotItemCollection slotItems = new SlotItemCollection();
            // The fallback walks the saved slots in order and returns the first team entry
            // matching teamID, skipping slots without player data. It runs only when save data
            // exists and no campaign is active, and it flags the match as a created character.
            slotItems = SaveCore.PlayerSaveData.GetSlotItemCollection();
            if (slotItems != null)
            {
                for (int i = 0; i < slotItems.slotItems.Count; i++)
                {
                    if (SaveCore.PlayerSaveData.GetPlayerData(slotItems.slotItems[i].slotNumber) != null)
                    {
                        foreach (TeamPlayerData tpd in SaveCore.PlayerSaveData.GetPlayerData(slotItems.slotItems[i].slotNumber).teams)
                        {

                            if (tpd.teamID == teamID)
                            {
                                tpd.isCreatedCharacter = true;
                                return tpd;
                            }
                        }
                    }
                }
            }
        }
        // Null means neither this player's teams nor any saved slot had the team.
        return null;
    }

    public BasketballPosition position;

    /// <summary>
    /// The enum value of position indexes this table, so positions map by order to these five
    /// codes, and a value outside 0 to 4 throws.
    /// </summary>
    static readonly string[] positionCodes = { "PG", "SG", "SF", "PF", "C" };

    /// <summary>
    /// Short label of position, e.g. "PG" for PointGuard.
    /// </summary>
    public string positionCode
    {
        get { return positionCodes[(int)position]; }
    }

	public bool isLockedByDefault;
	public bool isStarter;
    public bool isHidden;
	public float speed;
	public float dunk;
    public float threePoints;
	public float pass;
	public float dribble;
	public float steal;
	public float block;
	public float rebound;
    public float jumpshotLeap = 1f;
    public int bodyFigureIndex;
    public int height;

    /// <summary>
    /// Height 66 gives 1; a height of zero or less keeps the model's scale.
    /// </summary>
    public float heightScale
    {
        // Scales linearly with no clamp: height 33 gives 0.6 + 0.4 × 0.5 = 0.8, and 99 gives 1.2.
        get { return height > 0 ? 0.6f + 0.4f * (height / 66f) : 1f; }
    }

    public bool isLefty;

	public Head frontHead;
	public Head sideHead;
	public Head backHead;
	public Head exp1Head;
	public Head exp2Head;

    public Accessory leftArmAccessory;
    public Accessory rightArmAccessory;
    public Accessory leftLegAccessory;
    public Accessory rightLegAccessory;

    public bool hasData;

    public int activeConferences = 32767;
}

[System.Serializable]
public class Accessory
{
    public Color color1 = new Color(0, 0, 0, 0);
    public Color color2 = new Color(0, 0, 0, 0);
    public Color color3 = new Color(0, 0, 0, 0);

    /// <summary>
    /// Returns a new Accessory with the same three colors; Color is a struct, so the copy shares
    /// nothing with the source.
    /// </summary>
    public Accessory Duplicate()
    {
        return new Accessory { color1 = this.color1, color2 = this.color2, color3 = this.color3 }; 
    }
}
