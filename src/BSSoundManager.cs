/*
 * Turns gameplay sound requests into MasterAudio group plays. Callers reach the component through
 * the static instance, which is found lazily in the scene. Play switches a SoundClipName to a
 * fixed MasterAudio group name and fires it at once. The team announcements instead run as
 * coroutines that chain group plays, so each sound waits for the previous one to finish. The
 * nested SoundSource and SoundClip classes and the enums are serializable, so they can be edited
 * in the inspector.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class BSSoundManager : MonoBehaviour
{
    /// <summary>
    /// Cached after the first lookup and cleared in OnDestroy, so the getter searches the scene
    /// again after this component is gone.
    /// </summary>
    private static BSSoundManager _instance;
    public static BSSoundManager instance
    {
        get
        {
            // Unity's null check also treats a destroyed object as null. If no component is found,
            // null is returned and the next access searches again.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<BSSoundManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Read by Play only for Commentator_pass, so it must be assigned before that clip is
    /// requested.
    /// </summary>
    public BSGameManager gameManager;

    [System.Serializable]
    public enum SoundSourceName
    {
        Music = 0,
        SoundEffects = 1,
        Commentator = 2,
        Crowd = 3
    }

    /// <summary>
    /// Unity stores enum fields as their integer values, so the explicit numbers keep values
    /// already set in the inspector stable; a new member should take the next unused number.
    /// </summary>
    [System.Serializable]
    public enum SoundClipName
    {
        Music_Ingame = 0,
        SoundEffects_whistle = 1,
        SoundEffects_buzzer = 2,
        SoundEffects_dribble = 3,
        SoundEffects_squeak = 4,
        Crowd_noise = 5,
        Crowd_cheer = 6,
        Commentator_dunk_launch = 7,
        Commentator_dunk_success = 8,
        Commentator_blocked = 9,
        Commentator_tip_off = 10,
        Commentator_3pts_attempt = 11,
        Commentator_3pts_scored = 12,
        Commentator_missed_shot = 13,
        Commentator_pass = 14,
        Commentator_shotclock_violation = 15,
        Commentator_stolen = 16,
        Commentator_toofar = 17,
        SoundEffects_fly = 18,
        SoundEffects_ring = 19,
        SoundEffects_net = 20,
        Commentator_2pts_attempt = 21,
        Commentator_2pts_scored = 22,
        Commentator_2nd_Quarter = 23,
        Commentator_3rd_Quarter = 24,
        Commentator_4th_Quarter = 25,
		SoundEffects_Electrified_Dunk = 26,
        Commentator_fake = 27,
        Commentator_alleyoop = 28,
        Commentator_rebound =29,
        SoundEffects_countdown_beep =30,
        SoundEffects_hurt =31,
        Commentator_bakaw_pass = 32,
        Commentator_Last2Minutes = 33,
    }

    [System.Serializable]
    public class SoundSource
    {
        public SoundSourceName name;
        public List<SoundClip> soundClips;
        Dictionary<SoundClipName, SoundClip> _clips;


        [HideInInspector]
        public AudioSource source;
    }

    [System.Serializable]
    public class SoundClip 
    {
        public SoundClipName name;
        public List<AudioClip> audioClips;

        [HideInInspector]
        public SoundSourceName sourceName;
    }

    void OnDestroy()
    {
        _instance = null;
    }
    void Awake()
    {
    }

    /// <summary>
    /// The sequence runs as a coroutine on this component, so it stops if this object is
    /// deactivated or destroyed midway.
    /// </summary>
    public void PlayWInner(Teams team)
    {
        string teamGroup = GetTeamGroupName(team);

        StartCoroutine(PlayWinnerSound(teamGroup));
    }

    /// <summary>
    /// Announces the first team, then the "matchup" group, then the second team, strictly in that
    /// order.
    /// </summary>
    public void PlayMatchUp(Teams team1, Teams team2)
    {
        string team1Group = GetTeamGroupName(team1);
        string team2Group = GetTeamGroupName(team2);

        StartCoroutine(PlayMatchup(team1Group, team2Group));
    }

    /// <summary>
    /// Each yield waits on PlaySoundAndWaitUntilFinished, started as a nested coroutine, so the
    /// three groups play one after another instead of overlapping.
    /// </summary>
    IEnumerator PlayMatchup(string team1, string team2)
    {
        yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(team1));
        yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished("matchup"));
        yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(team2));
    }
    /// <summary>
    /// Any Teams value without a case here returns string.Empty as the group name.
    /// </summary>
    string GetTeamGroupName(Teams team)
    {
        string groupName = string.Empty;
        switch (team) {
        case Teams.Alaska:
            groupName = "teamname_alaska";
            break;
        case Teams.BarakoBull:
            groupName = "teamname_barakobull";
            break;
        case Teams.Blackwater:
            groupName = "teamname_blackwater";
            break;
        case Teams.GlobalPort:
            groupName = "teamname_globalport";
            break;
        case Teams.Kia:
            groupName = "teamname_kia_sorento";
            break;
        case Teams.Meralco:
            groupName = "teamname_meralco";
            break;
        case Teams.NLEX:
            groupName = "teamname_NLEX";
            break;
        case Teams.Purefoods:
            groupName = "teamname_purefoods";
            break;
        case Teams.RainOrShine:
            groupName = "teamname_rainorshine";
            break;
        case Teams.SanMiguel:
            groupName = "teamname_sanmiguel";
            break;
        case Teams.TalkNText:
            groupName = "teamname_tnt";
            break;
        case Teams.Ginebra:
            groupName = "teamname_ginebra";
            break;
        case Teams.Gilas3:
            groupName = "teamname_gilas";
            break;
        }
        return groupName;
    }
    /// <summary>
    /// Plays the team's group first and the "winner" group only after it has finished.
    /// </summary>
    IEnumerator PlayWinnerSound(string group)
    {
        yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(group));
        yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished("winner"));
    }

    /// <summary>
    /// Each clip maps to one fixed MasterAudio group name. Crowd_noise, Music_Ingame and any
    /// unlisted value produce no sound.
    /// </summary>
    public void Play(SoundClipName clipName, float volume = 1, bool isLoop = false)
    {
        switch (clipName) {
        case SoundClipName.SoundEffects_whistle:
            // The whistle clip uses the "startwhistle" group.
            MasterAudio.PlaySound("startwhistle");
            break;
        case SoundClipName.SoundEffects_buzzer:
            MasterAudio.PlaySound("buzzer");
            break;
        case SoundClipName.SoundEffects_dribble:
            MasterAudio.PlaySound("dribble");
            break;
        case SoundClipName.SoundEffects_squeak:
            MasterAudio.PlaySound("squeak");
            break;
        case SoundClipName.Crowd_noise:
            break;
        case SoundClipName.Crowd_cheer:
            MasterAudio.PlaySound("crowd_cheer");
            break;
        case SoundClipName.Commentator_dunk_launch:
            MasterAudio.PlaySound("dunk_launch");
            break;
        case SoundClipName.Commentator_dunk_success:
            MasterAudio.PlaySound("dunk_success");
            break;
        case SoundClipName.Commentator_blocked:
            MasterAudio.PlaySound("blocked");
            break;
        case SoundClipName.Commentator_tip_off:
            // Tip-off commentary uses the "jumpball" group.
            MasterAudio.PlaySound("jumpball");
            break;
        case SoundClipName.Commentator_3pts_attempt:
            MasterAudio.PlaySound("3pts_attempt");
            break;
        case SoundClipName.Commentator_3pts_scored:
            MasterAudio.PlaySound("3pts_scored");
            break;
        case SoundClipName.Commentator_missed_shot:
            MasterAudio.PlaySound("missed_shot");
            break;
        case SoundClipName.Commentator_pass:
            // Pass commentary is muted while gameManager reports an inbound, so an inbound pass
            // makes no sound.
            if (!gameManager.isInbound)
                MasterAudio.PlaySound("pass");
            break;
        case SoundClipName.Commentator_shotclock_violation:
            MasterAudio.PlaySound("shotclock_violation");
            break;
        case SoundClipName.Commentator_stolen:
            MasterAudio.PlaySound("stolen");
            break;
        case SoundClipName.SoundEffects_fly:
            MasterAudio.PlaySound("fly");
            break;
        case SoundClipName.SoundEffects_ring:
            MasterAudio.PlaySound("ring");
            break;
        case SoundClipName.SoundEffects_net:
            MasterAudio.PlaySound("net");
            break;
        case SoundClipName.Commentator_2pts_attempt:
            MasterAudio.PlaySound("2pts_attempt");
            break;
        case SoundClipName.Commentator_2pts_scored:
            MasterAudio.PlaySound("2pts_scored");
            break;
        case SoundClipName.Commentator_2nd_Quarter:
            MasterAudio.PlaySound("2ndquarter");
            break;
        case SoundClipName.Commentator_3rd_Quarter:
            MasterAudio.PlaySound("3rdquarter");
            break;
        case SoundClipName.Commentator_4th_Quarter:
            MasterAudio.PlaySound("4thquarter");
            break;
        case SoundClipName.Commentator_toofar:
            MasterAudio.PlaySound("toofar");
            break;
        case SoundClipName.SoundEffects_Electrified_Dunk:
                MasterAudio.PlaySound("electrified_dunk");
                break;
            case SoundClipName.Commentator_fake:
                // The fake commentary uses the "fake1" group.
                MasterAudio.PlaySound("fake1");
                break;
            case SoundClipName.Commentator_alleyoop:
                MasterAudio.PlaySound("alleyoop");
                break;
            case SoundClipName.Commentator_rebound:
                MasterAudio.PlaySound("rebound");
                break;
            case SoundClipName.SoundEffects_countdown_beep:
                MasterAudio.PlaySound("countdown_beep");
                break;
            case SoundClipName.SoundEffects_hurt:
                MasterAudio.PlaySound("hurt");
                break;

            case SoundClipName.Commentator_bakaw_pass:
                // The bakaw pass clip uses the "passing_after_bakawmode" group.
                MasterAudio.PlaySound("passing_after_bakawmode");
                break;

            case SoundClipName.Commentator_Last2Minutes:
                MasterAudio.PlaySound("last2minutes");
                break;

            default:
                break;
        }
    }

	void Start () {
	}
	
	void Update () {
	}
}
