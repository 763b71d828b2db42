/*
 * Pushes the player back over player.knockback seconds. Entry sets a floor target at moveDirection
 * * knockback * 2 from the player. Act then slides along the floor, or, for an airborne start with
 * duration at least 1, arcs down to the halfway point and then slides on to the target. At the end
 * the player lands and returns to the main action state.
 */
using UnityEngine;

public class KnockbackActionState : FSMState
{
	public PlayerController player;
	private float duration;
	private float elapsed;
	private Vector3 originalPosition;
	private Vector3 targetPosition;
	private Vector3 halfTargetPosition;
	private float height;
	public KnockbackActionState (int id): base(id)
	{

	}

	public override void DoBeforeEntering()
	{
		elapsed 	= 0;
		BSDebugger.Log("KB : "+player.knockback);
		// Duration equals knockback. For example, knockback 1.5 with a unit direction lasts 1.5 s
		// and covers 3 units.
		duration 	= player.knockback;
		player.animatorController.isGrounded = false;
		originalPosition = player.thisTransform.position;
		targetPosition = player.thisTransform.position.FloorPosition() + player.moveDirection * player.knockback*2;
		halfTargetPosition = originalPosition + (targetPosition-originalPosition)*0.5f;
		halfTargetPosition = halfTargetPosition.FloorPosition();
		float forwardSpeed 	= Vector3.Dot(player.thisTransform.forward, player.moveDirection);
		float sideSpeed 	= Vector3.Dot(player.thisTransform.right, player.moveDirection);
		player.animatorController.forwardSpeed = forwardSpeed;
		player.animatorController.sideSpeed = sideSpeed;
		// The push direction is consumed here and zeroed, so it is not applied again elsewhere.
		player.moveDirection = Vector3.zero;
		if(player.knockback >= 1)
		{
			// Knockback of at least 1 arcs with half the starting height and plays the fall
			// animation; smaller values slide with height 0.
			height = originalPosition.y * 0.5f;
			player.animatorController.KnockbackFall();
		}
		else
		{
			height = 0;
			player.animatorController.Knockback();
		}
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_hurt,1.0f);


		player.UpdateFaceMode(FaceSwapper.FaceMode.expression2);
	}

	public override void DoBeforeLeaving()
	{
		player.animatorController.forwardSpeed = 0f;
		player.animatorController.sideSpeed = 0f;
		player.animatorController.isGrounded = true;
	}

	public override void Act (float deltaTime)
	{
		Vector3 deltaPosition = player.thisTransform.position;
		if(elapsed<duration)
		{
			elapsed += deltaTime;
			// The two-leg path needs an airborne start and a duration of at least 1; each leg
			// takes half the time.
			if(originalPosition.y>0 && duration>=1)
			{
				if(elapsed/duration<0.5f)
				{
					deltaPosition = ExtensionMethods.CLerp(originalPosition,halfTargetPosition,height,elapsed/duration*2);
				}
				else
				{
					deltaPosition = ExtensionMethods.CLerp(halfTargetPosition,targetPosition,0,(elapsed/duration-0.5f)*2);
				}
			}
			else
			{
				deltaPosition = Vector3.Lerp(originalPosition,targetPosition,elapsed/duration);
			}
			player.thisTransform.position = deltaPosition;
			// Turns the player to face where the push started while they travel.
			player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation,player.thisTransform.position.LookRotationY(originalPosition),deltaTime*7.5f);
		}
		else
		{
			player.animatorController.isGrounded = true;
			// Forcing y to 0 makes sure the player ends on the floor even if the last step
			// overshot.
			deltaPosition.y = 0;
			player.thisTransform.position = deltaPosition;
			player.ChangeActionState(player.mainActionStatedID);
		}
	}
}
