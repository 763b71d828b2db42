/*
 * Succeeds only when this player owns the ball and the ball is in Handled status; any other status
 * fails, even when this player is the owner.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class OnballDetect : PlayerRAINAction {

	public OnballDetect ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		//オンボールならtrueを返す条件分岐
		//ボール持ってたらtrue
		if (player.ball.ownerPlayer == player){
			if (player.ball.currentStatusID == BallController.StatusID.Handled){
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
