/*
 * Lets a defender push-steal against a nearby opponent when the ball is not being passed and the
 * distance, counter-state and tendency gates all pass.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class PushAction : PlayerRAINAction {

	public PushAction ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		float floorDistance = player.situation.floorDistanceFromMatchup.GetValue(0.3f);
		float floorDistanceFromTeammate = player.situation.floorDistanceFromMatchupTeammate.GetValue(0.3f);
		// Takes the matchup's teammate's distance when it is smaller, unless that teammate holds
		// the ball.
		if (floorDistanceFromTeammate < floorDistance && player.matchupPlayer.teammatePlayer != player.ball.ownerPlayer){
			floorDistance = floorDistanceFromTeammate;
		}
		
		float floorDistanceToExec = 1.5f;
		// The random1 reading times 1.5 must beat the distance, so closer targets pass more often;
		// at 0.6 units, a reading above 0.4 is needed.
		if (player.ball.currentStatusID != BallController.StatusID.Passed && floorDistance < floorDistanceToExec 
		    && player.matchupPlayer.fsmAction.CurrentStateID != (int)PlayerController.ActionStateID.PushCounter 
		    && player.tendency.random1.GetValue(0.3f) * 1.5f > floorDistance
			&& player.tendency.push.GetValue(0.3f) > 0.75f
		){
			// Called just before StealPush, and its return value is discarded.
			player.tendency.push.GetValue(0f);
			player.StealPush();
			return ActionResult.SUCCESS;
		}
		return ActionResult.FAILURE;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
