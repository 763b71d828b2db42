/*
 * Succeeds when the ball holder's courtBasketID is the negative of this player's and the ball is
 * not loose; it fails when no one holds the ball.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class DefenseDetect : PlayerRAINAction {

	public DefenseDetect ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		if (player.ball.ownerPlayer != null){
			// A match needs opposite signs, for example a holder at -1 against a player at 1.
			if (player.ball.ownerPlayer.courtBasketID == -player.courtBasketID){
				if (player.ball.currentStatusID != BallController.StatusID.LooseBall){
					return ActionResult.SUCCESS;
				}
			}
		}
		return ActionResult.FAILURE;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
