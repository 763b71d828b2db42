/*
 * Succeeds only when someone holds the ball and that holder is the teammate's matchup, so this
 * player is defending away from the ball.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class DefendOffballDetect : PlayerRAINAction {

	public DefendOffballDetect ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		if (player.ball.ownerPlayer != null){
			if (player.ball.ownerPlayer == player.teammatePlayer.matchupPlayer){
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
