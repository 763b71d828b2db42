/*
 * Drives the playoff screen. Init clears the match widgets, has PlayOffsLogic load the saved
 * bracket state, applies any pending result left in CampaignManager.instance.matchInfo, and then
 * redraws all three rounds and the round label. Each Update*Texts method pairs logic's bracket at
 * index i with the widget at index i and, while scanning, stores myTeam's opponent in enemyTeam,
 * so UpdateTeamText shows a useful opponent only after those have run. EliminationTeam and Matchup
 * are serializable records of a team's results and its scores against named opponents.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class EliminationTeam
{
    public Teams team;
    public int wins;
    public int lose;
    public List<Matchup> matchUps;

    public EliminationTeam()
    {
    }

    /// <summary>
    /// Sums own and opposing points over matchups whose enemy is in the list and returns their
    /// ratio, e.g. 10–5 and 6–3 against listed teams give 16 / 9 ≈ 1.78. Because this is float
    /// division, a zero opposing total yields infinity, or NaN when both totals are zero.
    /// </summary>
    public float GetQuotient(List<Teams> enemies)
    {
        float totalScore = 0f;
        float enemyScore = 0f;

        foreach (Matchup match in matchUps)
        {
            if (enemies.Contains(match.enemy))
            {
                totalScore += match.myScore;
                enemyScore += match.enemyScore;
            }
        }

        return totalScore / enemyScore;
    }
}
[System.Serializable]
public class Matchup
{
    public Teams enemy;
    public int myScore;
    public int enemyScore;
    public int round;

    public Matchup(Teams enemy, int myScore, int enemyScore, int round)
    {
        this.enemy = enemy;
        this.myScore = myScore;
        this.enemyScore = enemyScore;
        this.round = round;
    }
}

public class PlayOffSimulator : MonoBehaviour
{
    public PlayOffsLogic logic;
    public Text myTeamText;
    public InputField myScore;
    public Text enemyText;
    public InputField enemyScore;
    public Text roundText;
    public GameObject eliminatedWindow;
    public Teams myTeam;
    public Teams enemyTeam;
    public PlayOffMatch[] QuarterTeams;
    public PlayOffMatch[] SemiTeams;
    public PlayOffMatch[] FinalTeams;
	/// <summary>
	/// Loaded once in Awake and handed to every PlayOffMatch before its Init.
	/// </summary>
	private TeamConfig teamConfig;


    public void Awake()
    {
        // The as cast leaves teamConfig null when the Teams/Teams resource is missing or is not a
        // TeamConfig.
        teamConfig = Resources.Load("Teams/Teams") as TeamConfig;
    }

    public void Init()
    {
        Debug.Log("current team " + CampaignManager.instance.CurrentTeam);
        // Must run before StartMockBattle, because submitting a score works on the brackets and
        // currentRound that InitializeTeams loads.
        InitializePlayOffs();
        //update current sim results
        MatchInfo currentMock = CampaignManager.instance.matchInfo;
        if (currentMock != null)
        {
            StartMockBattle();
            // Cleared once applied, so a later Init does not submit the same result again.
            CampaignManager.instance.matchInfo = null;
            Debug.Log("mock Battle");
        }

        UpdateStandingAndGetEnemyThisRound();
        Debug.Log("initializing playoffs");
    }


    private void ResetMatches(PlayOffMatch[] teamMatches)
    {
        for (int i = 0, count = teamMatches.Length; i < count; i++)
        {
            teamMatches[i].Clear();
        }
    }

    //This function will initialize all teams on this page
    public void InitializePlayOffs()
    {
        ResetMatches(QuarterTeams);
        ResetMatches(SemiTeams);
        ResetMatches(FinalTeams);
        // Both callbacks have empty bodies, so logic's round-start notifications cause no visible
        // change on this screen.
        logic.InitializeTeams(StartingSemiFinals, StartingFinals);
        myTeam = logic.myTeam;
    }



    /// <summary>
    /// Assumes QuarterTeams has at least as many entries as logic.quarterBracket. If myTeam is in
    /// no bracket, enemyTeam keeps its previous value.
    /// </summary>
    public void UpdateQuarterTexts()
    {
        myTeam = logic.myTeam;
    
        List<RoundBracket> quarterBracket = logic.quarterBracket;
        for (int i = 0; i < quarterBracket.Count; i++)
        {
            RoundBracket bracket = quarterBracket[i];
            QuarterTeams[i].roundBracket = bracket;
			QuarterTeams[i].teamConfig = teamConfig;
            QuarterTeams[i].Init();

            if (bracket.teamA == myTeam || bracket.teamB == myTeam)
            {
                // The opponent is whichever side is not myTeam.
                enemyTeam = bracket.teamA != myTeam ? bracket.teamA : bracket.teamB;
            }
        }
    }

    public void UpdateSemiTexts()
    {
        myTeam = logic.myTeam;
        
        List<RoundBracket> semiBracket = logic.semiBracket;
        for (int i = 0; i < semiBracket.Count; i++)
        {
            RoundBracket bracket = semiBracket[i];
            SemiTeams[i].roundBracket = bracket;
			SemiTeams[i].teamConfig = teamConfig;
            SemiTeams[i].Init();
            Debug.Log("teamA " + bracket.teamA + " teamB " + bracket.teamB + " myTeam " + myTeam);
            if (bracket.teamA == myTeam || bracket.teamB == myTeam)
            {
                enemyTeam = bracket.teamA != myTeam ? bracket.teamA : bracket.teamB;
                Debug.Log("this is my Enemy " + enemyTeam);
            }
        }    
    }

    public void UpdateFinalText()
    {
        myTeam = logic.myTeam;
        
        List<RoundBracket> finalBracket = logic.finalBracket;
        for (int i = 0; i < finalBracket.Count; i++)
        {
            RoundBracket bracket = finalBracket[i];
            FinalTeams[i].roundBracket = bracket;
			FinalTeams[i].teamConfig = teamConfig;
            FinalTeams[i].Init();
            if (bracket.teamA == myTeam || bracket.teamB == myTeam)
            {
                enemyTeam = bracket.teamA != myTeam ? bracket.teamA : bracket.teamB;
            }
        }

    }

    public void StartingSemiFinals()
    {
    }

    public void StartingFinals()
    {
    }

    public void UpdateTeamText()
    {
        myTeamText.text = myTeam.ToString();
        enemyText.text = enemyTeam.ToString();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Treats team A as the player's side. Reading matchInfo's fields throws NullReferenceException
    /// when it is null, which is why Init checks it and the test methods set it first.
    /// </summary>
    public void StartMockBattle()
    {
        MatchInfo currentMock = CampaignManager.instance.matchInfo;
        int score = currentMock.teamAScore;
        int enemyScore = currentMock.teamBScore;

        logic.SubmitScoreWithOthers(score, enemyScore);
    }

    public void UpdateStandingAndGetEnemyThisRound()
    {
        // Runs quarter, semi, then final, and each can overwrite enemyTeam, so the opponent in the
        // latest round that contains myTeam is the one kept.
        UpdateQuarterTexts();
        UpdateSemiTexts();
        UpdateFinalText();
        switch(logic.currentRound)
        {
            case PlayOffRound.Quarter:
                roundText.text = "Quarter Finals - Best of Three";
                break;
            case PlayOffRound.Semi:
                roundText.text = "Semi Finals - Best of Three";
                break;
            case PlayOffRound.Finals:
                roundText.text = "Finals - Best of Five";
                break;
            // Any other round value leaves the label unchanged.
            default:
                break;
        }
    }

    public void GenerateScoresForMeandEnemy()
    {
        int myGeneratedScore = EliminationLogic.GenerateRandomBaseScore();
        // The enemy score is generated with the player's score as argument, and both are written
        // to the input fields as text.
        int enemyGeneratedScore = EliminationLogic.GenerateRandomBaseScore(myGeneratedScore);
        myScore.text = myGeneratedScore  + "";
        enemyScore.text = enemyGeneratedScore + "";
    }

    public void ShowEliminatedWindow()
    {
        eliminatedWindow.SetActive(true);
    }

    public void HideEliminatedWindow()
    {
        eliminatedWindow.SetActive(false);
    }

	
    /// <summary>
    /// Injects a 1–0 win (TestLose below injects 0–1) through the same path Init uses for a pending
    /// result, then clears it.
    /// </summary>
    public void Test()
    {
        MatchInfo newMatch = new MatchInfo();
        newMatch.teamAScore = 1;
        newMatch.teamBScore = 0;
        CampaignManager.instance.matchInfo = newMatch;


        //update current sim results
        StartMockBattle();
        CampaignManager.instance.matchInfo = null;
        Debug.Log("mock Battle");
    }

    public void TestLose()
    {
        MatchInfo newMatch = new MatchInfo();
        newMatch.teamAScore = 0;
        newMatch.teamBScore = 1;
        CampaignManager.instance.matchInfo = newMatch;


        //update current sim results
        StartMockBattle();
        CampaignManager.instance.matchInfo = null;
        Debug.Log("mock Battle");
    }
	
}
