/*
 * Drives the player up court toward its basket and drifts sideways away from the nearest opponent,
 * unless the player is already far enough forward. Threat and tendency readings scale the sideways
 * push, and one late-possession case halves the input length.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class CrossCourtMovement : PlayerRAINAction {

	public CrossCourtMovement ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}

	public override RAINAction.ActionResult Execute(AI ai)
	{
		
		//ゴール前でなければ動く
		float slaopeY = player.thisTransform.position.x * player.courtBasketID;
		// Forward progress is x times courtBasketID; a random3 reading of 0.5 stops the move at
		// any progress of 4 or more.
		if (slaopeY >= 8f * player.tendency.random3.GetValue(3f)){
			return ActionResult.FAILURE;
		}
		
		Vector3 velocity = Vector3.zero;
		PlayerController defender = player.matchupPlayer;
		// The out parameter replaces defender with the nearest opponent, and the threat reading
		// then depends on whether that opponent is the matchup or the matchup's teammate.
		float floorDistanceFromDefender = player.GetNearestFloorOpponent(out defender);
		float defenderThreatLevel = 0f;
		if (defender == player.matchupPlayer){
			defenderThreatLevel = player.situation.basketMatchupThreat.GetValue(0.3f);		
		}else{
			defenderThreatLevel = player.situation.basketMatchupTeammateThreat.GetValue(0.3f);
		}
		
		if (player.tendency.attack.GetValue(3f) > 0.75f){
			//ゴールの方へ
			velocity = (player.basketController.basketTransform.position.FloorPosition() - player.floorPosition).normalized;
		}else{
			velocity.x = player.courtBasketID;
		}

		float die2Target2TakeAWide = player.tendency.evade.GetValue(player.tendency.random1.GetValue(0.3f)) * 3f;
		
		// Only opponents within 6 units give a positive weight; 3 units away gives (6-3)/6*2 = 1.
		// The sideways push also shrinks to zero toward the z bounds.
		float evadePlayerAffect = (6f - floorDistanceFromDefender) / 6f * 2f;
		if (evadePlayerAffect > 0f){
			float boundsZ = BSGameplaySettings.COURT_BOUNDS_Z;
			float boundsZAffect = (boundsZ - Mathf.Abs(player.thisTransform.position.z)) / boundsZ;
			velocity.z = (player.thisTransform.position.z - defender.position.z) * boundsZAffect * die2Target2TakeAWide * defenderThreatLevel * evadePlayerAffect;
		}

		// With a distant but threatening defender, the teammate behind centre (x*courtBasketID <
		// 0) and more than 12 left on the game clock, the input is cut to half length.
		if (floorDistanceFromDefender > 2f && defenderThreatLevel > 0.5f){
			if (player.teammatePlayer.floorPosition.x * player.courtBasketID < 0f && player.gameManager.gameClock > 12f){
				velocity = velocity.normalized * 0.5f;
			}
		}

		player.SimulateAnalogDirection(velocity);
		return ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
