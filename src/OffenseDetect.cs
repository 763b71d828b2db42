/*
 * Succeeds when a player holds the ball, that player shares this player's courtBasketID, and the
 * ball is not loose. A null owner or a holder on the other side gives FAILURE.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class OffenseDetect : PlayerRAINAction {

	public OffenseDetect ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		//オフェンス中ならtrueを返す条件分岐
		//試合中のボール持ちのプレイヤーと、自身が同じチームならtrueを返す
		if (player.ball.ownerPlayer != null){
			if (player.ball.ownerPlayer.courtBasketID == player.courtBasketID){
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
