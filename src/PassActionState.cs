/*
 * Runs a 0.8 second pass state: the player drifts one unit along the current move direction while
 * turning to face the teammate. Once, past 40% of the duration, it decides what the pass becomes.
 * In the debug mode that outcome is forced. Otherwise it becomes an alley-oop into a dunk when the
 * receiver is close to the basket and lightly guarded, an interception when the rating check says
 * so, or a normal pass that may be flagged as auto. Lob height for the ball comes from
 * GetLobValue, based on the floor distance to the receiver. Whenever possession moves between the
 * two human-side players, control is handed over with SetupControl.
 */
using UnityEngine;

public class PassActionState
    : FSMState
{
    public PlayerController player;

    Vector3 originalPosition;
    Vector3 targetPosition;

    float duration;
    float elapsed;

    bool isPassed;

    public PassActionState(int id)
    : base(id)
    {

    }

    public override void DoBeforeEntering()
    {
        duration = 0.8f;
        elapsed = 0;
        player.ball.currentStatusID = BallController.StatusID.Handled;

        player.animatorController.Pass();

        isPassed = false;

        originalPosition = player.thisTransform.position;
        // The drift target is fixed at entry and moveDirection is cleared, so steering input
        // during the pass does not move the player further.
        targetPosition = player.thisTransform.position.FloorPosition() + player.moveDirection * 1;
        player.moveDirection = Vector3.zero;
    }

    public override void DoBeforeLeaving()
    {

    }

    public override void Act(float deltaTime)
    {
        if (elapsed < duration)
        {
            elapsed += deltaTime;
            float progress = elapsed / duration;
            // Progress is clamped because elapsed can overshoot duration on the last frame, and
            // Lerp must stop at the target.
            progress = progress > 1 ? 1 : progress;

            Vector3 thisPosition = originalPosition;
            thisPosition = Vector3.Lerp(originalPosition, targetPosition, progress);
            player.thisTransform.position = thisPosition;

            Vector3 passPos = player.teammatePlayer.thisTransform.position;
            Quaternion lookY = player.thisTransform.position.LookRotationY(passPos);
            player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation, lookY, deltaTime * 10);

            if (!isPassed && elapsed / duration > 0.4f)
            {
                isPassed = true;

                // Debug mode skips all rating logic: a pass between two players that are both not
                // human-controlled is always intercepted, by whichever of the matchup pair is
                // under Control.
                if (BSDebugger.instance.isBeckMode)
                {
                    if (player.mainActionStatedID != PlayerController.ActionStateID.Control && player.teammatePlayer.mainActionStatedID != PlayerController.ActionStateID.Control)
                    {
                        PlayerController interceptor = player.matchupPlayer;
                        if (interceptor.mainActionStatedID != PlayerController.ActionStateID.Control)
                        {
                            interceptor = interceptor.teammatePlayer;
                        }
                        player.ball.InterceptedPass(player, interceptor);
                        // If the human's controlled player is the interceptor's teammate, control
                        // switches to the interceptor, who now has the ball.
                        if (interceptor.teammatePlayer.mainActionStatedID == PlayerController.ActionStateID.Control)
                        {
                            interceptor.SetupControl(true);
                            interceptor.teammatePlayer.SetupControl(false);
                        }
                    }
                    else
                    {
                        player.ball.Pass(player, GetLobValue(player.teammatePlayer));
                        if (player.mainActionStatedID == PlayerController.ActionStateID.Control)
                        {
                            player.SetupControl(false);
                            player.teammatePlayer.SetupControl(true);
                        }
                    }
                    // The return skips the alley-oop, interception and normal-pass logic below.
                    return;
                }

                bool allowAlleyOopDunk = true;

                float floorDistance = player.teammatePlayer.situation.floorDistanceFromBasket.GetValue();
                float distance = player.situation.distanceFromTeammate.GetValue();
                float defenderThread = player.teammatePlayer.situation.basketMatchupThreat.GetValue();
                // The two ratings are averaged and loosen the threat limit. For example, pass 0.6
                // and dunk 0.8 average 0.7, so any threat below 0.85 allows the alley-oop.
                float averageSkills = player.rating.pass.GetValue() + player.teammatePlayer.rating.dunk.GetValue();
                averageSkills /= 2;

                if (allowAlleyOopDunk && defenderThread < 0.5f + averageSkills * 0.5f && floorDistance < 3.5f && distance > 1.5f && distance < 9.5f
                   && player.teammatePlayer.fsmAction.currentStateID == (int)player.teammatePlayer.mainActionStatedID)
                {
                    player.teammatePlayer.ChangeActionState(PlayerController.ActionStateID.Dunk);
                    player.ball.AlleyPass(player);
                    if (player.mainActionStatedID == PlayerController.ActionStateID.Control)
                    {
                        player.SetupControl(false);
                        player.teammatePlayer.SetupControl(true);
                    }
                    // commentator sounds
                    BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_alleyoop);
                    return;
                }

                PlayerController interceptingPlayer = null;
                bool isInterceptable = player.rating.IsPassInterceptable(out interceptingPlayer);
                if (player.IsElectrified())
                {
                    // An electrified passer can never be intercepted, and the same flag also
                    // cancels the auto flag below.
                    isInterceptable = false;
                }
                if (isInterceptable)
                {
                    float value = GetLobValue(interceptingPlayer);
                    // GetLobValue can return -1, so the value is floored at 0 for the interceptor.
                    value = value < 0 ? 0 : value;
                    player.ball.InterceptedPass(player, interceptingPlayer, value);
                    if (interceptingPlayer.teammatePlayer.mainActionStatedID == PlayerController.ActionStateID.Control)
                    {
                        interceptingPlayer.SetupControl(true);
                        interceptingPlayer.teammatePlayer.SetupControl(false);
                    }
                    // commentator sounds
                    BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_stolen);
                }
                else
                {
                    // auto starts true when the receiver is busy in a non-main state.
                    bool auto = !(player.teammatePlayer.fsmAction.currentStateID == (int)player.teammatePlayer.mainActionStatedID);
                    if (player.IsElectrified())
                    {
                        auto = false;
                    }
                    if (auto)
                    {
                        // auto survives only if both rolls fail. For example, pass rating 0.6
                        // leaves a 0.4 × 0.5 = 0.2 chance.
                        if (Random.value <= player.rating.pass.GetValue() || Random.value > 0.5f)
                        {
                            // chance for teammate to autp control
                            auto = false;
                        }
                    }

                    player.ball.Pass(player, GetLobValue(player.teammatePlayer), 1, auto);
                    if (player.mainActionStatedID == PlayerController.ActionStateID.Control)
                    {
                        player.SetupControl(false);
                        player.teammatePlayer.SetupControl(true);
                    }
                    // commentator sounds
                    if (player.statsTracker.ballHog > 8)
                    {
                        BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_bakaw_pass);
                    }
                    else
                    {
                        BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_pass);
                    }
                    player.statsTracker.ballHog = 0;
                }

            }
        }
        else
        {
            player.ChangeActionState(player.mainActionStatedID);
        }

    }

    /// <summary>
    /// Maps the floor distance to a lob value in tiers. Above 9 the result is 1. Above 7 it is
    /// about 75% a value in 0.5–1 and otherwise -1. Above 5 it is about 75% -1 and otherwise a
    /// value in 0–0.5. Up to 5 it is 0.
    /// </summary>
    float GetLobValue(PlayerController target)
    {
        float distance = Vector3.Distance(player.thisTransform.position.FloorPosition(), target.thisTransform.position.FloorPosition());
        float result = 0;
        if (distance > 9)
        {
            result = 1;
        }
        else if (distance > 7)
        {
            if (Random.value > 0.25f)
            {
                result = Random.value * 0.5f + 0.5f;
            }
            else
            {
                result = -1;
            }
        }
        else if (distance > 5)
        {
            if (Random.value > 0.25f)
            {
                result = -1;
            }
            else
            {
                result = Random.value * 0.5f;
            }
        }
        else
        {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Returns the angle at point av between the directions to the passer and to the teammate, in
    /// degrees and folded into 0–180.
    /// </summary>
    float AbsAngle(Vector3 av)
    {
        Vector3 thisPos = player.thisTransform.position.FloorPosition();
        Vector3 teammatePos = player.teammatePlayer.thisTransform.position.FloorPosition();
        Vector3 vA = thisPos - av;
        Vector3 vB = teammatePos - av;
        float angleA = Mathf.Atan2(vA.z, vA.x);
        float angleb = Mathf.Atan2(vB.z, vB.x);
        float result = angleA - angleb;
        // Converts radians to degrees; a raw difference of 300° folds to 60°.
        result *= 57.29578f;
        result = Mathf.Abs(result);

        result = result > 180 ? 360 - result : result;

        return result;
    }
}
