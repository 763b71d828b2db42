/*
 * Holds the playoff bracket state and advances it. InitializeTeams copies the saved state from
 * CampaignManager and stores two round-start callbacks; SubmitScoreWithOthers applies the player's
 * game to their bracket, simulates one random game in every other ongoing bracket, and then either
 * promotes winners through MoveToNextRound or advances currentRoundNumber and saves. The series
 * length of each round comes from quarterRound, semiRound and finalRound, and the wins needed are
 * a majority of it. Elimination paths find PlayOffSimulator with GetComponent, so it must sit on
 * the same GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayOffsLogic : MonoBehaviour
{
	public Teams myTeam;
	public List<RoundBracket> quarterBracket;
	public List<RoundBracket> semiBracket;
	public List<RoundBracket> finalBracket;
	/// <summary>
	/// Maximum games in each round's series; GetMaxRound picks one by currentRound.
	/// </summary>
	public int quarterRound;
	public int semiRound;
	public int finalRound;
	public PlayOffRound currentRound;
	/// <summary>
	/// Games played so far in the current round; reset to 0 by MoveToNextRound.
	/// </summary>
	public int currentRoundNumber;

	private System.Action StartingSemiCallback;
	private System.Action StartingFinalsCallback;
	public QUAVITIACampaignController controller;
	/// <summary>
	/// Gives the lists non-null values before InitializeTeams replaces them with the saved ones.
	/// </summary>
	void Awake()
	{
		quarterBracket = new List<RoundBracket>();
		semiBracket = new List<RoundBracket>();
		finalBracket = new List<RoundBracket>();
		
	}

	
	void Start()
	{
	}
	
	
	public void InitializeTeams(System.Action StartingSemiCallback, System.Action StartingFinalsCallback)
	{
		Playoffs playoffData = CampaignManager.instance.GetPlayoffsInfo();
		myTeam = playoffData.team;
		currentRound = playoffData.currentRound;
		currentRoundNumber = playoffData.currentRoundNumber;
		quarterBracket = playoffData.quarterBracket;
		semiBracket = playoffData.semiBracket;
		finalBracket = playoffData.finalBracket;

		this.StartingSemiCallback = StartingSemiCallback;
		this.StartingFinalsCallback = StartingFinalsCallback;
		// Resuming in Semi fires the semi callback; resuming in Finals fires both, semi first,
		// replaying the start of each round already reached.
		if (currentRound == PlayOffRound.Semi || currentRound == PlayOffRound.Finals)
		{
			StartingSemiCallback();
		}
		if (currentRound == PlayOffRound.Finals)
		{
			StartingFinalsCallback();
		}

	}

	/// <summary>
	/// Pairs the first team with the last, the second with the second-to-last, and so on: 8 teams
	/// give 0v7, 1v6, 2v5, 3v4 with bracketNum 0, 0, 1, 1. With an odd count the middle team is
	/// left out, since Count / 2 truncates.
	/// </summary>
	public static List<RoundBracket> GenerateQuarterList(List<Teams> teams)
	{
		List<RoundBracket> quarterBracket = new List<RoundBracket>();
		for (int i = 0; i < teams.Count / 2; i++)
		{
			RoundBracket bracket = new RoundBracket();
			bracket.round = PlayOffRound.Quarter;
			bracket.teamA = teams[i];
			bracket.teamB = teams[teams.Count - 1 - i];
			bracket.teamAWins = 0;
			bracket.teamBWins = 0;
			bracket.bracketNum = i / 2;
			bracket.status = BracketStatus.OnGoing;
			quarterBracket.Add(bracket);
		}

		return quarterBracket;

	}

	/// <summary>
	/// A tie counts as a loss, because the else branch takes any score with myScore &lt;=
	/// enemyScore.
	/// </summary>
	public void SubmitScoreWithOthers(int myScore, int enemyScore)
	{
		
		//Has to check if this function is called from someone who played
		bool hasPlayed = false;
		int teamsDone = 0;
		List<RoundBracket> currentRoundBrackets = null;
		switch (currentRound)
		{
			case PlayOffRound.Quarter:
				{
					currentRoundBrackets = quarterBracket;
				}
				break;
			case PlayOffRound.Semi:
				{
					currentRoundBrackets = semiBracket;
				}
				break;
			default:
				{
					currentRoundBrackets = finalBracket;
				}
				break;
		}
		for (int i = 0; i < currentRoundBrackets.Count; i++)
		{
			//this is the round bracket we need to process
			RoundBracket bracket = currentRoundBrackets[i];
			// Finished brackets are counted as done and not played again.
			if (bracket.status != BracketStatus.OnGoing)
			{
				teamsDone++;
				continue;
			}
			else if (bracket.teamA == myTeam || bracket.teamB == myTeam)
			{
				if (myScore > enemyScore)
				{
					
					if (bracket.teamA == myTeam)
					{
						
						// For a best-of-three round GetMaxWinNeeded is 2, so the second win ends
						// the series.
						if (++bracket.teamAWins >= GetMaxWinNeeded())
						{
							
							bracket.status = BracketStatus.TeamAWinner;
							teamsDone++;
							hasPlayed = true;
						}
					}
					else
					{
						if (++bracket.teamBWins >= GetMaxWinNeeded())
						{
							bracket.status = BracketStatus.TeamBWinner;
							teamsDone++;
							hasPlayed = true;
						}
					}
				}
				else
				{
					if (bracket.teamA == myTeam)
					{
						if (++bracket.teamBWins >= GetMaxWinNeeded())
						{
							bracket.status = BracketStatus.TeamBWinner;
							teamsDone++;
							//This is you who lose 
							PlayOffSimulator sim = GetComponent<PlayOffSimulator>();
							// These loss paths save and return at once, so brackets later in the
							// list get no simulated game this call and currentRoundNumber is not
							// advanced.
							sim.ShowEliminatedWindow();
							// The lost series is saved, so a restart does not give the game back.
							CampaignManager.instance.SavePlayoffs(quarterBracket, semiBracket, finalBracket, currentRoundNumber, currentRound);
							return;
							
						}
						
					}
					else
					{
						if(++bracket.teamAWins >= GetMaxWinNeeded())
						{
							bracket.status = BracketStatus.TeamAWinner;
							teamsDone++;
							PlayOffSimulator sim = GetComponent<PlayOffSimulator>();
							sim.ShowEliminatedWindow();
							CampaignManager.instance.SavePlayoffs(quarterBracket, semiBracket, finalBracket, currentRoundNumber, currentRound);
							return;
						}
						
					}
				}
			}
			else if (GetRandomWinnerAndCheckIfHasWinner(ref bracket))
			{
				teamsDone++;
			}
		}

		// Equal only when every bracket in the round is finished.
		if (teamsDone == currentRoundBrackets.Count)
		{
			MoveToNextRound();
		}
		else
		{
			currentRoundNumber++;
			CampaignManager.instance.SavePlayoffs(quarterBracket, semiBracket, finalBracket, currentRoundNumber, currentRound);
			if(hasPlayed)
			{
				// Reached only when the player just won their series and others remain. In this
				// second call the player's bracket is finished and skipped, so the 0–0 is never
				// applied; it only simulates one more game in each remaining bracket.
				SubmitScoreWithOthers(0,0);
			}

			int maxRound = GetMaxRound();
			if(currentRoundNumber > maxRound)
			{
				BSDebugger.Log("ERROR HERE" + maxRound + " " + currentRoundNumber);
				// By this point the advanced round number has already been saved.
				ThrowRoundNumberExceeded();

			}
		}
	}

	private void ThrowRoundNumberExceeded()
	{
		throw new System.InvalidOperationException("Playoff round number exceeded the maximum round.");
	}


	public void MoveToNextRound()
	{
		// GetBracketWinner returns teamB for any status other than TeamAWinner, so the finals
		// check needs the final bracket to be decided.
		currentRoundNumber = 0;
		if (currentRound == PlayOffRound.Quarter)
		{
			MoveQuarterToSemi();
		}
		else if (currentRound == PlayOffRound.Semi)
		{
			MoveSemiToFinals();
		}
		else if (currentRound == PlayOffRound.Finals && GetBracketWinner(finalBracket, 0) == myTeam)
		{
			FinalsDone();
			controller.FinalsDone();
		}
		else
		{
			//This is you who lose
			PlayOffSimulator sim = GetComponent<PlayOffSimulator>();
			sim.ShowEliminatedWindow();
		}
	}


	/// <summary>
	/// Quarter winners 0 and 1 meet, as do 2 and 3, so at least four quarter brackets are needed.
	/// With GenerateQuarterList on 8 teams, the first semi is the winner of 0v7 against the winner
	/// of 1v6.
	/// </summary>
	public void MoveQuarterToSemi()
	{
		#region Move Quarter to Semi
		semiBracket.Clear();
		currentRound = PlayOffRound.Semi;
		RoundBracket bracket = new RoundBracket();
		bracket.teamA = GetBracketWinner(quarterBracket, 0);
		bracket.teamB = GetBracketWinner(quarterBracket, 1);
		bracket.teamAWins = 0;
		bracket.teamBWins = 0;
		bracket.status = BracketStatus.OnGoing;
		semiBracket.Add(bracket);
		RoundBracket secondBracket = new RoundBracket();
		secondBracket.teamA = GetBracketWinner(quarterBracket, 2);
		secondBracket.teamB = GetBracketWinner(quarterBracket, 3);
		secondBracket.teamAWins = 0;
		secondBracket.teamBWins = 0;
		secondBracket.status = BracketStatus.OnGoing;
		semiBracket.Add(secondBracket);

		Debug.Log("Semi bracket count is " + semiBracket.Count);
		CampaignManager.instance.SavePlayoffs(quarterBracket, semiBracket, finalBracket, currentRoundNumber, currentRound);
		
		// The semi callback fires only if myTeam reached either semi; otherwise the eliminated
		// window is shown.
		if (bracket.teamA == myTeam || bracket.teamB == myTeam || secondBracket.teamA == myTeam || secondBracket.teamB == myTeam)
		{

			StartingSemiCallback();
		}
		else
		{
			//This is you who lose 
			PlayOffSimulator sim = GetComponent<PlayOffSimulator>();
			sim.ShowEliminatedWindow();
		}

		#endregion
	}

	public void MoveSemiToFinals()
	{
		currentRound = PlayOffRound.Finals;
		RoundBracket bracket = new RoundBracket();
		bracket.teamA = GetBracketWinner(semiBracket, 0);
		bracket.teamB = GetBracketWinner(semiBracket, 1);
		bracket.teamAWins = 0;
		bracket.teamBWins = 0;
		bracket.status = BracketStatus.OnGoing;
		// Appends the single final bracket; MoveToNextRound reads the final's winner at index 0.
		finalBracket.Add(bracket);
		CampaignManager.instance.SavePlayoffs(quarterBracket, semiBracket, finalBracket, currentRoundNumber, currentRound);	
		if (bracket.teamA == myTeam || bracket.teamB == myTeam)
		{
			StartingFinalsCallback();
		}
		else
		{
			//This is you who lose 
			PlayOffSimulator sim = GetComponent<PlayOffSimulator>();
			sim.ShowEliminatedWindow();
		}
	}

	private Teams GetBracketWinner(List<RoundBracket> brackets, int bracketNum)
	{
		RoundBracket bracket = brackets[bracketNum];
		if (bracket.status == BracketStatus.TeamAWinner)
		{
			return bracket.teamA;
		}
		return bracket.teamB;
	}

	public void FinalsDone()
	{
		CampaignManager.instance.SavePlayoffs(quarterBracket, semiBracket, finalBracket, currentRoundNumber, currentRound);
		CampaignManager.instance.FinalsDone();
	}

	/// <summary>
	/// Plays one random game in each quarter bracket without myTeam. Unlike SubmitScoreWithOthers,
	/// it does not skip finished brackets and does not save.
	/// </summary>
	public void QuarterOtherRandomWinners()
	{

		for (int i = 0; i < quarterBracket.Count; i++)
		{
			RoundBracket bracket = quarterBracket[i];

			//skip matches with my team
			if (bracket.teamA == myTeam || bracket.teamB == myTeam)
			{
				continue;
			}

			GetRandomWinnerAndCheckIfHasWinner(ref bracket);

		}
	}

	/// <summary>
	/// Majority of the series length: 3 gives 2, 5 gives 3, 4 gives 2. An unmatched round yields
	/// max 0, and then 0 wins are needed.
	/// </summary>
	public int GetMaxWinNeeded()
	{
		int max = GetMaxRound();
		if (max % 2 == 0)
		{
			return max / 2;
		}

		return max / 2 + 1;
	}
	public int GetMaxRound()
	{
		switch (currentRound)
		{
			case PlayOffRound.Quarter:
				return quarterRound;

			case PlayOffRound.Semi:
				return semiRound;

			case PlayOffRound.Finals:
				return finalRound;
			default:
				return 0;

		}
	}


	/// <summary>
	/// Random.value lies in [0, 1]; values above 0.5 give the game to team A, otherwise to team B.
	/// Returns true only when that win completes the series.
	/// </summary>
	public bool GetRandomWinnerAndCheckIfHasWinner(ref RoundBracket bracket)
	{
		if (Random.value > 0.5f)
		{
			//Team A is winner
			if (++bracket.teamAWins >= GetMaxWinNeeded())
			{
				//New Team Won this Quarter
				bracket.status = BracketStatus.TeamAWinner;
				return true;
			}
			else
			{
				return false;
			}

		}
		else
		{
			//Team B is winner
			if (++bracket.teamBWins >= GetMaxWinNeeded())
			{
				//New Team Won this Quarter
				bracket.status = BracketStatus.TeamBWinner;
				return true;
			}
			else
			{
				return false;
			}
		}
	}



	/// <summary>
	/// Restarts the playoffs with the same team list, then reruns the simulator's Init so the fresh
	/// state is reloaded and redrawn.
	/// </summary>
	public void ResetPlayoffs()
	{
		Playoffs playoffData = CampaignManager.instance.GetPlayoffsInfo();
		List<Teams> teams = playoffData.playoffTeams;

		//reset everything

		CampaignManager.instance.StartingPlayoffs(teams);
		PlayOffSimulator simulator = GetComponent<PlayOffSimulator>();
		simulator.Init();
	}
}
/// <summary>
/// Serializable bracket record; status starts as OnGoing and becomes TeamAWinner or TeamBWinner
/// once a side reaches GetMaxWinNeeded.
/// </summary>
[System.Serializable]
public class RoundBracket
{
	public PlayOffRound round;
	public int bracketNum;
	public Teams teamA;
	public int teamAWins;
	public Teams teamB;
	public int teamBWins;
	public BracketStatus status;
}
