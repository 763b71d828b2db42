/*
 * Plays one block attempt as a one-second jump. On entry it records the start point, a point one
 * step along the current move direction and the ball's position. Each Act call then moves the
 * player along an interpolated path and turns them toward that recorded ball position. Once,
 * between 40% and 60% of the jump, it checks whether an opposing shot, dunk, shooting or layup is
 * within block range. Depending on that check and a rating roll, it blocks the ball or knocks one
 * of the players back. When the second runs out, it drops the player to the floor and returns to
 * the main action state.
 */
using UnityEngine;

public class BlockingActionState : FSMState
{
	public PlayerController player;
	/// <summary>
	/// Set to 1 on every entry, so elapsed/duration is the jump time in seconds.
	/// </summary>
	private float duration;
	private float elapsed;
	private Vector3 originalPosition;
	private Vector3 targetPosition;
	/// <summary>
	/// Set at the first Act call whose fraction lands inside 0.4–0.6, so the contest check runs at
	/// most once per jump. If a long frame jumps over the window, for example from 0.35 to 0.65, no
	/// check happens at all.
	/// </summary>
	bool isSwatted;
	Vector3 ballPosition;
	private float jumpHeight;
	private float blockRange;

	public BlockingActionState (int id): base(id)
	{

	}

	public override void DoBeforeEntering()
	{
		jumpHeight		= BSGameplaySettings.block_height;
		blockRange		= BSGameplaySettings.block_range;
		elapsed			= 0;
		duration		= 1;
		player.animatorController.JumpReach();
		ballPosition 	= player.ball.thisTransform.position;
		originalPosition = player.thisTransform.position;
		// moveDirection is read here before it is zeroed on the next line, so the jump heads where
		// the player was moving.
		targetPosition	= player.thisTransform.position + player.moveDirection.Norm();
		player.moveDirection = Vector3.zero;
		isSwatted		= false;
		BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_squeak, 0.5f);
		// Counted on every entry, whether or not a block later happens.
		player.statsTracker.blockAttempt++;
		player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void Act (float deltaTime)
	{
		Vector3 deltaPosition = player.thisTransform.position;
		if(elapsed<duration)
		{
			elapsed += deltaTime;
			// The fraction is not clamped, so the last step can pass slightly beyond 1 (for
			// example 0.98 + 0.05 gives 1.03).
			deltaPosition = ExtensionMethods.CLerp(originalPosition,targetPosition,jumpHeight,elapsed/duration);
			player.thisTransform.position = deltaPosition;
			player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation,player.thisTransform.position.LookRotationY(ballPosition),deltaTime*2.5f);
			if(!isSwatted)
			{
				if(elapsed/duration >= 0.4f && elapsed/duration <= 0.6f)
				{
					isSwatted = true;
					// A block is only considered when the ball's teamID equals the negated
					// courtBasketID of this player.
					if(player.ball.teamID == -player.courtBasketID)
					{
						if((player.ball.currentStatusID==BallController.StatusID.Shot ||
							player.ball.currentStatusID==BallController.StatusID.Dunking ||
							player.ball.currentStatusID==BallController.StatusID.Shooting ||
							player.ball.currentStatusID==BallController.StatusID.Layup))
						{
							float distance = player.GetDistanceFromBall();
							float range = blockRange;
							// For dunk, shooting and layup the range is measured to the ball's
							// owner; for a Shot in flight it is measured to the ball itself.
							if(player.ball.currentStatusID == BallController.StatusID.Dunking ||
								player.ball.currentStatusID == BallController.StatusID.Shooting ||
								player.ball.currentStatusID == BallController.StatusID.Layup)
							{
								distance = player.GetDistanceFromBallOwner();
							}
							BSDebugger.Log("BLOCK?: distance="+distance+" "+player.ball.currentStatusID+" "+player.ball.GetElapsedDurationPercent());
							if(distance < range)
							{
								bool isInContest = true;
								if(player.ball.currentStatusID== BallController.StatusID.Shot)
								{
									// A shot that has gone past 62.5% of its flight can no longer
									// be contested.
									if(player.ball.GetElapsedDurationPercent() > 0.625f)
									{
										isInContest = false;
									}
								}
								if(player.ball.ownerPlayer!=null)
								{
									if(player.ball.ownerPlayer.IsElectrified())
									{
										isInContest = false;
									}
								}
								if(isInContest)
								{
									if(player.rating.isBlockSuccess())
									{
										Vector3 newDirection = Vector3.zero;
										// Builds a random landing point near the ball. x falls in
										// [1, 5) and is then signed by courtBasketID, and z falls
										// in [-4, 4). With both randoms at 0.5 and courtBasketID
										// -1, the offset is (-3, 0, 0).
										newDirection.x 	= Random.value * 4f + 1f;
										newDirection.z 	= Random.value * 8f - 4f;
										newDirection.x *= player.courtBasketID;
										newDirection 	= player.ball.thisTransform.position + newDirection;
										// Flattened to the floor before being passed to Blocked.
										newDirection.y = 0;
										if(player.ball.currentStatusID == BallController.StatusID.Dunking)
										{
											Vector3 direction = player.ball.ownerPlayer.thisTransform.position.FloorPosition() - player.thisTransform.position.FloorPosition();
											direction.Normalize();
											// The dunker is pushed along the blocker's facing.
											// KnockbackActionState uses knockback as its duration.
											player.ball.ownerPlayer.moveDirection = player.thisTransform.forward;
											// Worked example: push strength 1 at distance 0.5
											// gives 0.5 + 1 + (1.5 - 0.5) * 0.5 = 2. Closer blocks
											// therefore push longer.
											player.ball.ownerPlayer.knockback = 0.5f+(player.rating.GetPushStrength(player.ball.ownerPlayer)+(1.5f-distance)*0.5f);
											player.ball.ownerPlayer.ChangeActionState(PlayerController.ActionStateID.Knockback);
										}
										player.ball.ownerPlayer.animatorController.hasBall = false;
										player.ball.Blocked(player,newDirection,1,0.5f);
										BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Crowd_cheer,0.5f);
										player.animatorController.JumpBlock();
									}
									else
									{
										// On a failed roll against a dunk, it is the blocker who
										// is knocked back. The blocker moves away from the dunker
										// with the dunker's push strength.
										if(player.ball.currentStatusID == BallController.StatusID.Dunking)
										{
											Vector3 direction = player.thisTransform.position.FloorPosition() - player.ball.ownerPlayer.thisTransform.position.FloorPosition();
											direction.Normalize();
											player.moveDirection = direction;
											player.knockback 	= 0.5f+(player.ball.ownerPlayer.rating.GetPushStrength(player)+(1.5f-distance)*0.5f);
											player.ChangeActionState(PlayerController.ActionStateID.Knockback);
										}
										else
										{
											player.animatorController.JumpBlock();
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
			// Landing forces y to 0 so the next state starts on the floor.
			deltaPosition.y = 0;
			player.thisTransform.position = deltaPosition;
			player.ChangeActionState(player.mainActionStatedID);
			player.animatorController.isGrounded = true;
		}
	}
}
