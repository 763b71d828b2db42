/*
 * Holds the campaign's save model and the singleton that navigates and stores it. A RootObject
 * maps save names to SaveData, each SaveData lists TeamData, and each TeamData maps a Conference
 * to ConferenceData holding one Elimination and one Playoffs record, each with its own status.
 * CampaignManager is created on first access to instance and asks QUAVITIAPref for the stored
 * root, marking itself initialized in the callback. LoadCampaign then selects a save with its
 * ongoing team and conference, and the create and save methods change those current records and
 * write the whole root back.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchInfo
{
    public int teamAScore { get; set; } // gameplay teamAScore
    public int teamBScore { get; set; } // gameplay teamBScore
}

public class Elimination
{
    public Teams team;

    //each team's standing
    public List<EliminationTeam> elimTeams;

    /// <summary>
    /// The elimination round to resume from. CreateConference starts it at 1 and
    /// SaveEliminationinfo overwrites it.
    /// </summary>
    public int currentRound;
    public DataStatus status;

    public Elimination(Teams team)
    {
        this.team = team;
    }
}

public class Playoffs
{
    public Teams team;

    // bracket for each round (generated automatically)
    public List<RoundBracket> quarterBracket;
    public List<RoundBracket> semiBracket;
    public List<RoundBracket> finalBracket;

    public List<Teams> playoffTeams;
    /// <summary>
    /// Together with currentRoundNumber this marks where the playoffs resume. StartingPlayoffs
    /// resets them to the quarter round, number 1.
    /// </summary>
    public PlayOffRound currentRound;
    public int currentRoundNumber;

    public DataStatus status;

    public Playoffs(Teams team)
    {
        this.team = team;
    }
}

public class ConferenceData
{
    //current conference for the teams data (since a team can be on multiple conferences)
    public Conference conference { get; set; }
    public Elimination elimination { get; set; }
    public Playoffs playoffs { get; set; }

    //0 : not completed
    //1 : completed
    public DataStatus status;

    /// <summary>
    /// Starts at 1 and is clamped on both set and get, so setting 0 or -3 reads back as 1.
    /// </summary>
    private int _difficulty = 1;
    public int difficulty
    {
        get
        {
            if (_difficulty < 1)
            {
                _difficulty = 1;
            }
            return _difficulty;
        }
        set
        {
            _difficulty = value;
            if (_difficulty < 1)
            {
                _difficulty = 1;
            }
        }
    }

    public Difficulty difficultyName
    {
        get
        {
            // Values 1 to 4 map to the four named levels. Anything else, such as 5, falls through
            // to ROOKIE.
            switch (difficulty)
            {
                case 1:
                    return Difficulty.ROOKIE;
                case 2:
                    return Difficulty.VETERAN;
                case 3:
                    return Difficulty.LEGEND;
                case 4:
                    return Difficulty.HARDCORE;
            }
            return Difficulty.ROOKIE;
        }
    }
}

public class TeamData
{
    //0 : ongoing
    //1 : completed
    public DataStatus status;

    //the team of this data
    public Teams teamID { get; set; }

    //the data for each conference. to traverse this data, you need to reference conference, elimination, and playoffs
    public Dictionary<Conference, ConferenceData> conferenceData { get; set; }

    public TeamData()
    {
        conferenceData = new Dictionary<Conference, ConferenceData>();
    }
}

public class SaveData
{
    public string saveName { get; set; }

    //To be saved. Each team has its own conference information.
    public List<TeamData> teamData { get; set; }

    public SaveData()
    {
        teamData = new List<TeamData>();
    }
}
	
public class RootObject {
    public Dictionary<string, SaveData> saveData { get; set; }

    public RootObject()
    {
        saveData = new Dictionary<string, SaveData> ();
    }
}

public class CampaignManager : MonoBehaviour {

    public const string SAVE_1 = "save1";
    public const string SAVE_2 = "save2";
    public const string SAVE_3 = "save3";

    /// <summary>
    /// Backing field for the lazily created singleton. container is the GameObject that carries it.
    /// </summary>
    private static CampaignManager _instance;
    private static GameObject container;

    public Teams CurrentTeam
    {
        get
        {
            return currentTeam;
        }
    }

    public TeamData CurrentTeamData
    {
        get
        {
            return currentTeamData;
        }
    }

    public SaveData CurrentSaveData
    {
        get
        {
            return currentSaveData;
        }
    }

    private List<EliminationTeam> currentElimTeams;

    public MatchInfo matchInfo { get; set; }

    public RootObject rootSave;
    private string currentSaveNumber;

    //Necessary data
    private Conference currentConference;
    private Teams currentTeam;

    //Conference information
    private ConferenceData currentConferenceData;

    //Team information
    private TeamData currentTeamData;

    //save data information
    private SaveData currentSaveData;

    public bool isDoneInitializing;
    void Awake()
    {
        // Stays false until LoadedRootSave runs, so callers can poll it before relying on
        // rootSave.
        isDoneInitializing = false;
        Debug.Log ("INIT THE INITIALIZE");
    }

    public void Reset()
    {
    }

    public ConferenceData GetCurrentConferenceData()
    {
        return currentConferenceData;
    }

    public void SetCurrentSaveNumber(string saveNumber)
    {
        currentSaveNumber = saveNumber;
    }

    public void SetSelectedTeam(Teams team)
    {
        currentTeam = team;
    }

    public void SetSelectedConference(Conference conf)
    {
        currentConference = conf;
    }

    public static CampaignManager instance
    {
        get
        {
            // Unity's bool conversion treats a destroyed instance as missing, so a new container
            // is built in that case too. DontDestroyOnLoad keeps it across scene loads.
            if (!_instance)
            {
                container = new GameObject();
                container.name = "CampaignManager";
                _instance = container.AddComponent(typeof(CampaignManager)) as CampaignManager;
                DontDestroyOnLoad(container);
                // Init passes LoadedRootSave to QUAVITIAPref as the callback that delivers the
                // stored root.
                _instance.Init();
            }

            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    #region INITIALIZATION

    public void Init()
    {
        QUAVITIAPref.LoadCampaignData(LoadedRootSave);
    }

    public void LoadedRootSave(RootObject rootSave)
    {
        currentElimTeams = new List<EliminationTeam>();

        // The field is assigned before the null check; CreateRootData then sets it to a fresh root
        // with the three empty save slots.
        this.rootSave = rootSave;

        if (rootSave == null)
        {
            //new user has launched the game
            rootSave = CreateRootData();
        }

        // Set last, after rootSave holds either the stored root or a freshly created one.
        isDoneInitializing = true;
    }

    /// <summary>
    /// Returns the screen to open. It gives Team when the save has no ongoing team and Conference
    /// when that team has no ongoing conference. It gives Elimination or Playoffs for whichever
    /// stage is ongoing, and Team again when both stages are complete. Each save, team and
    /// conference that is found is stored as current, so later calls act on it.
    /// </summary>
    public CampaignScreenResult LoadCampaign(string saveName)
    {
        //check if save data on the saveNumber exists
        SaveData save = LoadSaveData(saveName);
        // The name must be a key in rootSave.saveData, because LoadSaveData returns null
        // otherwise.
        currentSaveNumber = save.saveName;

        currentSaveData = save;
        //check if a team data exists
        TeamData teamData =  GetInprogressTeamData(save);

        if (teamData == null)
        {
            return CampaignScreenResult.Team;
        }

        currentTeamData = teamData;
        currentTeam = teamData.teamID;

        //check if a conferenceData exists
        ConferenceData conferenceData = GetInprogressConference(teamData);

        if (conferenceData == null)
        {
            return CampaignScreenResult.Conference;
        }

        currentConferenceData = conferenceData;

        // Elimination is checked first because CreateConference also marks the playoffs ongoing
        // while elimination is still running.
        if (conferenceData.elimination.status == DataStatus.ongoing)
        {
            return CampaignScreenResult.Elimination;
        }

        if (conferenceData.playoffs.status == DataStatus.ongoing)
        {
            return CampaignScreenResult.Playoffs;
        }

        return CampaignScreenResult.Team;
    }

    /// <summary>
    /// Only finds existing data in the current save, so that save must be loaded and the team must
    /// already have an entry. A missing entry yields null.
    /// </summary>
    public void LoadTeam(Teams team)
    {
        //we will get the team data on the campaign data. we will not be creating a new one on the load.
        TeamData teamData = GetTeamData(team);
        currentTeamData = teamData;
        currentTeam = teamData.teamID;
    }

    public void LoadConference()
    {
        ConferenceData conferenceData =  GetInprogressConference(currentTeamData);
        currentConferenceData = conferenceData;

        if (conferenceData != null)
        {
            // The conference's stored difficulty becomes the global setting, so a resumed
            // conference plays at the level it was created with.
            BSGameplaySettings.campaign_difficulty_level = conferenceData.difficulty;
        }
        
    }

    #endregion

    #region CREATION OF DATA


    //First load is when we dont have any saves
    private RootObject CreateRootData()
    {
        // Each CreateSaveData call writes the root and moves currentSaveNumber, which ends as
        // SAVE_3.
        rootSave = new RootObject ();
        CreateSaveData (SAVE_1);
        CreateSaveData (SAVE_2);
        CreateSaveData (SAVE_3);
        QUAVITIAPref.SaveCampaignData (rootSave);
        return rootSave;
    }

    private SaveData LoadSaveData(string saveNumber)
    {
        if (rootSave.saveData.ContainsKey (saveNumber))
        {
            currentSaveNumber = saveNumber;
            return rootSave.saveData [saveNumber];
        }

        return null;
    }

    private void CreateSaveData(string saveNumber)
    {
        SaveData data = new SaveData ();
        data.saveName = saveNumber;
        // Dictionary.Add throws ArgumentException for a name that already exists, so each slot is
        // created only once.
        rootSave.saveData.Add (saveNumber, data);
        QUAVITIAPref.SaveCampaignData (rootSave);
        currentSaveNumber = saveNumber;
    }

    public void ResetTeamData(Teams team)
    {
        SaveData saveData = currentSaveData;
        //current save data loaded on current conference
        if (saveData.teamData.Count == 0)
        {
            return;
        }
        // Searches from the newest entry and removes only the first match, saving at once. If
        // nothing matches, nothing is written.
        for (int i = saveData.teamData.Count - 1; i >= 0; i--)
        {
            TeamData data = saveData.teamData[i];
            if (data.teamID == team)
            {
                saveData.teamData.Remove(data);
                QUAVITIAPref.SaveCampaignData(rootSave);
                return;
            }
        }
    }

    public TeamData GetTeamData(Teams team)
    {
        SaveData saveData = currentSaveData;
        //current save data loaded on current conference
        if (saveData.teamData.Count == 0)
        {
            return null;
        }
        
        List<TeamData> teamData = saveData.teamData;

        // Walking backwards returns the most recently added entry when a team appears more than
        // once.
        for (int i = teamData.Count - 1; i >= 0; i--)
        {
            TeamData data = teamData[i];
            if (data.teamID == team)
            {
                return data;
            }
        }

        return null;
    }

    //this will always load the previous save
    private TeamData GetInprogressTeamData (SaveData save)
    {
        //there are no team data created initially
        if (save.teamData.Count == 0)
        {
            return null;
        }

        List<TeamData> teamData = save.teamData;

        // The newest ongoing team wins, which is how a save resumes its latest campaign.
        for (int i = teamData.Count - 1; i >= 0; i--)
        {
            TeamData data = teamData[i];
            if (data.status == DataStatus.ongoing)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Creates a new team data for the given team and makes it the current one
    /// </summary>
    public void CreateTeamData(Teams team)
    {
        TeamData newData = new TeamData ();
        newData.teamID = team;
        newData.status = DataStatus.ongoing;
        // The entry is added in memory only. It is stored by the next SaveCampaignData call, such
        // as the one in CreateConference.
        currentSaveData.teamData.Add (newData);
        currentTeam = team;
        currentTeamData = newData;
    }

    public ConferenceData GetInprogressConference(TeamData teamData)
    {
        //there are no conference data created initially
        if (teamData.conferenceData.Count == 0)
        {
            return null;
        } 

        // Returns the first ongoing conference in dictionary enumeration order, and as a side
        // effect makes it currentConference.
        foreach(KeyValuePair<Conference, ConferenceData> pair in teamData.conferenceData)
        {
            if (pair.Value.status == DataStatus.ongoing)
            {
                currentConference = pair.Key;
                return pair.Value;
            }
        }

        return null;
    }

    public Elimination GetEliminationInfo()
    {
        return currentConferenceData.elimination;
    }

    public void SaveEliminationinfo(int currentRound, List<EliminationTeam> elimTeams)
    {
        // Overwrites the stored round and standings, then writes the whole root, not just this
        // conference.
        currentConferenceData.elimination.currentRound = currentRound;
        currentConferenceData.elimination.elimTeams = elimTeams;

        QUAVITIAPref.SaveCampaignData (rootSave);
    }

    public Playoffs GetPlayoffsInfo()
    {
        return currentConferenceData.playoffs;
    }

    public void SavePlayoffs(List<RoundBracket> quarter,
        List<RoundBracket> semi,
        List<RoundBracket> finals,
        int currentRoundNumber,
        PlayOffRound currentPlayoffsRound)
    {
        currentConferenceData.playoffs.quarterBracket = quarter;
        currentConferenceData.playoffs.semiBracket = semi;
        currentConferenceData.playoffs.finalBracket = finals;
        currentConferenceData.playoffs.currentRoundNumber = currentRoundNumber;
        currentConferenceData.playoffs.currentRound = currentPlayoffsRound;
        QUAVITIAPref.SaveCampaignData (rootSave);
    }

    public void StartingPlayoffs(List<Teams> teams)
    {
        // Marking elimination complete is what makes LoadCampaign resume at the playoffs from now
        // on.
        currentConferenceData.elimination.status = DataStatus.completed;
        currentConferenceData.playoffs.currentRound = PlayOffRound.Quarter;
        currentConferenceData.playoffs.currentRoundNumber = 1;
        currentConferenceData.playoffs.playoffTeams = teams;
        // Only the quarter bracket is built from the qualifiers. The semi and final lists are
        // emptied in place, so they must already exist, as CreateConference makes them.
        currentConferenceData.playoffs.quarterBracket = PlayOffsLogic.GenerateQuarterList(teams);
        currentConferenceData.playoffs.semiBracket.Clear();
        currentConferenceData.playoffs.finalBracket.Clear();

        QUAVITIAPref.SaveCampaignData(rootSave);
    }

    public void FinalsDone()
    {
       
        currentConferenceData.playoffs.status = DataStatus.completed;
        currentConferenceData.status = DataStatus.completed;

        // Counts the team's completed conferences, including the one just finished. The team is
        // marked completed only at exactly 3, for example two earlier completed conferences plus
        // this one.
        int completedCount = 0;
        foreach(KeyValuePair<Conference, ConferenceData> pair in currentTeamData.conferenceData)
        {
            if (pair.Value.status == DataStatus.completed)
            {
                completedCount++;
            }
        }

        if (completedCount == 3)
        {
            currentTeamData.status = DataStatus.completed;
        }

        QUAVITIAPref.SaveCampaignData(rootSave);
    }

    /// <summary>
    /// Builds a fresh conference with elimination at round 1 and empty playoff brackets, then
    /// persists it; a conference the team played before is replaced.
    /// </summary>
    public void CreateConference(Conference conference)
    {
        //automatically create a round robin elim team given the conference
        List<EliminationTeam> elimTeams = EliminationLogic.CreateRoundRobin(conference);

        List<RoundBracket> quarterBracket = new List<RoundBracket>();
        List<RoundBracket> semiBracket = new List<RoundBracket>();
        List<RoundBracket> finalBracket = new List<RoundBracket>();

        //conference data
        ConferenceData conferenceData = new ConferenceData();

        // The global difficulty is copied in, and the setter raises anything below 1 to 1.
        conferenceData.difficulty = BSGameplaySettings.campaign_difficulty_level;
        conferenceData.status = DataStatus.ongoing;
        conferenceData.conference = conference;
        conferenceData.elimination = new Elimination (currentTeamData.teamID);
        conferenceData.elimination.status = DataStatus.ongoing;
        conferenceData.elimination.currentRound = 1 ; 
        conferenceData.elimination.elimTeams = elimTeams;
        conferenceData.playoffs = new Playoffs (currentTeamData.teamID);
        conferenceData.playoffs.status = DataStatus.ongoing;
        conferenceData.playoffs.currentRoundNumber = 1;
        conferenceData.playoffs.quarterBracket = quarterBracket;
        conferenceData.playoffs.semiBracket = semiBracket;
        conferenceData.playoffs.finalBracket = finalBracket;
        conferenceData.playoffs.currentRound = PlayOffRound.Quarter;

        // The indexer replaces any earlier data for this conference, where Add would throw.
        currentTeamData.conferenceData[conference] = conferenceData;
        currentConference = conference;
        currentConferenceData = conferenceData;

        QUAVITIAPref.SaveCampaignData(rootSave);
    }

    public void ResetConference()
    {
        // The rebuilt conference takes the global difficulty at call time, not its previous level,
        // so a reset may change its level.
        currentTeamData.conferenceData.Remove (currentConference);
        CreateConference (currentConference);
    }

    #endregion
    
    public void StartNewElimination()
    {
    }
}
