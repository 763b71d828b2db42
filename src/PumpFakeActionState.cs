/*
 * Holds the player for a quarter-second pump fake: it plays the fake animation, makes the ball
 * holdable again, and takes away dribbling if the ball was being handled. It then returns to the
 * main action state.
 */
using UnityEngine;

public class PumpFakeActionState
    : FSMState
{
    public PlayerController player;

    float duration;
    float elapsed;

    public PumpFakeActionState(int id)
    : base(id)
    {

    }

    public override void DoBeforeEntering()
    {
        elapsed = 0;
        duration = 0.25f;
        player.animatorController.PumpFake();

        if (player.animatorController.isBallHandle == true)
        {
            player.animatorController.isBallHandle = false;
            // Losing dribble here means a pump fake after a dribble leaves the player holding a
            // picked-up ball.
            player.canDribble = false;
        }

        player.ball.currentStatusID = BallController.StatusID.Handled;

        // commentator sounds
        BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_fake);
    }

    public override void DoBeforeLeaving()
    {
        // Runs on every exit, so grounding and ball status are reset even when another state
        // interrupts the fake.
        player.animatorController.isGrounded = true;
        player.ball.currentStatusID = BallController.StatusID.Handled;
    }

    public override void Act(float deltaTime)
    {
        if (elapsed < duration)
        {
            elapsed += deltaTime;
        }
        else
        {
            player.ChangeActionState(player.mainActionStatedID);
        }

    }
}
