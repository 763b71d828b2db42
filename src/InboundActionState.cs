/*
 * Moves players into place for an inbound. On entry each player picks a destination and a look
 * target from the inbound settings, based on offense or defense and on whether it is
 * gameManager.randomInbounder; a pending taunt starts a two-second pause. Each Act first plays out
 * the taunt. After that, the offensive inbounder chases and grabs the loose ball, while everyone
 * else walks toward their destination. Close enough to it, a player's onReadyTriggered callback is
 * invoked once and cleared; the offensive inbounder must also be holding the ball.
 */
using UnityEngine;
using InControl;

public class InboundActionState : FSMState
{
	public PlayerController player;
	Vector3 ballPosition;
	Vector3 destinationPosition;
	Vector3 lookPosition;
	bool isInboundPasser;
	bool isOffense;
	float tauntDuration;
	Quaternion tauntRotation;

	public InboundActionState (int id): base(id)
	{

	}

	public override void DoBeforeEntering()
	{
		player.animatorController.stance = 0;
		player.animatorController.isGrounded = true;
		isInboundPasser = player.playerID == player.gameManager.randomInbounder;
		// Offense here means the ball's teamID equals courtBasketID. BlockingActionState instead
		// tests the negated value to find the opposing ball.
		isOffense = player.ball.teamID == player.courtBasketID;

		if(isOffense)
		{
			if(isInboundPasser)
			{
				// Clearing the owner and marking the ball Inbound is what makes Act send this
				// player to chase it.
				player.ball.ownerPlayer = null;
				player.ball.currentStatusID = BallController.StatusID.Inbound;
				// Settings positions are mirrored by -courtBasketID for offense and +courtBasketID
				// for defense.
				destinationPosition = BSGameplaySettings.INBOUND_OFF_POSITION_2 * -player.courtBasketID;
				lookPosition = player.basketController.fixedBasketPosition;
			}
			else
			{
				destinationPosition = BSGameplaySettings.INBOUND_OFF_POSITION_1 * -player.courtBasketID;
				lookPosition = BSGameplaySettings.INBOUND_OFF_POSITION_2 * -player.courtBasketID;
			}
			// On offense the z of the destination is replaced by a random value in [-2, 2).
			float randomZvalue = (Random.value*4)-2;
			destinationPosition.z = randomZvalue;
		}
		else
		{
			if(isInboundPasser)
			{
				destinationPosition = BSGameplaySettings.INBOUND_DEF_POSITION_2 * player.courtBasketID;
				lookPosition = player.basketController.fixedBasketPosition;
			}
			else
			{
				destinationPosition = BSGameplaySettings.INBOUND_DEF_POSITION_1 * player.courtBasketID;
				lookPosition = player.basketController.fixedBasketPosition;
			}
		}

		player.UpdateFaceMode(FaceSwapper.FaceMode.normal);
		player.fakeAnalogDirection = Vector3.zero;
		player.RestoreMatchup();
		player.animatorController.isRunning = false;
		player.animatorController.forwardSpeed = 0f;
		player.animatorController.sideSpeed = 0f;
		if(player.taunt != PlayerController.TauntType.None)
		{
			if(player.taunt == PlayerController.TauntType.Win)
			{
				player.animatorController.WinTaunt();
				player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
			}
			else if(player.taunt == PlayerController.TauntType.Cheer)
			{
				player.animatorController.WinTaunt();
			}
			tauntDuration = 2;
			// Taunt facing is a yaw of 180 ± 30 degrees; a random value of 0.5 gives exactly 180.
			tauntRotation = Quaternion.Euler(Vector3.up * (180+(Random.value*60-30)));
			player.taunt = PlayerController.TauntType.None;
		}
	}

	public override void Act(float deltaTime)
	{
		// Act returns while the taunt runs, so there is no walking and no ready callback for those
		// two seconds.
		if(tauntDuration>0)
		{
			tauntDuration -= Time.deltaTime;
			player.transform.rotation = Quaternion.Lerp(player.transform.rotation,tauntRotation,Time.deltaTime*10);
			if(tauntDuration <= 0)
			{
				player.animatorController.isGrounded = true;
				player.UpdateFaceMode(FaceSwapper.FaceMode.normal);
			}
			return;
		}
		// The offensive inbounder never walks to its destination until it owns the ball; it only
		// chases while the status is Inbound.
		if(isOffense && isInboundPasser && player.ball.ownerPlayer != player)
		{
			if(player.ball.currentStatusID == BallController.StatusID.Inbound)
			{
				ChaseBall(deltaTime);
				if(player.GetDistanceFromBall()<1f)
				{
					player.animatorController.hasBall = true;
					player.ball.Grabbed(player,true);
				}
			}
			return;
		}
		else
		{
			Vector3 dif = Vector3.zero;
			dif = destinationPosition - player.thisTransform.position;
			dif.y = 0;
			// Capped at length 3 and then scaled by deltaTime. Speed is therefore 3 u/s when far
			// away and equal to the remaining distance when closer, so 1.5 units away moves at 1.5
			// u/s and slows down near the target.
			if(dif.magnitude>3)
			{
				dif = dif.normalized*3;
			}
			Vector3 deltaMove = dif*deltaTime;
			float destinationDistance = Vector3.Distance(destinationPosition,player.thisTransform.position);
			// Ready distance is 3 for defenders, 2 for the offensive non-inbounder and 1 for the
			// offensive inbounder.
			float distanceThreshold = 3;
			if(isOffense)
			{
				if(isInboundPasser)
				{
					distanceThreshold = 1;
				}
				else
				{
					distanceThreshold = 2;
				}
			}
			if(destinationDistance<distanceThreshold && player.onReadyTriggered!=null)
			{
				if(isOffense && isInboundPasser)
				{
					if(player.ball.ownerPlayer == player)
					{
						player.onReadyTriggered.Invoke(player);
						// Cleared after invoking so the callback runs only once per assignment.
						player.onReadyTriggered = null;
					}
				}
				else
				{
					player.onReadyTriggered.Invoke(player);
					player.onReadyTriggered = null;
				}
			}
			if(dif!=Vector3.zero)
			{
				if(player.animatorController.hasBall && !player.animatorController.isBallHandle)
				{
					player.animatorController.isBallHandle = true;
				}
				Vector3 DestinationPosition = player.thisTransform.position + deltaMove;
				player.thisTransform.position = DestinationPosition;
				player.animatorController.isRunning = true;

				Quaternion lookDestination = player.thisTransform.rotation;
				// Faces the direction of travel while farther than 2 units, then turns toward
				// lookPosition.
				if(destinationDistance>2)
				{
					lookDestination = player.thisTransform.position.LookRotationY(player.thisTransform.position + dif);
				}
				else
				{
					lookDestination = player.thisTransform.position.LookRotationY(lookPosition);
				}
				player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation,lookDestination,deltaTime*2);

				float forwardSpeed 	= Vector3.Dot(player.thisTransform.forward, dif);
				float sideSpeed 	= Vector3.Dot(player.thisTransform.right, dif);
				player.animatorController.forwardSpeed = forwardSpeed;
				player.animatorController.sideSpeed = sideSpeed*0.75f;
			}
			else
			{
				player.animatorController.isRunning = false;
				player.animatorController.forwardSpeed = 0f;
				player.animatorController.sideSpeed = 0f;
			}
		}
	}

	void ChaseBall(float deltaTime)
	{
		Vector3 dif = Vector3.zero;
		dif = player.ball.thisTransform.position - player.thisTransform.position;
		dif.y = 0;
		if(dif!=Vector3.zero)
		{
			// The chase runs at a constant 5 u/s, and Act grabs the ball once it is within 1 unit.
			Vector3 destinationPosition = player.thisTransform.position + dif.normalized*5*deltaTime;
			player.thisTransform.position = destinationPosition;
			player.animatorController.isRunning = true;

			Quaternion lookDestination = Quaternion.LookRotation(player.thisTransform.position + dif- player.thisTransform.position);
			player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation,lookDestination,deltaTime*10);

			// forwardSpeed gets the raw distance to the ball, not a per-second speed.
			player.animatorController.forwardSpeed = dif.magnitude;
			player.animatorController.sideSpeed = 0;
		}
		else
		{
			player.animatorController.isRunning = false;
			player.animatorController.forwardSpeed = 0f;
			player.animatorController.sideSpeed = 0f;
		}
	}
}
