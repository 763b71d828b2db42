/*
 * Shows the champion screen for a won cup. On load it picks the cup, difficulty and team, writes
 * the title, shows the matching trophy model and unlocks an achievement. Setup must run before the
 * scene loads, because its values sit in static fields that outlive scene changes, and Awake reads
 * them only in campaign mode. Outside campaign mode the Inspector values are used, and a click
 * just returns to the hub scene. In campaign mode the first click unlocks the trophy and pays the
 * reward, and a later click either reloads this scene for a grand slam cup or ends the campaign.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChampionSceneController : MonoBehaviour
{
    /// <summary>
    /// One cup's trophy models, where the model for difficulty d sits at index d - 1 of
    /// trophiesInstances.
    /// </summary>
    [System.Serializable]

    public class Trophy
    {
        public CupType cupType;
        public List<GameObject> trophiesInstances;
    }

    /// <summary>
    /// Set by Setup and kept across scene loads; Awake copies them into the current fields only in
    /// campaign mode.
    /// </summary>
    private static CupType cupType;
    private static int difficulty = 1;
    private static Teams team;

    /// <summary>
    /// Inspector values, used as they stand outside campaign mode.
    /// </summary>
    public CupType currentCupType;
    public int currentDifficulty = 1;
    public Teams currentTeam;
    public TextFx.TextFxNative textFx;
    public List<Trophy> trophies;

    /// <summary>
    /// Worked out again on each click after the reward; see Click.
    /// </summary>
    private bool willGrandSlam = false;
    private int grandSlamDifficulty = 0;
    private bool isAlreadyClicked = false;
    /// <summary>
    /// Makes the goal reward pay once per scene load; later clicks go on to the grand slam check.
    /// </summary>
    private bool isRewarded = false;

    public static void Setup(CupType _cupType, int _difficulty, Teams _team)

    {
        cupType = _cupType;
        difficulty = _difficulty;
        team = _team;
    }

    void Awake()
    {
        if (ScreenManagerSingleton.Instance.isOnCampaignMode)
        {
            currentCupType = cupType;
            currentDifficulty = difficulty;
            currentTeam = team;
        }
        // The enum name has its underscores turned into spaces, so GRANDSLAM_CUP gives "YOU ARE
        // THE GRANDSLAM CUP".
        textFx.SetText("YOU ARE THE " + currentCupType.ToString().Replace("_", " "));
        ShowTrophy(currentCupType, currentDifficulty);

        AchievementModel.UnlockAchievement(CloudOnce.CloudIDs.AchievementIDs.Campaigning);
    }

    /// <summary>
    /// Every model of every cup is set inactive except index difficulty - 1 of the matching cup, so
    /// difficulty 3 shows index 2; a difficulty of 0 or past the end of the list shows none.
    /// </summary>
    void ShowTrophy(CupType _cupType, int _difficulty)
    {
        for (int i = 0; i < trophies.Count; i++)
        {
            Trophy trophy = trophies[i];
            for (int j = 0; j < trophy.trophiesInstances.Count; j++)
            {
                if (trophy.cupType == _cupType && _difficulty - 1 == j)
                {
                    trophy.trophiesInstances[j].SetActive(true);
                }
                else
                {
                    trophy.trophiesInstances[j].SetActive(false);

                }
            }
        }
    }

    public void Click()
    {
        if (!ScreenManagerSingleton.Instance.isOnCampaignMode)
        {
            SceneLoader.LoadScene("ScreenTest");
            return;
        }

        // Runs on every campaign-mode click, both before and after the reward.
        UserModel.instance.unlockedTrophies.UnlockTrophy(currentTeam, currentCupType, currentDifficulty);


        if(!isRewarded)
        {
            UserModel.instance.RewardGoal(currentTeam, currentCupType, currentDifficulty);
            isRewarded = true;
        }
        else
        {


            willGrandSlam = false;
            grandSlamDifficulty = 0;

            // The four checks run from difficulty 4 down to 1 and each overwrites the last, so the
            // lowest qualifying difficulty wins: if levels 3 and 1 both have all three cups and no
            // grand slam, grandSlamDifficulty ends as 1.
            if (!UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.GRANDSLAM_CUP, 4) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.ALLFILIPINO_CUP, 4) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.GOVERNORS_CUP, 4) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.COMMISSIONERS_CUP, 4))
            {
                willGrandSlam = true;
                grandSlamDifficulty = 4;
            }
            if (!UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.GRANDSLAM_CUP, 3) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.ALLFILIPINO_CUP, 3) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.GOVERNORS_CUP, 3) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.COMMISSIONERS_CUP, 3))
            {
                willGrandSlam = true;
                grandSlamDifficulty = 3;
            }
            if (!UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.GRANDSLAM_CUP, 2) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.ALLFILIPINO_CUP, 2) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.GOVERNORS_CUP, 2) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.COMMISSIONERS_CUP, 2))
            {
                willGrandSlam = true;
                grandSlamDifficulty = 2;
            }

            if (!UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.GRANDSLAM_CUP, 1) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.ALLFILIPINO_CUP, 1) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.GOVERNORS_CUP, 1) &&
                UserModel.instance.unlockedTrophies.IsUnlockedTrophy(currentTeam, CupType.COMMISSIONERS_CUP, 1))
            {
                willGrandSlam = true;
                grandSlamDifficulty = 1;
            }

            SceneLoader.showAd = false;
            SceneLoader.tapToStart = false;
            if (willGrandSlam)
            {
                // Campaign mode is left on, so Awake of the reloaded scene takes these static
                // values and shows the grand slam trophy.
                ChampionSceneController.Setup(CupType.GRANDSLAM_CUP, grandSlamDifficulty, currentTeam);
                SceneManager.LoadScene("Championship_scene");
            }
            else
            {
                // Campaign mode ends here, so the hub opens its title screen.
                ScreenManagerSingleton.Instance.isOnCampaignMode = false;
                SceneLoader.LoadScene("ScreenTest");
            }
        }
    }
}
