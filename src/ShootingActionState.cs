/*
 * Runs a one-second jump shot. Entry rolls a per-shot timing error, starts the shot animation and
 * shows the release indicator. Each frame, Act moves the player along the jump, faces the basket
 * and updates the indicator, then decides when Shoot fires. The release is set by button for the
 * human player, or by a timer for auto release and AutoControl, and is forced at 75% of the jump.
 * Shoot turns the release timing, accuracy and tendency into a make-or-miss roll and hands it to
 * the ball. Leaving the state hides the indicator and resets the shot animation.
 */
using UnityEngine;

public class ShootingActionState
    : FSMState
{
    public PlayerController player;

    public float duration;
    public float elapsed;
    bool willRelease;
    bool isReleased;

    Vector3 originalPosition;
    Vector3 targetPosition;

    InControl.InputDevice inputDevice;

    float jumpHeight;

    public ShootingActionState(int id)
    : base(id)
    {

    }

    bool isStarted;
    float randomError;
    public override void DoBeforeEntering()
    {
        // The error is uniform in ±autoReleaseError/2, then widened by up to double for low shoot
        // ratings and clamped to ±0.25. For example, error 0.2 with shoot 0.5 gives ±0.15.
        randomError = Random.value * BSGameplaySettings.autoReleaseError - BSGameplaySettings.autoReleaseError / 2;

        float distance = 1;
        randomError *= distance + distance * (1 - player.rating.shoot.GetValue());

        randomError = randomError < -0.25f ? -0.25f : randomError;
        randomError = randomError > 0.25f ? 0.25f : randomError;

        jumpHeight = 1;

        isStarted = false;

        elapsed = 0;
        duration = 1;

        player.animatorController.LaunchShot(player.isLefty);
        player.ball.currentStatusID = BallController.StatusID.Shooting;

        originalPosition = player.thisTransform.position;
        targetPosition = player.thisTransform.position + ExtensionMethods.Norm(player.moveDirection);

        Vector3 lookTarget = player.basketController.fixedBasketPosition.FloorPosition();
        Vector3 direction = lookTarget - player.thisTransform.position.FloorPosition();
        // jumpHeight is 1 here, so direction stays a unit vector; forwardSpeed becomes the move
        // input's component toward the basket, read before moveDirection is cleared.
        direction = direction.normalized * jumpHeight;

        float forwardMotion = Vector3.Dot(player.moveDirection, direction);
        player.animatorController.forwardSpeed = forwardMotion;

        player.moveDirection = Vector3.zero;

        willRelease = false;
        isReleased = false;

        BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_squeak, 0.5f);
        player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);

        player.playerIndicator.ShowReleaseIndicator();
    }
    public override void DoBeforeLeaving()
    {
        player.playerIndicator.FadeOutReleaseIndicator();
        player.animatorController.ResetShot();
    }

    void Shoot(bool willBasket = true)
    {
        float progress = elapsed / duration;
        bool early = true;
        float jumpProgress = 0f;
        if (progress > 0.5f)
        {
            early = false;
            // jumpProgress is a triangle peaking at 1 at mid-jump: progress 0.6 gives 0.8 and 0.3
            // gives 0.6.
            jumpProgress = 1 - (progress - 0.5f) * 2;
        }
        else
        {
            jumpProgress = progress * 2;
        }

        // Any release scoring 0.75 or less, meaning outside progress 0.375–0.625, gets a flat 0.25
        // factor instead of a sliding penalty.
        if (jumpProgress <= 0.75f)
        {
            jumpProgress = 0.25f;
        }

        float requiredJumpMod = player.GetAccuracy(0);

        float targetJumpMod = Random.value;

        float tendencyMod = player.tendency.GetShootHandicap();

        // The make chance is the product of the three factors; for example, jumpProgress 0.8,
        // accuracy 0.7 and tendency 1 give 0.56.
        willBasket = targetJumpMod <= jumpProgress * requiredJumpMod * tendencyMod;

        if (BSDebugger.instance.isShootUI)
        {
            string earlyLatemessage = string.Empty;
            string jumpType = early ? "EARLY" : "LATE";
            earlyLatemessage += "\n" + jumpType + " " + jumpProgress + " released";
            string willBasketText = willBasket ? "SHOOT" : "MISS";
            earlyLatemessage += "\n" + willBasketText + " " + (1f - requiredJumpMod) + " req release";

            if (BSGameplaySettings.isAutoRelease)
            {
                earlyLatemessage += "\n ERROR:" + BSGameplaySettings.autoReleaseError * 100 + " RANDOM:" + randomError;
            }

            BSDebugger.instance.shotInfo += earlyLatemessage;
        }

        isReleased = true;
        player.animatorController.ReleaseShot();

        float distance = player.GetDistanceFromBasket();
        float multiplier = player.IsElectrified() ? 1.5f : 1;
        // Both arguments grow with distance; at 6 units they are 1.6 and 1.06, and electrified
        // raises the first to 2.1.
        player.ball.Shot(player, multiplier + distance / 10, 1 + distance / 100, willBasket);
    }

    public override void Act(float deltaTime)
    {
        Vector3 thisPosition = player.thisTransform.position;
        InControl.InputDevice inputDevice = InControl.InputManager.ActiveDevice;
        if (elapsed < duration)
        {
            elapsed += deltaTime;
            // After 0.2 s the shot is committed and the ball is told the shot has started; before
            // that a button release becomes a pump fake.
            if (!isStarted && elapsed >= 0.2f)
            {
                isStarted = true;
                player.animatorController.isBallHandle = false;
                player.ball.OnShootEnter(player);
            }

            if (Input.GetKeyUp(KeyCode.J) || inputDevice.Action1.WasReleased)
            {
                if (!isStarted)
                {
                    if (player.mainActionStatedID == PlayerController.ActionStateID.Control)
                    {
                        player.ChangeActionState(PlayerController.ActionStateID.PumpFake);
                        player.thisTransform.position = originalPosition;
                        return;
                    }
                }
            }

            thisPosition = ExtensionMethods.CLerp(originalPosition, targetPosition, jumpHeight, elapsed / duration);
            thisPosition = player.LimitBounds(thisPosition);
            player.thisTransform.position = thisPosition;

            Vector3 lookTarget = player.basketController.fixedBasketPosition.FloorPosition();
            player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation,
                player.thisTransform.position.LookRotationY(lookTarget),
                deltaTime * 7.5f);

            if (!isReleased)
            {
                float peakProgress = elapsed / duration;
                peakProgress *= 2;
                // peakProgress rises 0→1 to the jump peak and falls back, matching the
                // jumpProgress curve Shoot scores.
                peakProgress = peakProgress > 1 ? 2 - peakProgress : peakProgress;

                player.playerIndicator.UpdateReleaseIndicator(peakProgress);

                // show debug info
                if (BSDebugger.instance.isShootUI)
                {
                    string peakText = "\n" + peakProgress + " peak of jump";
                    BSDebugger.instance.shotInfo = peakText;
                }

                // isReleased and this ball-status check stop Shoot from firing more than once.
                if (player.ball.currentStatusID == BallController.StatusID.Shooting)
                {
                    if (BSGameplaySettings.isAutoRelease)
                    {
                        // Auto release latches at mid-jump shifted by the rolled error, for
                        // example at 0.4 with error -0.1.
                        if (elapsed / duration >= 0.5f + randomError)
                        {
                            willRelease = true;
                        }

                        if ((elapsed / duration >= 0.25f && willRelease)
                           || elapsed / duration >= 0.75f)
                        {
                            Shoot();
                        }
                    }
                    else
                    {
                        // A release between 0.2 and 0.25 progress is latched and fires at 0.25,
                        // the earliest allowed shot.
                        if (Input.GetKeyUp(KeyCode.J) || inputDevice.Action1.WasReleased)
                        {
                            if (player.mainActionStatedID == PlayerController.ActionStateID.Control)
                            {
                                willRelease = true;
                            }
                        }


                        if (player.mainActionStatedID == PlayerController.ActionStateID.AutoControl && elapsed / duration >= 0.5f + randomError)
                        {
                            // auto release
                            willRelease = true;
                        }

                        if ((elapsed / duration >= 0.25f && willRelease)
                           || elapsed / duration >= 0.75f)
                        {
                            Shoot();
                        }
                    }
                }
            }
        }
        else
        {
            thisPosition.y = 0;
            player.thisTransform.position = thisPosition;
            player.ChangeActionState(player.mainActionStatedID);
            player.animatorController.isGrounded = true;
        }

    }
}
