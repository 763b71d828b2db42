/*
 * Holds shared gameplay tuning as static fields, so any code reads and changes the same values
 * without an instance: court bounds, jump-ball and inbound spots, match length, difficulty, shot
 * assistance and per-action heights and ranges. Match length and difficulty are read through
 * properties that either map a stored index to a value or choose between the campaign and the
 * non-campaign setting.
 */
using UnityEngine;

public class BSGameplaySettings : MonoBehaviour {
    public static float COURT_BOUNDS_X = 9.5f;
    public static float COURT_BOUNDS_Z = 5;

    public static Vector3 JUMPBALL_POSITION_1 = new Vector3(3, 0, -1);
    public static Vector3 JUMPBALL_POSITION_2 = new Vector3(1, 0, 0);

    public static Vector3 INBOUND_OFF_POSITION_1 = new Vector3(9, 0, 0);
    public static Vector3 INBOUND_OFF_POSITION_2 = new Vector3(11, 0, -2);
    public static Vector3 INBOUND_DEF_POSITION_1 = new Vector3(1, 0, 1);
    public static Vector3 INBOUND_DEF_POSITION_2 = new Vector3(3, 0, -3);

    public static int campaign_game_time_index = 1;
    public static int game_time_index = 1;
    /// <summary>
    /// Maps game_time_index to match length in 60-second steps: index 0 gives 60, 3 gives 240 and 6
    /// gives 420, while any value outside 0 to 6 falls back to 120, the same as index 1.
    /// </summary>
    public static float GetGameTimeInSeconds {
        get {
            switch (game_time_index) {
            case 0:
                return 60;
            case 1:
                return 120;
            case 2:
                return 180;
            case 3:
                return 240;
            case 4:
                return 300;
            case 5:
                return 360;
            case 6:
                return 420;
            default:
                return 120;
            }
        }
    }

    /// <summary>
    /// Returns game_time_index plus one for indices 0 to 4, so index 2 gives 3; index 5, 6 or any
    /// other value gives 1. Each read also logs the raw index.
    /// </summary>
    public static int GetGameTimeIndex {
        get {
            Debug.Log(string.Empty + game_time_index);
            switch (game_time_index) {
            case 0:
                return 1;
            case 1:
                return 2;
            case 2:
                return 3;
            case 3:
                return 4;
            case 4:
                return 5;
            
            default:
                return 1;
            }
        }
    }

    public static int campaign_difficulty_level = 1;
    public static int difficulty_level = 1;
    /// <summary>
    /// Picks campaign_difficulty_level when ScreenManagerSingleton reports campaign mode, otherwise
    /// difficulty_level; the two fields are stored separately, so setting one leaves the other
    /// unchanged.
    /// </summary>
    public static int GetDifficulty {
        get {
            if (ScreenManagerSingleton.Instance.isOnCampaignMode)
                return campaign_difficulty_level;
            else
                return difficulty_level;
        }
    }
        
    public static float shoot_difficulty = 0.9f;
    public static bool isAutoRelease = false;
    public static float autoReleaseError = 0.2f;
    public enum AnalogType { Fixed, Relative }
    public static int analog_type = 0;
    public static float normal_dunk_height = 2;
    public static float jumpshot_height = 1;
    public static float layup_height = 1;
    public static float block_height = 2;
    public static float rebound_height = 2;
    public static float block_range = 1.5f;
    public static float steal_range = 1.5f;
}
