using UnityEngine;

/// <summary>
/// One player's stats for a game. The match events count into the fields; field goals and points
/// are worked out from them. The tracker outlives the period's PlayerController, which only
/// lends it a reference while on court.
/// </summary>
public class PlayerStatsTracker
{
	public int twoPointsAttempt;
	public int twoPointsScored;
	public int threePointsAttempt;
	public int threePointsScored;
	public int dunksAttempt;
	public int dunksSuccess;
	public int assist;
	public int reboundSuccess;
	public int stealAttempt;
	public int stealSuccess;
	public int blockAttempt;
	public int blockSuccess;
	public int passSuccess;
	public int passFailed;
	public int dribbleSuccess;
	public int dribbleFailed;
	public int turnover;

	/// <summary>
	/// Seconds spent handling the ball since the last pass.
	/// </summary>
	public float ballHog;

	/// <summary>
	/// The current run of makes (positive) or misses (negative). The first shot that breaks a run
	/// still reads the run it broke, so a make after three misses reads -3 once; the next shot
	/// reads the new run.
	/// </summary>
	public int scoreStreak;
	int run;

	int id;
	PlayerController player;

	public PlayerStatsTracker(PlayerController player)
	{
		this.player = player;
	}

	/// <summary>
	/// Dunks count as two-point attempts when shot, but their makes are counted only as dunks.
	/// </summary>
	public int fieldGoalMade
	{
		get { return twoPointsScored + threePointsScored + dunksSuccess; }
	}

	/// <summary>
	/// Made shots over attempted shots, from 0 to 1; 0 before any attempt.
	/// </summary>
	public float fieldGoalPercentage
	{
		get
		{
			int attempts = twoPointsAttempt + threePointsAttempt;
			return attempts == 0 ? 0f : (float)fieldGoalMade / attempts;
		}
	}

	public int score
	{
		get { return (twoPointsScored + dunksSuccess) * 2 + threePointsScored * 3; }
	}

	public void SetID(int id)
	{
		this.id = id;
	}

	public int GetID()
	{
		return id;
	}

	public void AddPlayerControllerReference(PlayerController player)
	{
		this.player = player;
	}

	public void RemovePlayerControllerReference()
	{
		player = null;
	}

	/// <summary>
	/// +1 for a make, -1 for a miss.
	/// </summary>
	public void UpdateStreak(int value)
	{
		bool sameWay = run == 0 || (run > 0) == (value > 0);
		scoreStreak = sameWay ? run + value : run;
		run = sameWay ? run + value : value;
	}

	/// <summary>
	/// The match reports where each shot was taken from; nothing in this version keeps or reads it.
	/// </summary>
	public void AddShotLocation(Vector3 position, bool isMade)
	{
	}
}
