/*
 * Performs a dunk in two phases that share one elapsed timer. In the flight phase, the player
 * moves along an eased path toward a target that follows the basket minus a growing share of the
 * hand offset. After 0.2 s it starts the flight sounds and calls OnDunkEnter; releasing the button
 * before then turns the dunk into a pump fake. At the end of flight, a ball still marked Dunking
 * is shot as a made basket, and an electrified dunker knocks three players back. The hang phase
 * then restarts the timer and lowers the player from the rim to the floor before returning to the
 * main action state.
 */
using UnityEngine;

public class DunkActionState : FSMState
{

	public PlayerController player;
	private float duration;
	private float elapsed;
	private bool isSlammed;
	private bool isHanged;
	private AnimationCurve curve;
	private bool willSelfPass;
	public Vector3 originalPosition;
	private Vector3 targetPosition;
	private float jumpHeight;
	private bool isStarted;

	InControl.InputDevice inputDevice;

	public DunkActionState (int id): base(id)
	{
		// Easing curve for flight progress: 0.3 maps to 0.2, 0.6 to 0.4 and 0.9 to 0.6. The final
		// 10% of time therefore covers 40% of the distance.
		curve = new AnimationCurve();
		curve.AddKey(0,0);
		curve.AddKey(0.3f,0.2f);
		curve.AddKey(0.6f,0.4f);
		curve.AddKey(0.9f,0.6f);
		curve.AddKey(1.0f,1);
		curve.SmoothTangents(1,2f);
	}

	public override void DoBeforeEntering()
	{
		float electricMul = player.IsElectrified()?2f:1f;
		// Electrified doubles both the multiplier-based terms. Duration becomes 1.5 s instead of
		// 1.25 s, and jump height doubles.
		elapsed = 0;	duration= 1 + 0.25f*electricMul;	isStarted = false;	jumpHeight = BSGameplaySettings.normal_dunk_height*electricMul;
		player.animatorController.LaunchDunk();
		// BlockingActionState reads this Dunking status to decide whether a dunk can be contested.
		player.ball.currentStatusID = BallController.StatusID.Dunking;
		Vector3 targetPos = player.basketController.fixedBasketPosition;
		originalPosition = player.thisTransform.position;
		targetPosition = targetPos;
		targetPosition.y = 0f;
		isSlammed = false;
		isHanged = false;
		willSelfPass = false;
		player.dunkBallPosition = player.handPosition;
		player.thisTransform.rotation = player.thisTransform.position.LookRotationY(targetPos);
		BSDebugger.Log("DUNKING!");
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_squeak, 0.5f);


		player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void DoBeforeLeaving()
	{
		player.animatorController.ResetDunk();
	}

	public override void Act (float deltaTime)
	{
		Vector3 deltaPosition = player.thisTransform.position;
		Vector3 targetPos = player.basketController.basketTransform.position;
		Vector3 ballPosition = player.handPosition;
		if(!isHanged)
		{
			Vector3 handOffset = player.handPosition - player.thisTransform.position;
			// The hand offset is scaled by progress. At the start the target is the basket itself;
			// by the end, the full offset is subtracted so the hand rather than the body root
			// meets the basket.
			targetPos -= handOffset * (elapsed/duration);
			targetPosition = targetPos;
		}
		else
		{
			Vector3 handOffset = player.handPosition - player.thisTransform.position;
			targetPos -= handOffset;
			// While hanging, the start point is recomputed every frame so the fall begins with the
			// hand at the basket.
			originalPosition = targetPos;
		}
		if(elapsed<duration)
		{
			elapsed += deltaTime;
			float completeness = 0;
			completeness = elapsed/duration;
			// Clamped to 1 so the curve is never evaluated past its last key.
			completeness = completeness>1?1:completeness;
			if(!isHanged)
			{
				inputDevice = InControl.InputManager.ActiveDevice;
				//====================SFX=====================
				if(!isStarted && elapsed >= 0.2f)
				{
					isStarted = true;
					BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_fly,1f);
					// The commentator line plays only when this player owns the ball; OnDunkEnter
					// runs either way.
					if(player.ball.ownerPlayer == player)
					{
						BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_dunk_launch,1f);
					}
					player.ball.OnDunkEnter(player);

					player.animatorController.isBallHandle = false;
				}
				//====================PLAYER=====================
				if(Input.GetKeyUp(KeyCode.J) ||inputDevice.Action1.WasReleased)
				{
					// Only before the 0.2 s launch, and only for a Control-driven player. The
					// position is reset because this frame has not yet moved the player.
					if(!isStarted && player.mainActionStatedID == PlayerController.ActionStateID.Control)
					{
						player.ChangeActionState(PlayerController.ActionStateID.PumpFake);
						player.thisTransform.position = originalPosition;
						return;
					}
				}
				//====================ANIM=======================
				if(willSelfPass)
				{
					if(completeness<0.25f)
					{
						Vector3 from = originalPosition + Vector3.up;
						Vector3 to = player.basketController.boardEdgeTransform.position;
						to.z *= -player.courtBasketID * originalPosition.z.GetPosNeg();
						ballPosition = ExtensionMethods.CLerp(from,to,-1,completeness/0.25f);
					}
					else if(completeness<0.5f)
					{
						Vector3 from = originalPosition + Vector3.up;
						Vector3 to = player.basketController.boardEdgeTransform.position;
						to.z *= -player.courtBasketID * originalPosition.z.GetPosNeg();
						ballPosition = ExtensionMethods.CLerp(to,player.thisTransform.position + Vector3.up,1,(completeness-0.25f)/0.25f);
					}
					else if(completeness<0.625f)
					{
						Vector3 from = player.thisTransform.position + Vector3.up;
						ballPosition = ExtensionMethods.CLerp(from,player.handPosition,0,(completeness-0.5f)/0.125f);
					}
				}

				deltaPosition = ExtensionMethods.CLerp(originalPosition,targetPosition,jumpHeight,curve.Evaluate(completeness));
			}
			else
			{
				// FALLING AFTER DUNK
				completeness *= 1 - player.animatorController.axisY;
				deltaPosition = ExtensionMethods.CLerp(originalPosition,targetPosition,jumpHeight,completeness);
			}
			player.dunkBallPosition = ballPosition;
			player.thisTransform.position = deltaPosition;
			if(!isSlammed)
			{
				// isSlammed is never reset between phases, so the slam animation fires once per
				// dunk.
				if(elapsed/duration >= 0.6f)
				{
					isSlammed = true;
					player.animatorController.SlamDunk();
				}
			}
			if(!isHanged)
			{
				if(elapsed>=duration)
				{
					// If the ball's status changed during flight, no Shot is made, though the hang
					// phase still runs.
					if(player.ball.currentStatusID == BallController.StatusID.Dunking)
					{
						if(player.IsElectrified())
						{
							Knockback(player.teammatePlayer);
							Knockback(player.matchupPlayer);
							Knockback(player.teammatePlayer.matchupPlayer);
						}
						player.ball.willBasket = true;
						player.ball.Shot(player,0f,0f,true,true);
					}
					BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_ring,1f);
					BSDebugger.Log("DUNKED!");
					isHanged = true;
					player.animatorController.HangDunk();
					// For the hang phase, elapsed restarts at 0 while duration stays the same, so
					// hanging lasts as long as the flight. jumpHeight is set to 0 so the descent
					// has no arc height.
					elapsed = 0;
					originalPosition = player.thisTransform.position;
					targetPosition = targetPos;
					jumpHeight=0;
					targetPosition.y = 0;
				}
			}
		}
		else
		{
			deltaPosition.y = 0;
			player.thisTransform.position = deltaPosition;
			player.ChangeActionState(player.mainActionStatedID);
			player.animatorController.isGrounded = true;
		}
	}
	/// <summary>
	/// Pushes another player directly away from the dunker. The knockback is in [1, 2), which
	/// KnockbackActionState uses as its duration, so the fall version always plays.
	/// </summary>
	private void Knockback(PlayerController otherPlayer)
	{
		Vector3 direction = otherPlayer.thisTransform.position.FloorPosition() - player.thisTransform.position.FloorPosition();
		direction.Normalize();
		otherPlayer.moveDirection = direction;
		otherPlayer.knockback 	= 1 + Random.value*1;
		otherPlayer.ChangeActionState(PlayerController.ActionStateID.Knockback);
	}
}
