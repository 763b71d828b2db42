/*
 * Reward tables loaded lazily from Resources at "Rewards/Rewards" and kept statically until
 * ClearCache. Rewards and goals are looked up by code, and the overloads taking a cup type and
 * difficulty build that code and delegate to the string lookups.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RewardModel
{
    public string title;
    public string description;
    public RuntimeAsset image;
}

public class RewardConfig : ScriptableObject
{
    public static RewardConfig _instance;
    public static RewardConfig instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<RewardConfig>("Rewards/Rewards");
            }
            return _instance;
        }
    }

    public static void ClearCache()
    {
        Resources.UnloadAsset(_instance);
        _instance = null;
    }

    public RewardModel coinReward;
    public RewardModel gemReward;
    public List<Reward> rewards;
    public List<Reward> goals;

    public Reward GetReward(string code)
    {
        for(int i=0,amax=rewards.Count;i<amax;i++)
        {
            // Both codes are lowercased, so matching ignores case and the first match wins.
            if (rewards[i].code.ToLower() == code.ToLower())
            {
                return rewards[i];
            }
        }

        return null;
    }

    public Reward GetReward(CupType conference,int difficulty)
    {
        
        // Joins the cup type's enum name and the difficulty with a hyphen, so difficulty 2 yields
        // the name followed by "-2".
        string code = conference.ToString() + "-" + difficulty.ToString();
        return GetReward(code);
    }

    public Reward GetGoalReward(string code)
    {
        for (int i = 0, amax = goals.Count; i < amax; i++)
        {
            if (goals[i].code.ToLower() == code.ToLower())
            {
                return goals[i];
            }
        }

        return null;
    }

    public Reward GetGoalReward(CupType conference, int difficulty)
    {
        // Goal codes carry a literal "<TEAM>" prefix before the same name-and-difficulty form,
        // matched case-insensitively.
        string code = "<TEAM>" + conference.ToString() + "-" + difficulty.ToString();
        return GetGoalReward(code);
    }
}

[System.Serializable]
public class Reward
{
    public string code;
    public string title;
    public int coins;
    public int gems;
    /// <summary>
    /// Runtime-only flag that is not saved with the asset.
    /// </summary>
    [System.NonSerialized]
    public bool isRewarded;
}
