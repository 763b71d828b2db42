/*
 * Starts a GatherStep for the player when the teammate is not in Control, the crossover tendency
 * stays under a speed-and-dribble limit, the matchup is strictly between 1 and 3 units away, no
 * speed boost is running, and the player can dribble.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class CrossoverAction : PlayerRAINAction {

	public CrossoverAction ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		if (player.teammatePlayer.mainActionStatedID == PlayerController.ActionStateID.Control){
			return ActionResult.FAILURE;
		}
		
		// Speed 0.8 and dribble 0.5 give a limit of 0.2, so a crossover reading above 0.2 fails.
		if (player.tendency.crossover.GetValue(3f) > player.rating.speed.GetValue() * player.rating.dribble.GetValue() * 0.5f){
			return ActionResult.FAILURE;
		}
		
		float floorDistance = player.situation.floorDistanceFromMatchup.GetValue(0.3f);
		if (floorDistance <= 1f || floorDistance >= 3f){
			return ActionResult.FAILURE;
		}
		if (player.speedBoostDuration > 0f){
			return ActionResult.FAILURE;
		}
		if (!player.canDribble){
			return ActionResult.FAILURE;
		}
		
		// This call is made just before the state change, and its result is discarded.
		player.tendency.crossover.GetValue(0f);
		player.ChangeActionState(PlayerController.ActionStateID.GatherStep);
		return ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
