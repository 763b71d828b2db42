/*
 * Runs a half-second push: the pusher turns toward a chosen opponent and, once, at the midpoint,
 * knocks that opponent back if they are in a plain movement state and within 1.5 floor units.
 */
using UnityEngine;

public class PushActionState
    : FSMState
{
    public PlayerController player;

    PlayerController opponent;

    float duration;
    float elapsed;
    bool isPushed;
    public PushActionState(int id)
    : base(id)
    {

    }

    public override void DoBeforeEntering()
    {
        duration = 0.5f;
        elapsed = 0;
        isPushed = false;

        player.animatorController.Push();

        player.animatorController.forwardSpeed = 0;
        player.animatorController.sideSpeed = 0;

        player.GetNearestFloorOpponent(out opponent);
        // Target choice: the nearest floor opponent, swapped for that opponent's teammate when the
        // opponent is handling the ball or when the ball is Passed with that teammate as its
        // owner.
        if ((player.ball.currentStatusID == BallController.StatusID.Handled && player.ball.ownerPlayer == opponent)
           || (player.ball.currentStatusID == BallController.StatusID.Passed && player.ball.ownerPlayer == opponent.teammatePlayer))
        {
            opponent = opponent.teammatePlayer;
        }

        player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
    }

    public override void DoBeforeLeaving()
    {

    }

    public override void Act(float deltaTime)
    {
        if (elapsed < duration)
        {
            elapsed += deltaTime;
            // Turning stops once the push has been resolved, even if it had no effect.
            if (!isPushed)
            {
                Quaternion toTarget = player.thisTransform.position.LookRotationY(opponent.thisTransform.position);
                player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation, toTarget, deltaTime * 10);
                if (elapsed / duration > 0.5f)
                {
                    isPushed = true;
                    // Players in any other action state, such as jumps or knockback, ignore the
                    // push.
                    if (opponent.fsmAction.CurrentStateID.Equals((int)PlayerController.ActionStateID.Idle)
                       || opponent.fsmAction.CurrentStateID.Equals((int)PlayerController.ActionStateID.BasicMove)
                       || opponent.fsmAction.CurrentStateID.Equals((int)PlayerController.ActionStateID.Control))
                    {
                        float distance = Vector3.Distance(player.thisTransform.position.FloorPosition(), opponent.thisTransform.position.FloorPosition());
                        if (distance < 1.5f)
                        {
                            Vector3 pushVector = opponent.thisTransform.position.FloorPosition() - player.thisTransform.position.FloorPosition();
                            pushVector.Normalize();
                            // Strength falls off linearly with distance and gets a random factor
                            // of 1–3. For example, rating 0.4 at distance 0.75 gives 0.2–0.6, so
                            // knockback is 0.45–0.85.
                            float pushStrength = player.rating.GetPushStrength(opponent) * ((1.5f - distance) / 1.5f) * (1 + Random.value * 2);
                            opponent.moveDirection = pushVector;
                            opponent.knockback = 0.25f + pushStrength;
                            opponent.ChangeActionState(PlayerController.ActionStateID.Knockback);
                        }
                    }
                }
            }
        }
        else
        {
            player.ChangeActionState(player.mainActionStatedID);
        }
    }
}
