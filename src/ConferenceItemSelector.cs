/*
 * Fills the five conference items with the coin and gem payout for the current team and
 * difficulty, and with whether that trophy is already won. Each payout is the base reward plus a
 * goal reward that is still unclaimed. Clicking an item shows its selection marker and hides the
 * others.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConferenceItemSelector : MonoBehaviour {
    public int difficulty;
    public Teams team;
    public List<ConferenceItem> items;

    void OnEnable() {
        team = CampaignManager.instance.CurrentTeam;
        // Items are read by index, so the list must hold at least five entries, in this cup order.
        Setup(items[0], CupType.ALLFILIPINO_CUP, difficulty);
        Setup(items[1], CupType.GOVERNORS_CUP, difficulty);
        Setup(items[2], CupType.COMMISSIONERS_CUP, difficulty);
        Setup(items[3], CupType.RANIDA_CUP, difficulty);
        Setup(items[4], CupType.CHRISTMAS_CUP, difficulty);
    }

    void Setup(ConferenceItem _item, CupType _conference, int _difficulty)
    {
        Reward reward = RewardConfig.instance.GetReward(_conference, _difficulty);
        Reward goalReward = RewardConfig.instance.GetGoalReward(_conference, _difficulty);
        bool isTrophyUnlocked = false;

        if (UserModel.instance.unlockedTrophies.IsUnlockedTrophy(team, _conference, _difficulty))
        {
            isTrophyUnlocked = true;
        }

        // Goal rewards are tracked under the team name, then the conference name, a dash and the
        // difficulty, so a claimed goal drops out of the total.
        if (goalReward != null)
        {
            string tourneyKey = team.ToString() + _conference.ToString() + "-" + _difficulty.ToString();
            if (UserModel.instance.unlockedGoals.IsUnlocked(tourneyKey))
            {
                goalReward = null;
            }
        }

        // For example, a base reward of 100 coins and 2 gems plus an unclaimed goal worth 50 coins
        // shows 150 coins and 2 gems, but only 100 coins once that goal is claimed.
        int coins = 0, gems = 0;

        if (reward != null)
        {
            coins += reward.coins;
            gems += reward.gems;
        }

        if (goalReward != null)
        {
            coins += goalReward.coins;
            gems += goalReward.gems;
        }

        // The label is the enum name with underscores turned into spaces, so ALLFILIPINO_CUP shows
        // as "ALLFILIPINO CUP".
        _item.Setup(coins, gems, _conference.ToString().Replace("_", " "), isTrophyUnlocked);
    }
    
    public void OnClick(ConferenceItem item)
    {
        Debug.Log(item.gameObject.name);
        foreach (ConferenceItem listItem in this.items)
        {
            // Items are matched by GameObject name, so any two items with the same name are
            // highlighted together.
            if (item.gameObject.name.Equals(listItem.gameObject.name))
            {
                listItem.selected.gameObject.SetActive(true);
            }
            else
            {
                listItem.selected.gameObject.SetActive(false);
            }
        }
    }
}
