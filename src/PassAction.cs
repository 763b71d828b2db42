/*
 * Switches the player into the Pass state when its threat reading is clearly above the teammate's;
 * while isBeckMode is set, the pass is always made.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class PassAction : PlayerRAINAction {

	public PassAction ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		if (BSDebugger.instance.isBeckMode){
			player.ChangeActionState(PlayerController.ActionStateID.Pass);
			return ActionResult.SUCCESS;
		}

		// A margin of 0.1 keeps the ball: own 0.55 against the teammate's 0.5 still fails.
		if (player.situation.basketMatchupThreat.GetValue(0.3f) <= player.teammatePlayer.situation.basketMatchupThreat.GetValue(0.3f) + 0.1f){
			//未だシュートに適していると言わざるを得ない。
			return ActionResult.FAILURE;
		}
		
		player.ChangeActionState(PlayerController.ActionStateID.Pass);
		return ActionResult.SUCCESS;
	}
	
	public override void Stop(AI ai)
	{
		base.Stop(ai);
	}
}
