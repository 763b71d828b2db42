/*
 * Runs the player toward the ball's floor position while the ball is loose or in flight and one of
 * three chase conditions holds; otherwise it returns FAILURE and leaves the input alone.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class ChaseLooseBallMovement : PlayerRAINAction {

	public ChaseLooseBallMovement ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		if (player.ball.currentStatusID == BallController.StatusID.LooseBall || player.ball.currentStatusID == BallController.StatusID.Shot){
			
			// The three cases are: a Shot whose teamID equals the matchup's courtBasketID, with
			// IsCloserForDefensiveRebound; a LooseBall, with IsCloserToBall; and a Shot whose
			// teamID equals the player's own courtBasketID, with IsCloserForOffensiveRebound.
			bool allowDefensiveRebound = player.ball.teamID == player.matchupPlayer.courtBasketID && player.IsCloserForDefensiveRebound() && player.ball.currentStatusID == BallController.StatusID.Shot;
			bool allowChase = player.ball.currentStatusID == BallController.StatusID.LooseBall && player.IsCloserToBall();
			
			bool allowOffensiveRebound = player.ball.teamID == player.courtBasketID && player.IsCloserForOffensiveRebound() && player.ball.currentStatusID == BallController.StatusID.Shot;
			
			if (allowDefensiveRebound || allowChase || allowOffensiveRebound){
				// Despite its name, this holds the ball's floor position; the direction is formed
				// on the next line.
				Vector3 velocity = player.ball.thisTransform.position.FloorPosition();
				player.SimulateAnalogDirection(velocity - player.thisTransform.position.FloorPosition());
				return ActionResult.SUCCESS;
			}
		}
		return ActionResult.FAILURE;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
