/*
 * Lets a defender swipe at the ball when its matchup handles it within 1 unit; the stick points at
 * the matchup and the state becomes Steal. It fails whenever disableSteal is set.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class StealAction : PlayerRAINAction {

	public StealAction ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{

		if (BSDebugger.instance.disableSteal){
			return ActionResult.FAILURE;
		}

		if (player.ball.ownerPlayer != player.matchupPlayer){
			return ActionResult.FAILURE;
		}
		if (player.ball.currentStatusID != BallController.StatusID.Handled){
			return ActionResult.FAILURE;
		}
		
		float floorDistance = player.situation.floorDistanceFromMatchup.GetValue(0.3f);
		if (floorDistance >= 1f){
			return ActionResult.FAILURE;
		}
		
		float threatLevelOnBasket = player.matchupPlayer.situation.basketMatchupThreat.GetValue(0.3f);
		float rate = 1f;
		// A holder who can no longer dribble doubles the threshold.
		if (!player.ball.ownerPlayer.canDribble){
			rate = 2f;
		}
		
		// Succeeds when the steal reading is at or below the threshold: threat 0.8 gives 0.2, or
		// 0.4 when the holder cannot dribble.
		if (player.tendency.steal.GetValue(0.3f) <= 0.25f * threatLevelOnBasket * rate){
			player.SimulateAnalogDirection(player.matchupPlayer.thisTransform.position.FloorPosition() - player.thisTransform.position.FloorPosition());
			player.ChangeActionState(PlayerController.ActionStateID.Steal);
			return ActionResult.SUCCESS;
		}
		
		return ActionResult.FAILURE;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
