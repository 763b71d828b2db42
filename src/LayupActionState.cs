/*
 * Drives one layup attempt of 1.2 seconds as a state of the player's action state machine.
 * DoBeforeEntering picks one of five random layup animations and a matching release point, and Act
 * moves the player toward the basket floor spot each frame. Before the ball leaves the hand, a
 * button release can turn the attempt into a pump fake. At the release point, the make-or-miss
 * outcome is rolled against contest values from the direct opponent and that opponent's teammate.
 * When the time runs out, the player is put back on the floor and returned to the main action
 * state.
 */
using UnityEngine;


public class LayupActionState
    : FSMState
{
    public PlayerController player;

    float duration;
    float elapsed;
    bool isReleased;
    Vector3 originalPosition;
    Vector3 targetPosition;
    int layupId;
    float releaseTime;

    float jumpHeight;

    public LayupActionState(int id)
    : base(id)
    {

    }

    public override void DoBeforeEntering()
    {
        // config
        jumpHeight = BSGameplaySettings.layup_height;

        elapsed = 0;
        duration = 1.2f;
        Vector3 basketPosition = player.basketController.fixedBasketPosition;

        player.ball.currentStatusID = BallController.StatusID.Layup;

        originalPosition = player.thisTransform.position;
        targetPosition = basketPosition;
        // The target is flattened to the floor, so height during the move comes only from the
        // CLerp jump term.
        targetPosition.y = 0;

        isStarted = false;
        isReleased = false;

        // Random.Range with int arguments excludes the upper bound, so layupId is 1 to 5 and every
        // case below is reachable.
        layupId = Random.Range(1, 6);

        switch (layupId)
        {
            case 1:
                // releaseTime is a fraction of duration, not seconds; for example, 0.4 means
                // release at 0.48 s of the 1.2 s layup.
                releaseTime = 0.4f;
                break;
            case 2:
                releaseTime = 0.35f;
                break;
            case 3:
                releaseTime = 0.3f;
                break;
            case 4:
                releaseTime = 0.3f;
                break;
            case 5:
                releaseTime = 0.6f;
                break;
        }
        player.animatorController.LaunchLayup(layupId);

        BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_squeak, 0.75f);
        player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
    }

    bool isStarted;
    InControl.InputDevice inputDevice;
    public override void Act(float deltaTime)
    {
        Vector3 thisPosition = player.thisTransform.position;
        if (elapsed < duration)
        {
            elapsed += deltaTime;
            // After 0.2 s the layup is committed: ball handling stops and the pump-fake escape
            // below is no longer possible.
            if (!isStarted && elapsed >= 0.2f)
            {
                isStarted = true;
                player.animatorController.isBallHandle = false;
            }
            Vector3 lookTarget = player.basketController.fixedBasketPosition.FloorPosition();

            inputDevice = InControl.InputManager.ActiveDevice;
            if (Input.GetKeyUp(KeyCode.J) || inputDevice.Action1.WasReleased)
            {
                if (!isStarted)
                {
                    // Only the human-controlled player can cancel into a pump fake; the position
                    // is reset because CLerp may already have moved the player.
                    if (player.mainActionStatedID == PlayerController.ActionStateID.Control)
                    {
                        player.ChangeActionState(PlayerController.ActionStateID.PumpFake);
                        player.thisTransform.position = originalPosition;
                        return;
                    }
                }
            }

            thisPosition = ExtensionMethods.CLerp(originalPosition, targetPosition, jumpHeight, elapsed / duration);
            player.thisTransform.position = thisPosition;
            player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation, player.thisTransform.position.LookRotationY(lookTarget), deltaTime * 10);

            // The release block runs once per entry, at the first frame whose progress reaches
            // releaseTime.
            if (!isReleased && elapsed / duration >= releaseTime)
            {
                isReleased = true;

                // If the ball status changed since entering, no shot is made, but hasBall is still
                // cleared below.
                if (player.ball.currentStatusID == BallController.StatusID.Layup)
                {
                    // defender contest
                    float defended = 0;

                    // opponnent
                    float distance = player.situation.distanceFromMatchup.GetValue();
                    // Contest grows linearly as the defender closes within 3 units. For example,
                    // distance 1.5 gives 0.5, times threat 0.8 and handicap 1 gives 0.4, which is
                    // halved to 0.2 when the defender is not blocking.
                    if (distance < 3)
                    {
                        distance = (3 - distance) / 3;
                        distance *= player.situation.basketMatchupThreat.GetValue();
                        distance *= player.matchupPlayer.tendency.GetContestLayupHandicap();
                        if (!player.matchupPlayer.IsCurrentState(PlayerController.ActionStateID.Blocking))
                        {
                            distance *= 0.5f;
                        }
                        defended = distance;
                    }

                    // teammate
                    float defendedByTeammate = 0;
                    float distanceT = player.situation.distanceFromMatchupTeammate.GetValue();
                    if (distanceT < 3)
                    {
                        distanceT = (3 - distanceT) / 3;
                        distanceT *= player.situation.basketMatchupTeammateThreat.GetValue();
                        distanceT *= player.matchupPlayer.teammatePlayer.tendency.GetContestLayupHandicap();
                        if (!player.matchupPlayer.teammatePlayer.IsCurrentState(PlayerController.ActionStateID.Blocking))
                        {
                            distanceT *= 0.5f;
                        }
                        defendedByTeammate = distanceT;
                    }

                    float random = Random.value;
                    float randomT = Random.value;
                    // Each contest is rolled independently, so both defenders must be beaten; with
                    // contests 0.2 and 0.1 the make chance is about 0.8 × 0.9 = 0.72.
                    bool willScore = (random > defended) && (randomT > defendedByTeammate);

                    if (willScore)
                    {
                        player.ball.Shot(player, 1, 1);
                    }
                    else
                    {
                        player.ball.Shot(player, 1, 1, false);
                    }

                }

                player.animatorController.hasBall = false;
            }
        }
        else
        {
            // On landing the height is zeroed and control returns to whichever main state, Control
            // or otherwise, the player runs under.
            player.animatorController.isGrounded = true;
            thisPosition.y = 0;
            player.thisTransform.position = thisPosition;
            player.ChangeActionState(player.mainActionStatedID);
        }

    }
}
