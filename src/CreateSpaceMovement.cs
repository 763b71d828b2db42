/*
 * On every tick, picks a spot on the z side opposite the teammate, steers toward it, and always
 * returns SUCCESS.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class CreateSpaceMovement : PlayerRAINAction {

	/// <summary>
	/// Rebuilt on each Execute; none of the shown code reads it between calls.
	/// </summary>
	private Vector3 designatedPosition;
	
	public CreateSpaceMovement ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		Vector3 velocity = Vector3.zero;
		
		float zSign = player.teammatePlayer.thisTransform.position.z;
		zSign = zSign < 0f ? -1f : 1f;
		
		float die2Target2CreateSpace1 = player.tendency.random2.GetValue(6f);
		float die2Target2CreateSpace2 = player.tendency.random3.GetValue(6f);
		// The z of (3.5 + reading) times -zSign falls on the side away from the teammate whenever
		// the reading exceeds -3.5, and x follows courtBasketID.
		designatedPosition = new Vector3((4f - die2Target2CreateSpace1 * 2f) * player.courtBasketID, 0f, (3.5f + die2Target2CreateSpace2) * -zSign);

		velocity = designatedPosition - player.thisTransform.position;
		velocity.y = 0f;

		// Near the spot, the player turns toward the teammate.
		if (Vector3.Distance(player.thisTransform.position, designatedPosition) < 2f){
			player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation, player.thisTransform.position.LookRotationY(player.teammatePlayer.thisTransform.position.FloorPosition()), Time.deltaTime * 5f);
		}

		player.SimulateAnalogDirection(velocity);
		return ActionResult.SUCCESS;

	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
