/*
 * Measures where a player stands relative to the ball, basket, teammate, matchup opponent and that
 * opponent's teammate. It takes full 3D and floor-only distances to each, plus angle "threats"
 * from both defenders toward the basket and toward the passing lane. Each measure is wrapped in a
 * CacheFloat built in the constructor around the matching Get method, and callers read it through
 * GetValue with an argument. closeOpponent passes 0, and the rating analyzer passes a
 * pass-accuracy delay. Every getter dereferences the player, its teammate and matchup, so these
 * must all be set before any value is read.
 */
using UnityEngine;

public class PlayerSituationAnalyzer 
{
	#region ··································¶∞—— C LASS FIELDS ——³
	public CacheFloat distanceFromBall;
	public CacheFloat floorDistanceFromBall;
	public CacheFloat distanceFromBasket;
	public CacheFloat floorDistanceFromBasket;
	public CacheFloat distanceFromTeammate;
	public CacheFloat floorDistanceFromTeammate;
	public CacheFloat distanceFromMatchup;
	public CacheFloat floorDistanceFromMatchup;
	public CacheFloat distanceFromMatchupTeammate;
	public CacheFloat floorDistanceFromMatchupTeammate;

	public CacheFloat basketMatchupThreat;
	public CacheFloat basketMatchupTeammateThreat;
	public CacheFloat passingMatchupThreat;
	public CacheFloat passingMatchupTeammateThreat;



	/// <summary>
	/// Owner of this analysis; all positions are taken from it and the players it links to.
	/// </summary>
	public PlayerController player;
	#endregion


	#region ··································¶∞—— INITIALIZATION ——³
	public PlayerSituationAnalyzer(PlayerController _player)
	{
		player = _player;

		// Each CacheFloat receives a method group, so the Get method runs against the current
		// player state rather than a value fixed here.
		distanceFromBall = new CacheFloat( GetDistanceFromBall );
		floorDistanceFromBall = new CacheFloat( GetFloorDistanceFromBall );
		distanceFromBasket = new CacheFloat( GetDistanceFromBasket );
		floorDistanceFromBasket = new CacheFloat( GetFloorDistanceFromBasket );
		distanceFromTeammate = new CacheFloat( GetDistanceFromTeammate );
		floorDistanceFromTeammate = new CacheFloat( GetFloorDistanceFromTeammate );
		distanceFromMatchup = new CacheFloat( GetDistanceFromMatchup );
		floorDistanceFromMatchup = new CacheFloat( GetFloorDistanceFromMatchup );
		distanceFromMatchupTeammate = new CacheFloat( GetDistanceFromMatchupTeammate );
		floorDistanceFromMatchupTeammate = new CacheFloat( GetFloorDistanceFromMatchupTeammate );
		basketMatchupThreat = new CacheFloat( GetBasketMatchupThreat );
		basketMatchupTeammateThreat = new CacheFloat( GetBasketMatchupTeammateThreat );
		passingMatchupThreat = new CacheFloat( GetPassingMatchupThreat );
		passingMatchupTeammateThreat = new CacheFloat( GetPassingMatchupTeammateThreat );

	}
	#endregion

	#region ··································¶∞—— ANALYZING Methods ——³
	public PlayerController closeOpponent
	{
		get
		{
			// Returns the defender nearer on the floor; on a tie it returns the matchup's
			// teammate.
			if( floorDistanceFromMatchup.GetValue(0) < floorDistanceFromMatchupTeammate.GetValue(0) )
			{
				return player.matchupPlayer;
			}else{
				return player.matchupPlayer.teammatePlayer;
			}
		}
	}

	public float GetDistanceFromBall()
	{
		// The ball's position is shifted one unit down before measuring, and the floor variant
		// applies the same offset.
		float distance = Vector3.Distance( player.position , player.ball.position + Vector3.down );
		return distance;
	}
	public float GetFloorDistanceFromBall()
	{
		float distance = player.position.FloorDistance( player.ball.position + Vector3.down );
		return distance;
	}

	public float GetDistanceFromBasket()
	{
		// Uses player.GetBasketPosition, while the threat methods below use
		// basketController.fixedBasketPosition.
		Vector3 basketPos = player.GetBasketPosition();
		float distance = Vector3.Distance( player.position , basketPos );
		return distance;
	}
	public float GetFloorDistanceFromBasket()
	{
		float distance = player.position.FloorDistance( player.GetBasketPosition() );
		return distance;
	}

	public float GetDistanceFromTeammate()
	{
		float distance = Vector3.Distance( player.position , player.teammatePlayer.position );
		return distance;
	}
	public float GetFloorDistanceFromTeammate()
	{
		float distance = player.position.FloorDistance( player.teammatePlayer.position );
		return distance;
	}

	public float GetDistanceFromMatchup()
	{
		float distance = Vector3.Distance( player.position , player.matchupPlayer.position );
		return distance;
	}
	public float GetFloorDistanceFromMatchup()
	{
		float distance = player.position.FloorDistance( player.matchupPlayer.position );
		return distance;
	}

	public float GetDistanceFromMatchupTeammate()
	{
		float distance = Vector3.Distance( player.position , player.matchupPlayer.teammatePlayer.position );
		return distance;
	}
	public float GetFloorDistanceFromMatchupTeammate()
	{
		float distance = player.position.FloorDistance( player.matchupPlayer.teammatePlayer.position );
		return distance;
	}

	public float GetBasketMatchupThreat()
	{
		// Threat is the angle AngleBetweenPositions reports at the matchup defender between the
		// player and the basket, all flattened to the floor. The rating analyzer normalizes a
		// similar angle by 180.
		float threat  = player.matchupPlayer.floorPosition.AngleBetweenPositions( player.floorPosition, player.basketController.fixedBasketPosition.FloorPosition());
		return threat;
	}

	public float GetBasketMatchupTeammateThreat()
	{
		float threat = player.matchupPlayer.teammatePlayer.floorPosition.AngleBetweenPositions( player.floorPosition, player.basketController.fixedBasketPosition.FloorPosition());
		return threat;
	}

	public float GetPassingMatchupThreat()
	{
		// Same measure, but toward the teammate the pass would go to. IsPassInterceptable compares
		// this against a safe zone between 0.9 and 1.0.
		float threat = player.matchupPlayer.floorPosition.AngleBetweenPositions( player.floorPosition, player.teammatePlayer.floorPosition );
		return threat;
	}

	public float GetPassingMatchupTeammateThreat()
	{
		float threat = player.matchupPlayer.teammatePlayer.floorPosition.AngleBetweenPositions( player.floorPosition, player.teammatePlayer.floorPosition );
		return threat;
	}

	#endregion
}
