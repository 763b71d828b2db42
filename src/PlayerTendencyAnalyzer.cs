/*
 * Supplies randomized tendency values and difficulty-based handicaps for one player. The tendency
 * fields wrap GetRandom in a CacheFloat, except targetLead, which wraps GetTargetLead. GetHandicap
 * picks a base from the difficulty and from whether the player's side is user-controlled. It
 * raises that base when the team is behind and returns it divided by 100. The Get*Handicap methods
 * multiply that result by a fresh Random.value, so each call rolls a new number between 0 and the
 * full handicap.
 */
using UnityEngine;

public class PlayerTendencyAnalyzer 
{
	#region ··································¶∞—— C LASS FIELDS ——³
	public CacheFloat random1; 
	public CacheFloat random2; 
	public CacheFloat random3; 
	public CacheFloat targetLead; 
	public CacheFloat handicap;
	public CacheFloat helpDefense;
	public CacheFloat denyBall;
	public CacheFloat lowPost;
	public CacheFloat evade;
	public CacheFloat steal;
	public CacheFloat crossover;
	public CacheFloat shoot;
	public CacheFloat halfPress;
	public CacheFloat block;
	public CacheFloat push;
	public CacheFloat attack;

	public PlayerController player;
	#endregion


	#region ··································¶∞—— INITIALIZATION ——³
	public PlayerTendencyAnalyzer(PlayerController _player)
	{
		player = _player;

		random1 = new CacheFloat( GetRandom );
		random2 = new CacheFloat( GetRandom );
		random3 = new CacheFloat( GetRandom );
		targetLead = new CacheFloat( GetTargetLead );
		helpDefense = new CacheFloat( GetRandom );
		denyBall = new CacheFloat( GetRandom );
		lowPost = new CacheFloat( GetRandom );
		evade = new CacheFloat( GetRandom );
		steal = new CacheFloat( GetRandom );
		crossover = new CacheFloat( GetRandom );
		shoot = new CacheFloat( GetRandom );
		halfPress = new CacheFloat( GetRandom );
		block = new CacheFloat( GetRandom );
		attack = new CacheFloat( GetRandom );
		push = new CacheFloat( GetRandom );
	}
	#endregion


	#region ··································¶∞—— TENDENCIES Methods ——³

	public float GetRandom()
	{
		float value = Random.value;
		return value;
	}


	public float GetTargetLead()
	{
		int scoreDifferential = player.GetPointDifferential();
		int quarter = BSGameManager.quarter;
		int difficulty = BSGameplaySettings.GetDifficulty;
		// The int overload of Random.Range excludes the upper bound, so this returns -10 through
		// 9.
		int random = Random.Range(-10, 10);
		return random;
	}

	public float GetHandicap()
	{
		float handicap = 100f;
		int scoreDifferential = player.GetPointDifferential();
		int quarter = BSGameManager.quarter;
		float gameClock = player.gameManager.gameClock;
		int difficulty = BSGameplaySettings.GetDifficulty;

		// The user's side gets the largest value at difficulty 1, falling to 150 at 4. The AI side
		// rises from 50 to 350. Any other difficulty keeps 100.
		if( IsUser() )
		{
			if(difficulty == 1)
			{
				handicap = 300f;

			}else if(difficulty == 2)
			{
				handicap = 250;

			}else if(difficulty == 3)
			{
				handicap = 200;

			}else if(difficulty == 4)
			{
				handicap = 150;
			}
		}else{

			if(difficulty == 1)
			{
				handicap = 50;
			}else if(difficulty == 2)
			{
				handicap = 150;
			}else if(difficulty == 3)
			{
				handicap = 250;
			}else if(difficulty == 4)
			{
				handicap = 350;
			}


		}

		// Only a trailing team gets a boost.
		if( scoreDifferential < 0) //score difference from opponent team
		{
			float change;
			float differenceFactor = 6f;
			// Quarters 1 to 3 use random divisors. From quarter 4 on, the divisor is 3 to 7 while
			// more than 60 seconds remain, then a fixed 3.
			if(quarter == 1)
			{
				differenceFactor = 5f + (Random.value * 7f);
			}else if(quarter == 2)
			{

				differenceFactor = 9f + (Random.value * 7f);

			}else if(quarter == 3)
			{

				differenceFactor = 3f + (Random.value * 7f);

			}else if(gameClock > 60f)
			{
				differenceFactor = 3f + (Random.value * 4f);
			}else
			{
				differenceFactor = 3f;
			}

			// The integer deficit is divided by a float, so no truncation occurs. Example: AI at
			// difficulty 2 (150), down 6 late in quarter 4: 6 / 3 = 2, capped at 2, 2 × 150 = 300,
			// giving 450 and a return of 4.5.
			change = -(scoreDifferential) / differenceFactor;
			change = (change > 2f) ? 2f : change;

			change *= handicap;
			handicap += change;
		}


		return handicap / 100f;

	}

	public float GetBlockHandicap()
	{
		return Random.value * GetHandicap();
	}

	public float GetStealHandicap()
	{
		float handicap = GetHandicap();
		return Random.value * handicap;
	}

	public float GetShootHandicap()
	{
		float handicap = GetHandicap();
		return Random.value * handicap;
	}

	public float GetDunkHandicap()
	{
		float handicap = GetHandicap();
		return Random.value * handicap;
	}

	public float GetContestShotHandicap()
	{
		float handicap = GetHandicap();
		return Random.value * handicap;
	}

	public float GetContestLayupHandicap()
	{
		float handicap = GetHandicap();
		return Random.value * handicap;
	}

	public bool IsUser()
	{
		// The player counts as the user's side if either it or its teammate is in the Control
		// action state.
		return player.mainActionStatedID == PlayerController.ActionStateID.Control || player.teammatePlayer.mainActionStatedID == PlayerController.ActionStateID.Control;
	}



	#endregion
}
