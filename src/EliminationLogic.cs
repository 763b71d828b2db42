using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The elimination stage of a conference: a single round robin of the twelve clubs. The schedule
/// of a round is worked out from the round number alone (circle method over the teams in Teams
/// order), so only currentRound and elimTeams are saved. Each team's results are kept as Matchups.
/// </summary>
public class EliminationLogic : MonoBehaviour
{
	public Teams myTeam;
	public List<EliminationTeam> elimTeams = new List<EliminationTeam>();
	public int currentRound;

	const int PLAYOFF_TEAMS = 8;

	/// <summary>
	/// Every club plays in every conference; each starts with no wins, losses or games.
	/// </summary>
	public static List<EliminationTeam> CreateRoundRobin(Conference conference)
	{
		List<EliminationTeam> teams = new List<EliminationTeam>();
		foreach (Teams team in System.Enum.GetValues(typeof(Teams)))
		{
			if (!TeamConfig.IsOfficialTeam(team))
			{
				continue;
			}
			EliminationTeam elimTeam = new EliminationTeam();
			elimTeam.team = team;
			elimTeam.matchUps = new List<Matchup>();
			teams.Add(elimTeam);
		}
		return teams;
	}

	/// <summary>
	/// A random final score. Given the other side's score, the result never equals it, so a game
	/// never ends in a tie.
	/// </summary>
	public static int GenerateRandomBaseScore(int otherScore = -1)
	{
		int score;
		do
		{
			score = Random.Range(20, 51);
		} while (score == otherScore);
		return score;
	}

	/// <summary>
	/// Adopts the saved lists themselves, so results recorded here change the objects that are
	/// saved.
	/// </summary>
	public void InitializeTeams()
	{
		Elimination elimination = CampaignManager.instance.GetEliminationInfo();
		myTeam = elimination.team;
		elimTeams = elimination.elimTeams;
		currentRound = elimination.currentRound;
	}

	int RoundCount()
	{
		return elimTeams.Count % 2 == 0 ? elimTeams.Count - 1 : elimTeams.Count;
	}

	public bool CheckIfNewRoundAvailable()
	{
		return currentRound >= 1 && currentRound <= RoundCount();
	}

	/// <summary>
	/// The pairs of a round, 1-based. The first team stays put and the others rotate one place per
	/// round, so over all rounds every team meets every other team once. With an odd count, the team
	/// paired with the empty slot rests.
	/// </summary>
	List<EliminationTeam[]> GetPairs(int round)
	{
		List<EliminationTeam> teams = new List<EliminationTeam>(elimTeams);
		teams.Sort((a, b) => ((int)a.team).CompareTo((int)b.team));
		if (teams.Count % 2 == 1)
		{
			teams.Add(null);
		}

		int n = teams.Count;
		List<EliminationTeam[]> pairs = new List<EliminationTeam[]>();
		for (int i = 0; i < n / 2; i++)
		{
			EliminationTeam teamA = teams[Slot(i, round, n)];
			EliminationTeam teamB = teams[Slot(n - 1 - i, round, n)];
			if (teamA != null && teamB != null)
			{
				pairs.Add(new EliminationTeam[] { teamA, teamB });
			}
		}
		return pairs;
	}

	int Slot(int position, int round, int n)
	{
		if (position == 0)
		{
			return 0;
		}
		return 1 + (position - 1 + round - 1) % (n - 1);
	}

	EliminationTeam GetTeam(Teams team)
	{
		foreach (EliminationTeam elimTeam in elimTeams)
		{
			if (elimTeam.team == team)
			{
				return elimTeam;
			}
		}
		return null;
	}

	Matchup GetMatchup(EliminationTeam elimTeam, Teams enemy, int round)
	{
		foreach (Matchup match in elimTeam.matchUps)
		{
			if (match.enemy == enemy && match.round == round)
			{
				return match;
			}
		}
		return null;
	}

	List<CurrentBattle> GetBattles(bool withScores)
	{
		List<CurrentBattle> battles = new List<CurrentBattle>();
		foreach (EliminationTeam[] pair in GetPairs(currentRound))
		{
			CurrentBattle battle = new CurrentBattle();
			battle.teamA = pair[0].team;
			battle.teamB = pair[1].team;
			Matchup match = GetMatchup(pair[0], pair[1].team, currentRound);
			if (withScores && match != null)
			{
				battle.teamAScore = match.myScore;
				battle.teamBScore = match.enemyScore;
			}
			battles.Add(battle);
		}
		return battles;
	}

	/// <summary>
	/// This round's games, without scores.
	/// </summary>
	public List<CurrentBattle> CurrentMatchUp()
	{
		return GetBattles(false);
	}

	/// <summary>
	/// This round's games with the scores of those already played.
	/// </summary>
	public List<CurrentBattle> MatchUpResults()
	{
		return GetBattles(true);
	}

	/// <summary>
	/// This round's teams in game order: both teams of the first game, then of the second, and so
	/// on.
	/// </summary>
	public List<Teams> GetRoundMatchList()
	{
		List<Teams> list = new List<Teams>();
		foreach (EliminationTeam[] pair in GetPairs(currentRound))
		{
			list.Add(pair[0].team);
			list.Add(pair[1].team);
		}
		return list;
	}

	/// <summary>
	/// Null when the player's team has no game this round.
	/// </summary>
	public EliminationTeam GetMyEnemyThisRound()
	{
		foreach (EliminationTeam[] pair in GetPairs(currentRound))
		{
			if (pair[0].team == myTeam)
			{
				return pair[1];
			}
			if (pair[1].team == myTeam)
			{
				return pair[0];
			}
		}
		return null;
	}

	/// <summary>
	/// Records a game for both sides; the higher score wins, so a tie is a loss for teamA.
	/// </summary>
	void RecordBattle(EliminationTeam teamA, EliminationTeam teamB, int scoreA, int scoreB, int round)
	{
		teamA.matchUps.Add(new Matchup(teamB.team, scoreA, scoreB, round));
		teamB.matchUps.Add(new Matchup(teamA.team, scoreB, scoreA, round));
		if (scoreA > scoreB)
		{
			teamA.wins++;
			teamB.lose++;
		}
		else
		{
			teamA.lose++;
			teamB.wins++;
		}
	}

	/// <summary>
	/// Records the player's game of the round and, with simulateOthers, plays the round's other
	/// games with random scores. A round already recorded for the player is not counted again. The
	/// save then points at the next round (or stays on the last), where the player continues.
	/// </summary>
	public void UpdateMyBattle(Teams enemy, int myScore, int enemyScore, int round, bool simulateOthers)
	{
		EliminationTeam me = GetTeam(myTeam);
		EliminationTeam them = GetTeam(enemy);
		if (me != null && them != null && GetMatchup(me, enemy, round) == null)
		{
			RecordBattle(me, them, myScore, enemyScore, round);

			if (simulateOthers)
			{
				foreach (EliminationTeam[] pair in GetPairs(round))
				{
					if (pair[0] == me || pair[1] == me || GetMatchup(pair[0], pair[1].team, round) != null)
					{
						continue;
					}
					int scoreA = GenerateRandomBaseScore();
					RecordBattle(pair[0], pair[1], scoreA, GenerateRandomBaseScore(scoreA), round);
				}
			}
		}

		CampaignManager.instance.SaveEliminationinfo(Mathf.Min(round + 1, RoundCount()), elimTeams);
	}

	/// <summary>
	/// Ranks the teams by wins; teams level on wins are ordered by their points quotient in the
	/// games between them.
	/// </summary>
	public static List<EliminationTeam> GetStandings(List<EliminationTeam> elimTeams)
	{
		Dictionary<Teams, float> quotients = new Dictionary<Teams, float>();
		foreach (EliminationTeam elimTeam in elimTeams)
		{
			List<Teams> level = new List<Teams>();
			foreach (EliminationTeam other in elimTeams)
			{
				if (other != elimTeam && other.wins == elimTeam.wins)
				{
					level.Add(other.team);
				}
			}
			float quotient = level.Count > 0 ? elimTeam.GetQuotient(level) : 0f;
			quotients[elimTeam.team] = float.IsNaN(quotient) ? 0f : quotient;
		}

		List<EliminationTeam> standings = new List<EliminationTeam>(elimTeams);
		standings.Sort((a, b) =>
		{
			if (a.wins != b.wins)
			{
				return b.wins.CompareTo(a.wins);
			}
			if (quotients[a.team] != quotients[b.team])
			{
				return quotients[b.team].CompareTo(quotients[a.team]);
			}
			return ((int)a.team).CompareTo((int)b.team);
		});
		return standings;
	}

	/// <summary>
	/// The top eight of the standings go to the playoffs, seeded in that order, and the playoffs
	/// are started. Null when the player's team is not among them.
	/// </summary>
	public List<Teams> ComputeEliminationResults()
	{
		List<EliminationTeam> standings = GetStandings(elimTeams);
		List<Teams> playoffTeams = new List<Teams>();
		for (int i = 0; i < standings.Count && i < PLAYOFF_TEAMS; i++)
		{
			playoffTeams.Add(standings[i].team);
		}

		if (!playoffTeams.Contains(myTeam))
		{
			return null;
		}

		CampaignManager.instance.StartingPlayoffs(playoffTeams);
		return playoffTeams;
	}
}
