/*
 * Moves the player to a spot near the teammate when the teammate holds the ball but can no longer
 * dribble, or stands deep on the far side (x times courtBasketID below -4). The spot sits on the
 * teammate's z side, and in the far-side case it also flips along x; otherwise the action returns
 * FAILURE.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class CloseToTeammateMovement : PlayerRAINAction {

	public CloseToTeammateMovement ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		if ((!player.teammatePlayer.canDribble && player.ball.ownerPlayer == player.teammatePlayer)
		    || player.teammatePlayer.thisTransform.position.x * player.courtBasketID < -4f
		){
			Vector3 velocity = Vector3.zero;
			float zSign = player.teammatePlayer.thisTransform.position.z;
			zSign = zSign < 0f ? -1f : 1f;
			float sign = 1f;
			// With courtBasketID 1 and teammate x of -5, -5 < -4 sets sign to -1, so the target x
			// lands on the negative side as well.
			if (player.teammatePlayer.thisTransform.position.x * player.courtBasketID < -4f){
				sign = -1f;
			}
			
			//目標的なポジション
			Vector3 divisionalPositionByAttacker = new Vector3((2f + player.tendency.random3.GetValue(3f) * 2f) * player.courtBasketID * sign, 0f, (1f + player.tendency.random2.GetValue(2f) * 2f) * zSign);
	
			velocity = divisionalPositionByAttacker - player.thisTransform.position;
			velocity.y = 0f;
	
			// Within 2 units of the target, the player also turns smoothly toward the teammate,
			// while the stick keeps pushing at the remaining offset.
			if (Vector3.Distance(player.thisTransform.position, divisionalPositionByAttacker) < 2f){
				Quaternion rotation = player.thisTransform.position.LookRotationY(player.teammatePlayer.thisTransform.position.FloorPosition());
				player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation, rotation, Time.deltaTime * 5f);
			}
	
			player.SimulateAnalogDirection(velocity);
			return ActionResult.SUCCESS;
		}
		
		return ActionResult.FAILURE;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
