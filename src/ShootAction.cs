/*
 * Decides when the player shoots: at once when either clock is nearly out, on a drive close to the
 * basket, or from mid range with good accuracy, high threat and enough space. It fails while
 * isBeckMode is set or when the teammate is in Control.
 */
using UnityEngine;
using RAIN.Action;
using RAIN.Core;

[RAINAction]
public class ShootAction : PlayerRAINAction {

	public ShootAction ()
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

		if (player.teammatePlayer.mainActionStatedID == PlayerController.ActionStateID.Control){
			return ActionResult.FAILURE;
		}

		Vector3 basketPosition = player.basketController.fixedBasketPosition;
		// With under 1.5 seconds on either clock the player shoots at once.
		if (player.gameManager.gameClock < 1.5f || player.gameManager.shotClock < 1.5f){
			player.Shoot();
			return ActionResult.SUCCESS;
		}

		float defaultShootableDistance = 7f;
		float floorDistToBasket = player.situation.floorDistanceFromBasket.GetValue(0.1f);
		float floorDist2Matchup = player.situation.floorDistanceFromMatchup.GetValue(0.1f);
		if (floorDistToBasket < defaultShootableDistance){
			Vector3 dir2Basket = basketPosition.FloorPosition() - player.thisTransform.position.FloorPosition();
			dir2Basket.Normalize();
			float dotVal = Vector3.Dot(player.moveDirection, dir2Basket);
			// The player must be moving toward the basket (dot product above 0.5) or already be
			// within 1 unit of it.
			if (dotVal > 0.5f || floorDistToBasket < 1f){
				if (floorDistToBasket < 3.5f){
					// Under high threat, the stick points away from the matchup just before the
					// shot.
					if (player.situation.basketMatchupThreat.GetValue(1f) > 0.8f){
						player.SimulateAnalogDirection(player.thisTransform.position.FloorPosition() - player.matchupPlayer.thisTransform.position.FloorPosition());
					}
					player.Shoot();
					return ActionResult.SUCCESS; 
				}
			}
			
			// The shot needs room: a shoot reading of 0.5 requires at least 1.5 units to the
			// matchup.
			if (player.GetAccuracy(0f) > +0.5f && player.situation.basketMatchupThreat.GetValue(1f) > 0.75f && player.tendency.shoot.GetValue(1f) * 3f <= floorDist2Matchup){
				player.SimulateAnalogDirection(player.basketController.fixedBasketPosition.FloorPosition() - player.floorPosition);
				player.Shoot();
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
