/*
 * Drives a one-second rebound jump. On takeoff the player may shove the nearest floor opponent.
 * During the jump, the player keeps trying to grab a loose ball with a reach scaled by strength,
 * moving from the takeoff spot toward a spot offset by the move direction. After landing, the
 * player is grounded and returned to the main action state.
 */
using UnityEngine;

public class ReboundActionState
    : FSMState
{
    public PlayerController player;

    float duration;
    float elapsed;

    Vector3 originalPosition;
    Vector3 targetPosition;

    bool isGrabbed;
    Vector3 ballPosition;

    float jumpHeight;

    public ReboundActionState(int id)
    : base(id)
    {

    }

    public override void DoBeforeEntering()
    {
        // config
        jumpHeight = BSGameplaySettings.rebound_height;

        elapsed = 0;
        duration = 1;

        player.animatorController.ReboundJump();

        originalPosition = player.thisTransform.position;
        // The offset is taken from the move direction, which is then cleared, so input during the
        // jump does not steer it.
        targetPosition = player.thisTransform.position + ExtensionMethods.Norm(player.moveDirection);
        player.moveDirection = Vector3.zero;

        ballPosition = player.ball.thisTransform.position;
        isGrabbed = false;

        PlayerController opponent = null;
        float opponentDistance = player.GetNearestFloorOpponent(out opponent);
        float pushStrength = player.rating.GetPushStrength(opponent);

        // The shove chance is 75% of push strength; for example, strength 0.8 gives a 0.6 chance,
        // and only when the opponent is under 1 unit away.
        if (opponentDistance < 1 && pushStrength * 0.75f >= Random.value)
        {
            Vector3 pushVector = opponent.thisTransform.position.FloorPosition() - player.thisTransform.position.FloorPosition();
            pushVector.Normalize();
            // Same falloff as a push but over 1 unit: at distance 0.5 with strength 0.8 the force
            // is 0.4–1.2 before the 0.25 base.
            float forceMagnitude = pushStrength * ((1f - opponentDistance) / 1f) * (1 + Random.value * 2);
            opponent.moveDirection = pushVector;
            opponent.knockback = 0.25f + forceMagnitude;
            opponent.ChangeActionState(PlayerController.ActionStateID.Knockback);
        }
    }

    public override void DoBeforeLeaving()
    {

    }

    public override void Act(float deltaTime)
    {
        Vector3 thisPosition = player.thisTransform.position;
        if (elapsed < duration)
        {
            elapsed += deltaTime;
            thisPosition = ExtensionMethods.CLerp(originalPosition, targetPosition, jumpHeight, elapsed / duration);
            player.thisTransform.position = thisPosition;

            if (!isGrabbed)
            {
                Vector3 toBallDirection = player.ball.thisTransform.position.FloorPosition() - player.thisTransform.position.FloorPosition();
                toBallDirection.Normalize();
                // Feeds the animator with how directly the player faces the ball, from 1 facing it
                // to -1 facing away.
                float forwardMotion = Vector3.Dot(player.thisTransform.forward, toBallDirection);
                player.animatorController.forwardSpeed = forwardMotion;

                // Ball ownership is checked before the grab attempt, so the rebound call plays
                // only when the ball had no owner at that moment.
                bool isOnAir = false;
                if (player.ball.ownerPlayer == null)
                {
                    isOnAir = true;
                }

                // Reach is 1 plus half the strength rating, so strength 1 gives 1.5.
                isGrabbed = player.GrabLooseBall(1 + player.rating.strength.GetValue() * 0.5f);
                if (isGrabbed)
                {
                    player.animatorController.ReboundFall();

                    if (isOnAir)
                    {
                        // commentator sounds
                        BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_rebound);
                    }
                }
            }
        }
        else
        {
            player.animatorController.isGrounded = true;
            thisPosition.y = 0;
            player.thisTransform.position = thisPosition;
            player.ChangeActionState(player.mainActionStatedID);
        }

    }
}
