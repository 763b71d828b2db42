/*
 * Enters the Rebound state for an ownerless loose ball that is more than 2 units high and under
 * 1.5 floor units away; if any of these checks fails, the action returns FAILURE.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class ReboundAction : PlayerRAINAction {

	public ReboundAction ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		if (player.ball.ownerPlayer != null){
			return ActionResult.FAILURE;
		}
		if (player.ball.currentStatusID != BallController.StatusID.LooseBall){
			return ActionResult.FAILURE;
		}
		if (player.ball.thisTransform.position.y <= 2f){
			return ActionResult.FAILURE;
		}
		if (player.GetFloorDistanceFromBall() >= 1.5f){
			return ActionResult.FAILURE;
		}
		
		player.ChangeActionState(PlayerController.ActionStateID.Rebound);
		return ActionResult.SUCCESS;
		
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
