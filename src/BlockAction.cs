/*
 * Decides whether a defender goes up to block a shot, layup or dunk. It picks the distance reading
 * that fits the ball's status and holder, checks the holder's height and tendency gates, aims the
 * simulated stick, and only then switches to the Blocking action state. A failed gate returns
 * FAILURE without touching the input or the state.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class BlockAction : PlayerRAINAction {

	public BlockAction ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{
		if (BSDebugger.instance.disableBlock){
			return ActionResult.FAILURE;
		}

		if (player.ball.currentStatusID == BallController.StatusID.Shot || player.ball.currentStatusID == BallController.StatusID.Shooting || player.ball.currentStatusID == BallController.StatusID.Layup || player.ball.currentStatusID == BallController.StatusID.Dunking){
			float floorDistance = 0f;
			// A ball in flight (Shot) is measured directly; otherwise the distance is to the
			// holder, who is either the matchup or the matchup's teammate.
			if (player.ball.currentStatusID == BallController.StatusID.Shot){
				floorDistance = player.situation.floorDistanceFromBall.GetValue(0.3f);
			}else{
				if (player.ball.ownerPlayer == player.matchupPlayer){
					floorDistance = player.situation.floorDistanceFromMatchup.GetValue(0.3f);
				}else{
					floorDistance = player.situation.floorDistanceFromMatchupTeammate.GetValue(0.3f);
				}
			}
			if (floorDistance < 1f){
				// The holder must be higher than half the block tendency reading; a reading of 0.8
				// needs a height above 0.4.
				if (player.ball.ownerPlayer.thisTransform.position.y > 0.5f * player.tendency.block.GetValue(1f)){
					if (player.ball.currentStatusID == BallController.StatusID.Dunking){
						float threatLevel = 0f;
						if (player.ball.ownerPlayer == player.matchupPlayer){
							threatLevel = player.matchupPlayer.situation.basketMatchupThreat.GetValue(0f);
						}else{
							threatLevel = player.matchupPlayer.teammatePlayer.situation.basketMatchupTeammateThreat.GetValue(0f);
						}
						float blockPlayer2Musuho = player.tendency.block.GetValue(0.3f);
						// On a dunk, a block reading at or above three times the threat skips the
						// block; with threat 0.2, any reading of 0.6 or more returns FAILURE.
						if (blockPlayer2Musuho >= threatLevel * 3f){
							return ActionResult.FAILURE;
						}
					}
					// Floor direction from the ball holder to that holder's basket, used to aim
					// half a unit ahead of the holder.
					Vector3 dirDefender2Target = Vector3.zero;
					if (player.ball.ownerPlayer == player.matchupPlayer){
						dirDefender2Target = player.matchupPlayer.basketController.fixedBasketPosition.FloorPosition() - player.matchupPlayer.thisTransform.position.FloorPosition();
					}else{
						dirDefender2Target = player.matchupPlayer.teammatePlayer.basketController.fixedBasketPosition.FloorPosition() - player.matchupPlayer.teammatePlayer.thisTransform.position.FloorPosition();
					}

					// On a layup the defender heads for the matchup's basket instead of at the
					// holder.
					if (player.ball.currentStatusID == BallController.StatusID.Layup){
						player.SimulateAnalogDirection(player.matchupPlayer.basketController.fixedBasketPosition.FloorPosition() - player.thisTransform.position.FloorPosition());
					}else{
						if (player.ball.ownerPlayer == player.matchupPlayer){
							player.SimulateAnalogDirection(player.matchupPlayer.thisTransform.position.FloorPosition() + dirDefender2Target.normalized * 0.5f - player.thisTransform.position.FloorPosition());
						}else{
							player.SimulateAnalogDirection(player.matchupPlayer.teammatePlayer.thisTransform.position.FloorPosition() + dirDefender2Target.normalized * 0.5f - player.thisTransform.position.FloorPosition());
						}
					}
					// The state changes only after the stick direction is set for this tick.
					player.ChangeActionState(PlayerController.ActionStateID.Blocking);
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
