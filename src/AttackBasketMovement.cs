/*
 * Steers the player toward its basketController's fixed basket on the floor plane through a
 * simulated analog direction, and always returns SUCCESS.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class AttackBasketMovement : PlayerRAINAction {

	public AttackBasketMovement ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		Vector3 velocity = Vector3.zero;

		Vector3 basketPosition = player.basketController.fixedBasketPosition.FloorPosition();
		velocity = basketPosition - player.thisTransform.position;
		velocity.y = 0f;
		
		float floorDistance2Matchup = player.situation.floorDistanceFromMatchup.GetValue(1f);
		// The offset keeps its full length unless the matchup distance reading is under 3, and
		// only then is it cut to unit length; an 8-unit gap becomes 1.
		if (floorDistance2Matchup < 3f){
			velocity.Normalize();
		}
		
		player.SimulateAnalogDirection(velocity);
		
		return ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
