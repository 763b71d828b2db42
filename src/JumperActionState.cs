/*
 * Runs the jump ball. While the ball is DeadBall or Jumpball, each player walks to the jump-ball
 * spot for its playerID, mirrored by -courtBasketID. Within one unit it turns to face the basket,
 * and within 0.1 units its onReadyTriggered callback fires once. After the ball leaves those
 * statuses, only playerID 2 jumps, following an interpolated path for one second. That player taps
 * the ball once when it is loose and within two units. Every player returns to its main action
 * state when the second ends.
 */
using UnityEngine;
using InControl;

public class JumperActionState : FSMState
{
	public PlayerController player;
	private float duration;
	private float elapsed;
	bool isJumped;
	bool isTapped;
	private Vector3 originalPosition;
	private Vector3 targetPosition;
	Vector3 destinationPosition;
	private float jumpHeight;
	bool hasTaunted;
	float tauntDuration;

	public JumperActionState (int id): base(id)
	{

	}

	public override void DoBeforeEntering()
	{
		// Jump height grows with the block rating; a rating value of 1 gives 1.5 + 0.5 = 2.
		jumpHeight = 1.5f + player.rating.block.GetValue()*0.5f;
		elapsed 	= 0;	duration = 1;
		isTapped = false;
		isJumped = false;
		player.thisTransform.rotation = player.thisTransform.position.LookRotationY(player.GetBasketPosition().FloorPosition());
		if(IsJumper())
		{
			// Only the jumper takes stance 2, and DoBeforeLeaving resets only the jumper's stance.
			player.animatorController.stance = 2;
		}
		//================MOVING=================
		if(player.playerID == 1)
		{
			destinationPosition = BSGameplaySettings.JUMPBALL_POSITION_1;
		}
		else
		{
			destinationPosition = BSGameplaySettings.JUMPBALL_POSITION_2;
		}
		destinationPosition *= -player.courtBasketID;
		hasTaunted = true;
	}
	void Taunt()
	{
		hasTaunted = true;
		player.animatorController.isRunning = false;
		player.animatorController.forwardSpeed = 0f;
		player.animatorController.sideSpeed = 0f;
		player.animatorController.WinTaunt();
		tauntDuration = 2 + Random.value*2;
		player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
		player.taunt = PlayerController.TauntType.None;
	}

	public override void DoBeforeLeaving()
	{
		if(IsJumper())
		{
			player.animatorController.stance = 0;
		}
	}
	bool IsJumper()
	{
		return player.playerID == 2;
	}

	public override void Act (float deltaTime)
	{
		// While tauntDuration is positive Act does nothing else; when it expires the player is
		// grounded and the face is reset.
		if(tauntDuration>0)
		{
			tauntDuration -= Time.deltaTime;
			if(tauntDuration <= 0)
			{
				player.animatorController.isGrounded = true;
				player.UpdateFaceMode(FaceSwapper.FaceMode.normal);
			}
			return;
		}
		if(player.ball.currentStatusID == BallController.StatusID.DeadBall || player.ball.currentStatusID == BallController.StatusID.Jumpball)
		{
			Vector3 dif = Vector3.zero;
			dif = destinationPosition - player.thisTransform.position;
			dif.y = 0;
			// Same 3-unit cap as the inbound walk. Within 3 units the speed equals the remaining
			// distance, so reaching the 0.1-unit ready zone takes noticeably longer than the first
			// few units.
			if(dif.magnitude>3)
			{
				dif = dif.normalized*3;
			}
			Vector3 deltaMove = dif*deltaTime;
			if(dif!=Vector3.zero)
			{
				Vector3 DestinationPosition = player.thisTransform.position + deltaMove;
				player.thisTransform.position = DestinationPosition;
				player.animatorController.isRunning = true;

				Quaternion lookDestination = player.thisTransform.rotation;
				float destinationDistance = Vector3.Distance(destinationPosition,player.thisTransform.position);
				if(destinationDistance>1)
				{
					lookDestination = player.thisTransform.position.LookRotationY(player.thisTransform.position + dif);
				}
				else
				{
					if(destinationDistance<1 && !hasTaunted)
					{
						Taunt();
						return;
					}
					// The ready callback needs the player within 0.1 units, much tighter than the
					// one-unit facing switch.
					if(destinationDistance<0.1f && player.onReadyTriggered!=null)
					{
						player.onReadyTriggered.Invoke(player);
						player.onReadyTriggered = null;
					}
					lookDestination = player.thisTransform.position.LookRotationY(player.basketController.fixedBasketPosition);
				}
				player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation,lookDestination,deltaTime*2);

				float forwardSpeed 	= Vector3.Dot(player.thisTransform.forward, dif);
				float sideSpeed 	= Vector3.Dot(player.thisTransform.right, dif);
				sideSpeed *= 0.75f;
				player.animatorController.forwardSpeed = forwardSpeed;
				player.animatorController.sideSpeed = sideSpeed;
			}
			else
			{
				player.animatorController.isRunning = false;
				player.animatorController.forwardSpeed = 0f;
				player.animatorController.sideSpeed = 0f;
			}
			return;
		}


		// This timer starts only after the ball leaves DeadBall/Jumpball, so walking time does not
		// count toward the jump.
		Vector3 deltaPosition = player.thisTransform.position;
		if(elapsed<duration)
		{
			elapsed += deltaTime;
			if(IsJumper())
			{
				if(!isJumped)
				{
					// The start point is taken on the first jump frame rather than on entry,
					// because the walk has moved the player since then.
					originalPosition = player.thisTransform.position;
					// An absolute court point 0.25 units along x toward the -courtBasketID side,
					// not an offset from the player.
					targetPosition = Vector3.right * 0.25f * -player.courtBasketID;
					isJumped = true;
					player.animatorController.JumpTip();
				}
				else if(!isTapped && player.ball.currentStatusID == BallController.StatusID.LooseBall)
				{
					// isTapped limits JumpTip to one call per jump.
					if(player.GetDistanceFromBall()<2)
					{
						player.animatorController.stance = 0;
						isTapped = true;
						player.ball.JumpTip(player);
					}
				}
				// Non-jumpers skip movement but still run the one-second timer before leaving.
				deltaPosition = ExtensionMethods.CLerp(originalPosition,targetPosition,jumpHeight,elapsed/duration);
				player.thisTransform.position = deltaPosition;
			}
		}
		else
		{
			player.animatorController.isGrounded = true;
			player.ChangeActionState(player.mainActionStatedID);
		}
	}
}
