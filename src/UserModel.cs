/*
 * Holds the player's saved state: coin and gem balances, equipped item IDs and unlock sets. A
 * lazily created shared instance loads itself from local storage on first access. Reward methods
 * look up a Reward by code in RewardConfig, credit each nonzero currency with its own modal, and
 * save. Goal rewards pay out only when a goal code is first unlocked.
 */
using System;
using UnityEngine;

[Serializable]
public class UserModel {
	private static UserModel _instance;

    public Currency coins;
    public Currency gems;

    public int activeBallSurfaceItemID;
    public int activeCourtFloorItemID;
    /// <summary>
    /// Raises onActiveShoeItemIDChanged on every set, even when the value is unchanged.
    /// </summary>
    public int activeShoeItemID {
        get { return _activeShoeItemID; }
        set {
            _activeShoeItemID = value;
            if (onActiveShoeItemIDChanged != null) onActiveShoeItemIDChanged(value);
        }
    }
    private int _activeShoeItemID;
    public event Action<int> onActiveShoeItemIDChanged;
    public int activeCapeItemID;

    public Unlockable unlockedBallSurfaces;
    public Unlockable unlockedCourtFloors;
    public Unlockable unlockedShoes;
    public Unlockable unlockedCapes;

    public UnlockableCode unlockedCodes;
    public UnlockableString unlockedGoals;
    public UnlockableTrophy unlockedTrophies;
    public UnlockableString unlockedTours;

    public bool IsRemoveAds {
        // Kept in PlayerPrefs under its own key; a missing key or any value but 1 means not
        // bought.
        get { return PlayerPrefs.GetInt("removeAds", 0) == 1; }
    }

    /// <summary>
    /// True once anything has been bought in the store: a ball, court, shoe or cape, an unlock
    /// code, or remove-ads.
    /// </summary>
    public bool HasPurchasedAnyItem() {
        return unlockedBallSurfaces.unlocks.Count > 0 || unlockedCourtFloors.unlocks.Count > 0
            || unlockedShoes.unlocks.Count > 0 || unlockedCapes.unlocks.Count > 0
            || unlockedCodes.unlocks.Count > 0 || IsRemoveAds;
    }

    public UserModel() {
        coins = new Currency( 1000, 9999999 );
        gems = new Currency( 10, 9999 );

        unlockedBallSurfaces = new Unlockable();
        unlockedCourtFloors = new Unlockable();
        unlockedShoes = new Unlockable();
        unlockedCapes = new Unlockable();

        unlockedCodes = new UnlockableCode();
        unlockedGoals = new UnlockableString();
        unlockedTrophies = new UnlockableTrophy();
        unlockedTours = new UnlockableString();
    }
    // We wrap the instance creation inside of and encapsulating getter and setter
    // this way we do not need to create other instances of this user in multiple
    // areas of the codebase
    public static UserModel instance {
		get {
			// _instance is assigned before LoadLocal, so any access to instance during the load
			// returns this object rather than building another.
			if (_instance == null) {
				_instance = new UserModel();
                _instance.LoadLocal();
		    }
			return _instance;
		}
		set {
			_instance = value;
		}
	}

    public void LoadLocal(Action<LoadStatus> callback = null) {
        QUAVITIAPref.LoadUserModel(callback);
    }

    public void SaveLocal(Action<SaveStatus> callback = null) {
        QUAVITIAPref.SaveUserModel(callback);
    }

    /// <summary>
    /// Clears stored data, resets both currencies, then reloads from storage.
    /// </summary>
    public void Reset() {
        QUAVITIAPref.ResetUserModel();

        coins.Reset();
        gems.Reset();
        QUAVITIAPref.LoadUserModel();
    }   

    void RewardCoin(Reward reward, string header = "") {
        coins.Earn(reward.coins);

        RewardModel coinModel = RewardConfig.instance.coinReward;
        // Groups thousands with the current culture's separator, e.g. 12500 becomes 12,500.
        string coinsText = string.Format("{0:#,###}", reward.coins);

        string message = "You have earned <color=yellow>" + (coinsText) + " Coins!</color>";
        string title = header + reward.title;

        ModalPanel.Show(message, coinModel.image.LoadAsSprite(), null, null, null, "OK", null, null, title, "collect_coin");
        // Saves through the shared instance rather than this object.
        UserModel.instance.SaveLocal();
    }

    void RewardGem(Reward reward, string header = "") {
        gems.Earn(reward.gems);

        RewardModel gemModel = RewardConfig.instance.gemReward;
        string gemsText = string.Format("{0:#,###}", reward.gems);

        string message = "You have earned <color=cyan>" + (gemsText) + " Gems!</color>";
        string title = header + reward.title;

        ModalPanel.Show(message, gemModel.image.LoadAsSprite(), null, null, null, "OK", null, null, title, "collect_gem");
        UserModel.instance.SaveLocal();
    }

    public void RewardViaCode( string code) {
        Reward reward = RewardConfig.instance.GetReward( code );

        if (reward != null) {
            Debug.Log("REWARD");

            // A reward holding both currencies shows two modals, coins first.
            if (reward.coins > 0) {
                RewardCoin(reward, "Game Reward\n");
            }
            if (reward.gems > 0) {
                RewardGem(reward, "Game Reward\n");
            }
        }

        RewardConfig.ClearCache();
    }

    public void RewardGoal(Teams team, CupType conference, int difficulty) {
        // New rewards system.
        string goalUnlockCode = team.ToString() + conference.ToString() + "-" + difficulty.ToString();
        Debug.Log(goalUnlockCode);

        if(unlockedGoals.IsUnlocked(goalUnlockCode) == false) {
            unlockedGoals.Unlock(goalUnlockCode);
            string goalRewardCode = "<TEAM>" + conference.ToString() + "-" + difficulty.ToString();
            RewardGoalViaRewardCode(goalRewardCode);
        }

        // Original reward system for compatibility.
        string code = conference.ToString() + "-" + difficulty.ToString();
        RewardViaCode(code);
    }

    public void RewardGoalViaCode(string goalCode) {        
        // The goal is marked unlocked before the lookup, so a code with no configured reward
        // cannot pay out on a later call.
        if (unlockedGoals.IsUnlocked(goalCode) == false) {
            unlockedGoals.Unlock( goalCode );
            Reward reward = RewardConfig.instance.GetGoalReward(goalCode);

            if (reward != null) {
                if (reward.coins > 0) {
                    RewardCoin(reward, "Goal Completed\n");
                }
                if (reward.gems > 0) {
                    RewardGem(reward, "Goal Completed\n");
                }
            }

            RewardConfig.ClearCache();
        }
    }

    /// <summary>
    /// Does no unlock check of its own; RewardGoal checks before calling it.
    /// </summary>
    void RewardGoalViaRewardCode(string code) {
        // we typically want to let the player know more completion rewards
        // if they are unlocking something new.

        Reward reward = RewardConfig.instance.GetGoalReward(code);

        if (reward != null) {
            if (reward.coins > 0) {
                RewardCoin(reward, "Goal Completed\n");
            }
            if (reward.gems > 0) {
                RewardGem(reward, "Goal Completed\n");
            }
        }

        RewardConfig.ClearCache();
    }
}
