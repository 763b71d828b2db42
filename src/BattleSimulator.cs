/*
 * Runs a text-only simulation of the elimination stage on top of EliminationLogic. Start
 * initializes the teams, maps each official team to its standings label and calls PrepareRounds.
 * PrepareRounds lists the round's matchups, refreshes standings, finds the player's opponent and
 * fills both score fields with generated values. StartMockBattle reads those fields, which the
 * user may edit first, and records the player's match. It then prepares the next round, or after
 * the last round it computes results and swaps this panel for the playoffs screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class BattleSimulator : MonoBehaviour {
    public GameObject playoffsScreen;

    public Text myTeam;
    public Text opponent;
    public Text RoundBoard;
    public Text RoundResult;

    public InputField myScore;
    public InputField enemyScore;

    /// <summary>
    /// Filled by InitializeUI and read by UpdateCurrentStanding, which needs an entry for every
    /// team in the elimination list.
    /// </summary>
    public Dictionary<Teams, TextTeam> teamsText;


    [SerializeField]
    private EliminationLogic logic;

    [SerializeField]
    private TextTeam[] teams;

    /// <summary>
    /// Once set, StartMockBattle returns at once, so extra presses after the last round do nothing.
    /// </summary>
    private bool EliminationRoundOver;
    private Teams enemyThisRound;


    void Start()
    {
        logic.InitializeTeams();
        InitializeUI();
        UpdateCurrentStanding();
        myTeam.text = logic.myTeam.ToString();
        PrepareRounds();
    }

    void PrepareRounds ()
    {
        List<CurrentBattle> battles = logic.CurrentMatchUp();
        RoundBoard.text = "ROUND " + logic.currentRound;
        foreach (CurrentBattle battle in battles)
        {
            RoundBoard.text += "\n\n" + battle.teamA.ToString() + " VS " + battle.teamB.ToString();
        }
        UpdateCurrentStanding();
        GetMyEnemyThisRound();
        GenerateScoresForMeandEnemy();

    }

    public void GenerateScoresForMeandEnemy()
    {
        int myGenBase = EliminationLogic.GenerateRandomBaseScore ();
        // The enemy's base score is generated with the player's base passed in, so it is not drawn
        // independently of it.
        int enemyGenBase = EliminationLogic.GenerateRandomBaseScore (myGenBase);

        myScore.text = myGenBase + "";
        enemyScore.text = enemyGenBase + "";
    }

    public void StartMockBattle()
    {
        if (EliminationRoundOver)
        {
            return;
        }

        BSDebugger.Log("Round " + logic.currentRound);
        // Text that is not a whole number, including an empty field, makes Convert.ToInt32 throw
        // FormatException before anything is recorded.
        int myGeneratedScore = Convert.ToInt32 (myScore.text);
        int enemyGeneratedScore = Convert.ToInt32 (enemyScore.text);
        logic.UpdateMyBattle(enemyThisRound, myGeneratedScore, enemyGeneratedScore, logic.currentRound, true);
        UpdateMatchResultText ();
        // The round advances before the check for another round. If none exists it is stepped
        // back, so the final standings and result text show the last round played: after round 5
        // it becomes 6, fails the check and returns to 5.
        logic.currentRound++;
        if (logic.CheckIfNewRoundAvailable())
        {
            PrepareRounds();
        }
        else
        {
            logic.currentRound --;
            UpdateCurrentStanding();
            UpdateMatchResultText ();
            EliminationRoundOver = true;
            RoundBoard.text = "elimination done";
            // Results are computed only after the last match is recorded. Then the playoffs screen
            // is shown and the panel holding this simulator is hidden.
            logic.ComputeEliminationResults();
            playoffsScreen.SetActive (true);
            transform.parent.gameObject.SetActive (false);
        }
    }

    public void UpdateMatchResultText()
    {
        List<CurrentBattle> battles = logic.MatchUpResults();
   
        RoundResult.text = "Round " + logic.currentRound + " Result";

        foreach (CurrentBattle battle in battles)
        {
            string tA = string.Empty;
            string tB = string.Empty;
            // A tie falls to the else branch, so equal scores such as 80 == 80 mark team A as lost
            // and team B as won.
            if (battle.teamAScore > battle.teamBScore)
            {
                tA = "[WIN] " + battle.teamA.ToString();
                tB = battle.teamB.ToString() + " [LOST]";
            }
            else
            {
                tA = "[LOST] " + battle.teamA.ToString();
                tB = battle.teamB.ToString() + " [WIN]";
            }
            RoundResult.text += string.Format("\n\n{0} {1} == {2} {3}", tA, battle.teamAScore + "", battle.teamBScore + "", tB);
        }
    }

    void GetMyEnemyThisRound()
    {
       EliminationTeam team =  logic.GetMyEnemyThisRound ();
       enemyThisRound = team.team;
       opponent.text = team.team.ToString();
    }

    void InitializeUI()
    {
        teamsText = new Dictionary<Teams, TextTeam>();
        foreach (Teams team in Enum.GetValues(typeof(Teams)))
        {
            // Only official teams get a label. Two TextTeam entries for the same team make
            // Dictionary.Add throw ArgumentException.
            if (!TeamConfig.IsOfficialTeam(team))
            {
                continue;
            }
            foreach (TextTeam text in teams)
            {
                if (text.team == team)
                {
                    teamsText.Add(team, text);
                }
            }
        }
    }

    void UpdateCurrentStanding()
    {
        foreach (EliminationTeam team in logic.elimTeams)
        {
            // The indexer throws KeyNotFoundException if an elimination team got no label in
            // InitializeUI.
            TextTeam text = teamsText[team.team];
            text.text = string.Format("wins {0} | {1} lose", team.wins, team.lose);
        }
    }

    void Update()
    {
    }
}
