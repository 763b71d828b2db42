/*
 * Succeeds only when the ball has an owner and that owner is this player's own matchup; a free
 * ball or any other holder gives FAILURE.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class DefendOnballDetect : PlayerRAINAction {

	public DefendOnballDetect ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		//オンボールならtrueを返す条件分岐
		//matchupPlayerがボールを持っているか
		if (player.ball.ownerPlayer != null){
			if (player.ball.ownerPlayer == player.matchupPlayer){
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
