/*
 * Sends a defender to help when the matchup's teammate holds the ball, stepping to a point just in
 * front of that holder's basket. Nested gates on ball status, basket distances, threat and help
 * tendency must all pass, or the action returns FAILURE. It fails at once while isBeckMode is set.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class HelpDefenseMovement : PlayerRAINAction {

	public HelpDefenseMovement ()
	{
	}

	public override void Start(AI ai)
	{
		base.Start(ai);
	}
	
	public override RAINAction.ActionResult Execute(AI ai)
	{

		if (BSDebugger.instance.isBeckMode){
			return ActionResult.FAILURE;
		}

		//相手がチームメイトのmatchupPlayerも持ってたら
		if (player.ball.ownerPlayer == player.matchupPlayer.teammatePlayer){
			
			// A Handled ball passes this gate; in any other status the random1 reading must exceed
			// 0.25.
			if (player.ball.currentStatusID == BallController.StatusID.Handled || player.tendency.random1.GetValue(1f) > 0.25f){
				//標的プレイヤーから、ゴールまでの距離と、ヘルプするplayerの標的プレイヤーの立ち位置とゴールまでの距離を比べる
				if (player.matchupPlayer.teammatePlayer.situation.floorDistanceFromBasket.GetValue(0.2f) < player.matchupPlayer.situation.floorDistanceFromBasket.GetValue(0.2f)){
					if (player.teammatePlayer.matchupPlayer.situation.basketMatchupThreat.GetValue(0.1f) < 0.5f){
						if (player.tendency.helpDefense.GetValue(2f) > 0.5f){
							// The teammate's matchup threat must be under 0.5 and also below that
							// same player's basketMatchupTeammateThreat reading.
							if (player.teammatePlayer.matchupPlayer.situation.basketMatchupThreat.GetValue(0.1f) < player.teammatePlayer.matchupPlayer.situation.basketMatchupTeammateThreat.GetValue(0.1f)){
								
								float deltaTime = Time.deltaTime;
								Vector3 playerPosition = player.matchupPlayer.teammatePlayer.thisTransform.position;
								playerPosition.y = 0f;
								Vector3 oppoBasketPosition = player.matchupPlayer.teammatePlayer.basketTransform.position;
								oppoBasketPosition.y = 0f;
								Vector3 playerBasketDir = oppoBasketPosition - playerPosition;
								
								// The target is one unit out from the basket toward the holder, on
								// the floor plane.
								Vector3 matchupPlayerBasketPosition = oppoBasketPosition - playerBasketDir.normalized;
								player.SimulateAnalogDirection(matchupPlayerBasketPosition - player.thisTransform.position.FloorPosition());

								return ActionResult.SUCCESS;
							}
						}
					}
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
