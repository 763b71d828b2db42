/*
 * Records trophies as string ids built from team, cup type and difficulty level, using the unlock
 * list it inherits; GetBestTrophy checks levels 1 to 4.
 */
using UnityEngine;

[System.Serializable]
public class UnlockableTrophy : UnlockableString
{
    public UnlockableTrophy() { }

    public Difficulty GetBestTrophy(Teams team, CupType cupType)
    {
        // Checks from level 4 down, so the highest unlocked level wins; with levels 2 and 3
        // unlocked it returns LEGEND.
        if (IsUnlockedTrophy(team, cupType, 4))
        {
            return Difficulty.HARDCORE;
        }

        if (IsUnlockedTrophy(team, cupType, 3))
        {
            return Difficulty.LEGEND;
        }

        if (IsUnlockedTrophy(team, cupType, 2))
        {
            return Difficulty.VETERAN;
        }

        if (IsUnlockedTrophy(team, cupType, 1))
        {
            return Difficulty.ROOKIE;
        }
        return Difficulty.NONE;
    }

    public bool IsUnlockedTrophy(Teams team, CupType cupType, int difficulty)
    {
        string trophyID = GetTrophyId( team, cupType, difficulty);
        return IsUnlocked(trophyID);
    }

    string GetTrophyId(Teams team, CupType cupType, int difficulty)
    {
        // Joins the enum names and the level with dashes, so team A, cup B and level 3 give
        // "A-B-3".
        return team+"-"+cupType+"-"+difficulty;
    }

    public void UnlockTrophy(Teams team, CupType cupType, int difficulty)
    {
        string trophyID = GetTrophyId(team, cupType, difficulty);
        Unlock(trophyID);
    }
}
