/*
 * Runs a half-second steal swipe: it counts the attempt, turns the player toward the ball owner,
 * and makes a single steal check at a quarter of the duration. A successful check knocks the ball
 * handler back and takes the ball; a failed one in range credits the handler with a successful
 * dribble. When the time runs out, the player is grounded and returned to the main action state.
 */
using UnityEngine;

public class StealActionState
    : FSMState
{
    public PlayerController player;

    float duration;
    float elapsed;
    bool isSwatted;
    Vector3 ballPosition;
    float stealRange;

    public StealActionState(int id)
    : base(id)
    {
    }

    public override void DoBeforeEntering()
    {
        // config
        stealRange = BSGameplaySettings.steal_range;

        elapsed = 0;
        duration = 0.5f;

        player.animatorController.Steal();

        ballPosition = player.ball.thisTransform.position;
        isSwatted = false;

        BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_squeak, 0.5f);
        player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);

        // This counts every swipe, once.
        player.statsTracker.stealAttempt++;
    }

    public override void Act(float deltaTime)
    {
        Vector3 thisPosition = player.thisTransform.position;

        if (elapsed < duration)
        {
            elapsed += deltaTime;
            if (player.ball.ownerPlayer != null)
            {
                player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation,
                    player.thisTransform.position.LookRotationY(player.ball.ownerPlayer.thisTransform.position.FloorPosition()),
                    deltaTime * 10);
            }

            // The check runs once, at 0.125 s, at the first frame reaching 25% progress.
            if (!isSwatted && elapsed / duration >= 0.25f)
            {
                isSwatted = true;
                if (player.ball.ownerPlayer != null
                   && player.ball.teamID == -player.courtBasketID
                   && player.ball.currentStatusID == BallController.StatusID.Handled)
                {
                    float distance = Vector3.Distance(player.ball.ownerPlayer.thisTransform.position.FloorPosition(), player.thisTransform.position.FloorPosition());
                    if (distance < stealRange)
                    {
                        if (player.rating.StealSuccess() >= 1)
                        {
                            player.ball.ownerPlayer.statsTracker.dribbleFailed++;
                            player.ball.ownerPlayer.animatorController.hasBall = false;
                            player.ball.ownerPlayer.moveDirection = Vector3.zero;
                            // The handler gets a fixed 0.25 knockback with no direction, so they
                            // stay in place during the knockback state.
                            player.ball.ownerPlayer.knockback = 0.25f;
                            player.ball.ownerPlayer.ChangeActionState(PlayerController.ActionStateID.Knockback);

                            player.ball.Stolen(player);
                        }
                        else
                        {
                            player.ball.ownerPlayer.statsTracker.dribbleSuccess++;
                        }
                    }

                    // These sounds play whenever the ball conditions hold, even if the handler was
                    // out of range.
                    BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Crowd_cheer, 0.25f);
                    BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_squeak, 0.5f);
                }
            }
        }
        else
        {
            // Only the height is reset; the horizontal position is kept as is.
            thisPosition.y = 0;
            player.thisTransform.position = thisPosition;
            player.ChangeActionState(player.mainActionStatedID);
        }
    }
}
