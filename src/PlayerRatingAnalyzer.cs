/*
 * Turns a player's skill ratings into gameplay numbers: move speed, speed boosts, push strength,
 * drive accuracy, block and steal checks, and pass interception. Each rating is read through
 * Rating.GetValue, which scales its base by 0.1, so the default base of 5 reads as 0.5.
 * Head-to-head formulas weigh this player's rating against the opponent's, read through
 * opponent.rating. Several checks also scale by random handicaps from player.tendency or use
 * angles from player.situation. Every method reaches the ball, matchup and transforms through the
 * PlayerController passed to the constructor, so that reference must be valid before any call.
 */
using UnityEngine;

[System.Serializable]
public class PlayerRatingAnalyzer 
{
	#region ··································¶∞—— C LASS FIELDS ——³
	/// <summary>
	/// Owning player; the source of ball, matchup, transform, tendency and situation data for every
	/// calculation.
	/// </summary>
	private PlayerController player;

	public Rating shoot;
	public Rating dunk;
	public Rating block;
	public Rating dribble;
	public Rating pass;
	public Rating steal;
	public Rating speed;
	public Rating strength;
	#endregion

	#region ··································¶∞—— INITIALIZATION ——³
	public PlayerRatingAnalyzer(PlayerController _player)
	{
		player = _player;
		shoot = new Rating(5);
		dunk = new Rating(5);
		block = new Rating(5);
		dribble = new Rating(5);
		pass = new Rating(5);
		steal = new Rating(5);
		speed = new Rating(5);
		strength = new Rating(5);
	}
	#endregion


	#region ··································¶∞—— RATING Methods ——³

	public float GetMoveSpeed()
	{
		// Dribble only scales speed while this player holds the ball in the Handled state.
		float _speed = speed.GetValue();

		if(player.ball.ownerPlayer == player && player.ball.currentStatusID == BallController.StatusID.Handled)
		{
			_speed = _speed * dribble.GetValue();
		}

		// Speed 0.5 with no ball gives 7.5 + 0 = 7.5; dribbling with dribble 0.5 makes _speed
		// 0.25, giving 7.5 - 0.625 = 6.875, so any dribble rating below 1 slows the carrier.
		float moveSpeed = (7.5f) + ((_speed - 0.5f) * 2.5f);
		return moveSpeed;
	}

	public float GetSpeedBoost(float duration)
	{
		// Linear in both duration and dribble: 2 seconds at dribble 0.5 gives 5 × 2 × 0.5 = 5.
		float speedBoost = 5f * duration * dribble.GetValue();
		return speedBoost;
	}

	public float ShootAccuracy()
	{
		float accuracy = 1f;

		return accuracy;
	}

	public float GetPushStrength(PlayerController opponent)
	{
		float strength = this.strength.GetValue();
		float otherStrength = opponent.rating.strength.GetValue();

		// Equal strengths give 0.5; 0.8 against 0.4 gives (0.8 + 1 - 0.4) / 2 = 0.7, so with
		// ratings in 0..1 the result stays in 0..1.
		float pushStrength = (strength + 1f - otherStrength) / 2f;;

		return pushStrength;
	}

	public float DriveAccuracy()
	{
		float accuracy = 1f;

		PlayerController opponent = player.matchupPlayer;
		float angle = opponent.AngleBetweenPositions( player.thisTransform.position.FloorPosition(), player.basketController.fixedBasketPosition.FloorPosition() );

		float userDistanceFromOpponent = player.GetFloorDistanceFromOpponent(opponent);
		float dunkRating = dunk.GetValue();



		// Away from the defender, accuracy is 1 plus twice the dunk rating, e.g. 2.0 at the
		// default 0.5.
		accuracy += (dunkRating * 2f);

		// Within 2 floor units of the matchup, the result is replaced by (180 - angle) / 180: an
		// angle of 0 returns 1 and 180 returns 0.
		if( userDistanceFromOpponent < 2 )
		{
			float ideaAccuracy = dunkRating * 3f;

			float normalLocation = ( ( 2f - userDistanceFromOpponent ) / 2f );

			float normalAngle = (180f - angle) / 180;

			accuracy = normalAngle;

		}

		return accuracy;
	}

	public bool isBlockSuccess()
	{
		// A ball in flight from a shot, shooting motion or layup is blocked by distance to the
		// ball alone; rating 0.5 with a handicap roll of 1 gives a reach of 1.0.
		if( player.ball.currentStatusID == BallController.StatusID.Shot || player.ball.currentStatusID == BallController.StatusID.Shooting || player.ball.currentStatusID == BallController.StatusID.Layup )
		{
			float distance = player.GetDistanceFromBall();
			float rating = block.GetValue();

			rating *= player.tendency.GetBlockHandicap() * 2f;

			if(distance < rating)
			{
				return true;
			}else{
				return false;
			}
		}else
		{
			// Otherwise the block targets the ball carrier, so without an owner it fails.
			if(player.ball.ownerPlayer == null)
			{
				return false;
			}
			float distance = player.GetDistanceFromBallOwner();
		    // Maps facing to 0..1: players facing opposite ways (dot -1) give 1, facing the same
		    // way gives 0.
		    float angle = (-Vector3.Dot(player.thisTransform.forward, player.ball.ownerPlayer.thisTransform.forward ) + 1f) * 0.5f;
			float blockRating = block.GetValue();
			float hoverRating = blockRating; 

			if(player.ball.ownerPlayer != null )
			{
				float dunkRating = player.ball.ownerPlayer.rating.dunk.GetValue();
				// Same head-to-head form as push strength, with the carrier's dunk rating as the
				// resistance.
				hoverRating = (blockRating + 1f - dunkRating) / 2f;
			}


			// Example: hover 0.5, handicap roll 1, angle 1 gives 0.5 × (0.25 + 1) = 0.625 as the
			// reach.
			hoverRating = hoverRating * ( player.tendency.GetBlockHandicap() * (0.5f * hoverRating + angle ) );

			if( distance < hoverRating )
			{
				return true;
			}else{
				return false;
			}
		}	

	}

	public float StealSuccess()
	{
		if(player.ball.ownerPlayer == null)
		{
			return 0;
		}

		// No steal is possible against an airborne carrier (y above 0) or an electrified one.
		if(player.ball.ownerPlayer.position.y > 0 )
		{
			return 0;
		}

		if(player.ball.ownerPlayer.IsElectrified() )
		{
			return 0;
		}


		float distance = player.GetDistanceFromBallOwner();
		float orientation = (-Vector3.Dot(player.thisTransform.forward, player.ball.ownerPlayer.thisTransform.forward ) + 1f) * 0.5f;
		float stealRating = steal.GetValue();
		float dribbleRating = player.ball.ownerPlayer.rating.dribble.GetValue();

		// Steal against the carrier's dribble, e.g. 0.5 against 0.5 gives 0.5.
		float stealValue = (stealRating + 1f - dribbleRating) / 2f;
		

		float stealRange = BSGameplaySettings.steal_range;

		// Half the value always counts, and the rest scales with facing; 0.5 face-to-face with a
		// handicap roll of 1 gives (0.25 + 0.5) × 2 = 1.5.
		stealValue = (stealValue * 0.5f + (stealValue * orientation)) *  player.tendency.GetStealHandicap() * 2;

		// The result grows as the stealer closes in; being float division, a distance of 0 gives
		// infinity or NaN rather than an exception.
		float safeZone = (stealValue / distance);

		
		return safeZone;


	}

	public bool IsPassInterceptable(out PlayerController opponent, float accuracyDelay = 0)
	{
		bool canSteal = false;
		opponent = player.matchupPlayer;
		float radius = 1f;
		if(player.thisTransform.position.y > 0 )
		{
			radius = 2f;
		}
		float passRating = pass.GetValue();
		float stealRating = opponent.rating.steal.GetValue();

		// Pass against steal: a higher value means a safer pass.
		float stealAccuracyRating = (passRating + 1f - stealRating) / 2f;

		float safeZoneRange = 0.1f;
		// The safe zone runs from 0.9 to 1.0 as stealAccuracyRating goes from 0 to 1, e.g. 0.95 at
		// 0.5.
		float safeZONE = 1f - safeZoneRange + safeZoneRange * stealAccuracyRating;

		float distanceThreat = player.situation.passingMatchupThreat.GetValue(accuracyDelay);

		BSDebugger.Log("1? " + distanceThreat + " " + safeZONE);
		// Interception needs the defender in its main action state, a threat above the safe zone,
		// and two random rolls, above stealAccuracyRating and above 0.5.
		if( opponent.fsmAction.CurrentStateID == (int)opponent.mainActionStatedID && distanceThreat > safeZONE && Random.value > stealAccuracyRating && Random.value > 0.5f )
		{
			canSteal = true;
		}


		if(!canSteal)
		{
			// If the matchup fails, the matchup's teammate gets the same test using the teammate
			// threat; opponent then stays set to that teammate even if this second test also
			// fails.
			opponent = opponent.teammatePlayer;

			stealRating = opponent.rating.steal.GetValue();
			stealAccuracyRating = (passRating + 1f - stealRating) / 2f;
			safeZONE = 1f - safeZoneRange + safeZoneRange * stealAccuracyRating;
			distanceThreat = player.situation.passingMatchupTeammateThreat.GetValue(accuracyDelay);


			BSDebugger.Log("2? " + distanceThreat + " " + safeZONE);
			if( opponent.fsmAction.CurrentStateID == (int)opponent.mainActionStatedID && distanceThreat > safeZONE && Random.value > stealAccuracyRating && Random.value > 0.5f )
			{
				canSteal = true;
			}
		}



		return canSteal;

	}

	#endregion


	/***********************************************************************
	 * For defining player's rating for certain skill.
	 */
	#region ··································¶∞—— S TRUCTS SECTION——³

	[System.Serializable]
	public struct Rating
	{
		public float _baseValue;
		public Rating(float _baseValue = 5)
		{
			this._baseValue = _baseValue;
		}
		public float baseValue
		{
			get{ return _baseValue; }
			// Assigning 0 through the property is ignored; the constructor and the public field
			// can still store 0.
			set{ if(value != 0) { _baseValue = value; } }
		}
		public float GetValue()
		{
			// Base 5 gives 0.5 and base 10 gives 1.0.
			float value = baseValue * 0.1f;
			return value;
		}
	}

	#endregion
}
