/*
 * Moves a basketball along timed flights and resolves what happens when each flight ends. Launch
 * methods such as Pass, AlleyPass, Shot, Blocked, Stolen and Jumpball set originalPosition,
 * targetPosition, duration, lob and currentStatusID and reset elapsed. LateUpdate then advances
 * elapsed every frame and branches on the status. A held ball follows the owner's hand. A flight
 * moves between the two path ends. At the end of a flight the ball is caught, scores, misses, or
 * starts its next, smaller bounce. Game events go out through private delegates behind explicit
 * event accessors, and teamID, set by Grabbed to the holder's courtBasketID, decides between
 * rebounds and turnovers and sets the side signs for drops and rebounds.
 */
using System;
using UnityEngine;

public class BallController : MonoBehaviour
{
    /// <summary>
    /// Home and Away carry the values +1 and -1. The class assigns only NullPossessionID, in
    /// PrepJumpBall.
    /// </summary>
    public enum PossessionID
    {
        NullPossessionID,
        Home = 1,
        Away = -1
    }

    /// <summary>
    /// Chooses the LateUpdate branch. Handled, Shooting and Layup pin the ball to the owner's hand,
    /// and Dunking pins it to the dunk point. Passed and AlleyPassed fly toward the receiver, and
    /// Shot resolves a make or miss when its flight ends. Every other status flies and then keeps
    /// bouncing.
    /// </summary>
    public enum StatusID
    {
        NullStateID,
        LooseBall,
        DeadBall,
        Handled,
        Shot,
        Dunking,
        Shooting,
        Passed,
        Jumpball,
        Inbound,
        InboundReady,
        MissedShot,
        AlleyPassed,
        Layup
    }

    /// <summary>
    /// Each event forwards add and remove to a private delegate field. The class invokes those
    /// fields directly with no null check, so a handler must be attached before the event is
    /// raised.
    /// </summary>
    public event Action<PlayerController> OnReadyForInbound
    {
        add
        {
            this.onReadyForInbound += value;
        }
        remove
        {
            this.onReadyForInbound -= value;
        }
    }

    /// <summary>
    /// Raised from Grabbed when teamID is set, the ball has no owner and the status is not Inbound.
    /// </summary>
    public event Action<PlayerController> OnRebound
    {
        add
        {
            this.onRebound += value;
        }
        remove
        {
            this.onRebound -= value;
        }
    }

    /// <summary>
    /// Raised from Grabbed with the player stored by Stolen, but only when the other side gains the
    /// ball.
    /// </summary>
    public event Action<PlayerController> OnSteal
    {
        add
        {
            this.onSteal += value;
        }
        remove
        {
            this.onSteal -= value;
        }
    }

    /// <summary>
    /// Raised at the start of Blocked with the blocker, before any ball state changes.
    /// </summary>
    public event Action<PlayerController> OnBlock
    {
        add
        {
            this.onBlock += value;
        }
        remove
        {
            this.onBlock -= value;
        }
    }

    /// <summary>
    /// Raised from Shot when range is below GetThreePointRange, dunks included.
    /// </summary>
    public event Action<PlayerController> OnAttemptTwo
    {
        add
        {
            this.onAttemptTwo += value;
        }
        remove
        {
            this.onAttemptTwo -= value;
        }
    }

    /// <summary>
    /// Raised from Shot when range reaches GetThreePointRange, including shots that get the too-far
    /// commentary.
    /// </summary>
    public event Action<PlayerController> OnAttemptThree
    {
        add
        {
            this.onAttemptThree += value;
        }
        remove
        {
            this.onAttemptThree -= value;
        }
    }

    /// <summary>
    /// Raised when a made shot lands that is neither a three nor a dunk.
    /// </summary>
    public event Action<PlayerController> OnScoreTwo
    {
        add
        {
            this.onScoreTwo += value;
        }
        remove
        {
            this.onScoreTwo -= value;
        }
    }

    /// <summary>
    /// Raised when a made shot lands, if the range still reaches GetThreePointRange measured from
    /// the release point.
    /// </summary>
    public event Action<PlayerController> OnScoreThree
    {
        add
        {
            this.onScoreThree += value;
        }
        remove
        {
            this.onScoreThree -= value;
        }
    }

    /// <summary>
    /// Raised only through OnDunkEnter.
    /// </summary>
    public event Action<PlayerController> OnDunking
    {
        add
        {
            this.onDunking += value;
        }
        remove
        {
            this.onDunking -= value;
        }
    }

    /// <summary>
    /// Raised only through OnShootEnter.
    /// </summary>
    public event Action<PlayerController> OnShooting
    {
        add
        {
            this.onShooting += value;
        }
        remove
        {
            this.onShooting -= value;
        }
    }

    /// <summary>
    /// Raised right after gameManager.DunkSuccess when a made dunk lands.
    /// </summary>
    public event Action<PlayerController> OnDunkSuccess
    {
        add
        {
            this.onDunkSuccess += value;
        }
        remove
        {
            this.onDunkSuccess -= value;
        }
    }

    /// <summary>
    /// Raised with the shooter's teammate when a made shot lands while timeRemainingForAssist is
    /// still positive.
    /// </summary>
    public event Action<PlayerController> OnAssist
    {
        add
        {
            this.onAssist += value;
        }
        remove
        {
            this.onAssist -= value;
        }
    }

    /// <summary>
    /// Raised with interceptedPasser if one is set, otherwise with the previous owner.
    /// </summary>
    public event Action<PlayerController> OnTurnover
    {
        add
        {
            this.onTurnover += value;
        }
        remove
        {
            this.onTurnover -= value;
        }
    }

    public event Action<PlayerController> OnJumpballTip
    {
        add
        {
            this.onJumpballTip += value;
        }
        remove
        {
            this.onJumpballTip -= value;
        }
    }

    /// <summary>
    /// Raised when a shot flight ends without willBasket.
    /// </summary>
    public event Action<PlayerController> OnShotMissed
    {
        add
        {
            this.onShotMissed += value;
        }
        remove
        {
            this.onShotMissed -= value;
        }
    }

    /// <summary>
    /// Forwards the player to onDunking subscribers without changing any ball state.
    /// </summary>
    public void OnDunkEnter(PlayerController player)
    {
        this.onDunking(player);
    }

    public void OnShootEnter(PlayerController player)
    {
        this.onShooting(player);
    }

    public Vector3 position
    {
        get
        {
            return this.thisTransform.position;
        }
        set
        {
            this.thisTransform.position = value;
        }
    }

    public Vector3 floorPosition
    {
        get
        {
            return this.thisTransform.position.FloorPosition();
        }
    }

    /// <summary>
    /// Caches the transform and collapses the path to the start position. 0.174 becomes ballRadius,
    /// the height used for grounded targets and for rim offsets.
    /// </summary>
    private void Awake()
    {
        this.ballRadius = 0.174f;
        this.duration = 1f;
        this.thisTransform = base.transform;
        this.originalPosition = this.thisTransform.position;
        this.targetPosition = this.originalPosition;
        this.willBasket = false;
        this.rotationEulerAngle = Vector3.zero;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Takes the first BallObjectHolder on go or its children and copies its three references. go
    /// must contain one, and BallLightning needs all three references to be set.
    /// </summary>
    public void LoadBallObjectHolder(GameObject go)
    {
        BallObjectHolder holder = go.GetComponentInChildren<BallObjectHolder>();
        this.ballMesh = holder.ballMesh;
        this.ballOrbParticle = holder.ballOrbParticle;
        this.lightningParticle = holder.lightningParticle;
    }

    /// <summary>
    /// Creates the new surface before removing the old one. Only child 0 is destroyed, so the
    /// surface is expected to be the ball's only child. Destroy is deferred to the end of the
    /// frame, so the new surface becomes child 0 by the next call.
    /// </summary>
    public void ChangeBallSurface(GameObject ballSurfacePrefab)
    {
        GameObject ballSurface = UnityEngine.Object.Instantiate<GameObject>(ballSurfacePrefab);
        if (base.transform.childCount > 0)
        {
            UnityEngine.Object.Destroy(base.transform.GetChild(0).gameObject);
        }
        // Assigning parent keeps the world pose, so the local position, scale and rotation are
        // reset right after.
        ballSurface.transform.parent = base.transform;
        ballSurface.transform.localPosition = Vector3.zero;
        ballSurface.transform.localScale = Vector3.one;
        ballSurface.transform.rotation = Quaternion.identity;
        this.LoadBallObjectHolder(ballSurface);
    }

    /// <summary>
    /// Collapses the path to one point. It neither moves the transform nor resets elapsed.
    /// </summary>
    public void ChangePosition(Vector3 newPos)
    {
        this.originalPosition = newPos;
        this.targetPosition = newPos;
    }

    /// <summary>
    /// Clears ownership and sets teamID to 0, so the first Grabbed after the tip raises no rebound
    /// or turnover. Only the path ends move to jumpBallPosition, not the transform.
    /// </summary>
    public void PrepJumpBall()
    {
        this.teamID = 0;
        this.currentStatusID = BallController.StatusID.DeadBall;
        this.currentPossessionID = BallController.PossessionID.NullPossessionID;
        this.ownerPlayer = null;
        this.ChangePosition(this.jumpBallPosition);
    }

    /// <summary>
    /// On hides the mesh and plays both particle effects. Off shows the mesh and stops the
    /// particles but leaves their objects active.
    /// </summary>
    private void BallLightning(bool isOn)
    {
        if (isOn)
        {
            this.ballMesh.SetActive(false);
            this.lightningParticle.gameObject.SetActive(true);
            this.ballOrbParticle.gameObject.SetActive(true);
            this.lightningParticle.Play();
            this.ballOrbParticle.Play();
        }
        else
        {
            this.ballMesh.SetActive(true);
            this.lightningParticle.Stop();
            this.ballOrbParticle.Stop();
        }
    }

    /// <summary>
    /// Changes the effect only when the owner's team momentum level changes. Level 2 or above turns
    /// it on. With no owner it turns off once and the level resets to 0, so a later owner at level
    /// 2 switches it on again.
    /// </summary>
    private void UpdateElectrified()
    {
        if (this.ownerPlayer != null)
        {
            int teamMomentumLevel = this.ownerPlayer.GetTeamMomentumLevel();
            if (teamMomentumLevel != this.electrifiedLevel)
            {
                this.electrifiedLevel = teamMomentumLevel;
                if (this.electrifiedLevel >= 2)
                {
                    this.BallLightning(true);
                }
                else
                {
                    this.BallLightning(false);
                }
            }
        }
        else if (this.electrifiedLevel != 0)
        {
            this.BallLightning(false);
            this.electrifiedLevel = 0;
        }
    }

    private void LateUpdate()
    {
        // Spin from rotationEulerAngle is applied every frame in world space. Spin, Blocked,
        // Fumble and Jumpball set it, and each bounce damps it.
        this.thisTransform.Rotate(this.rotationEulerAngle, Space.World);
        this.UpdateElectrified();
        Vector3 nextPosition = this.originalPosition;
        float deltaTime = Time.deltaTime;
        // The assist window counts down under every status and can end slightly below zero.
        if (this.timeRemainingForAssist > 0f)
        {
            this.timeRemainingForAssist -= deltaTime;
        }
        // A held ball snaps to the hand. Both path ends follow it, so any flight launched next
        // starts from the hand. With no owner the ball stays where it is.
        if (this.currentStatusID == BallController.StatusID.Handled || this.currentStatusID == BallController.StatusID.Shooting || this.currentStatusID == BallController.StatusID.Layup)
        {
            if (this.ownerPlayer != null)
            {
                this.thisTransform.position = this.ownerPlayer.handPosition;
            }
            this.originalPosition = this.thisTransform.position;
            this.ChangePosition(this.thisTransform.position);
        }
        else if (this.currentStatusID == BallController.StatusID.Dunking)
        {
            // Dunking is set right after an alley catch, where Grabbed has just made the receiver
            // the owner.
            this.thisTransform.position = this.ownerPlayer.dunkBallPosition;
            this.originalPosition = this.thisTransform.position;
            this.ChangePosition(this.thisTransform.position);
        }
        else if (this.currentStatusID == BallController.StatusID.Passed || this.currentStatusID == BallController.StatusID.AlleyPassed)
        {
            // During a pass ownerPlayer is still the thrower, so the receiver is
            // ownerPlayer.teammatePlayer. The receiver is re-aimed every frame.
            if (this.elapsed < this.duration)
            {
                this.elapsed += deltaTime;
                Vector3 aimOffset = Vector3.zero;
                Vector3 aimPosition = this.targetPosition;
                if (this.willFumble)
                {
                    // A fumbled pass blends its aim from the throw target at t=0 to a point 2
                    // units above the receiver's body at t=1.
                    aimOffset += Vector3.up * 2f;
                    aimPosition = Vector3.Lerp(this.targetPosition, this.ownerPlayer.teammatePlayer.position + aimOffset, this.elapsed / this.duration);
                }
                else if (this.ownerPlayer.teammatePlayer.fsmAction.CurrentStateID == (int)PlayerController.ActionStateID.Dunk)
                {
                    // For a dunking receiver the aim slides from the throw target to the hand,
                    // with a lift that shrinks from 3 to 0. At half the flight the lift is 1.5 and
                    // the blend is 0.5.
                    aimOffset += Vector3.up * ((1f - this.elapsed / this.duration) * 3f);
                    aimPosition = Vector3.Lerp(this.targetPosition, this.ownerPlayer.teammatePlayer.handPosition + aimOffset, this.elapsed / this.duration);
                }
                else
                {
                    aimPosition = this.ownerPlayer.teammatePlayer.handPosition + aimOffset;
                }
                // A lob of zero or more arcs through CLerp. A negative lob makes a bounce pass.
                if (this.lob >= 0f)
                {
                    nextPosition = this.originalPosition.CLerp(aimPosition, this.lob, this.elapsed / this.duration);
                }
                else
                {
                    // Bounce pass: two straight legs meet on the floor halfway, at ballRadius
                    // height. At t=0.25 leg one is half done, and at t=0.75 leg two is half done.
                    Vector3 bounceMidpoint = this.originalPosition + (aimPosition - this.originalPosition) * 0.5f;
                    bounceMidpoint.y = this.ballRadius;
                    float t = this.elapsed / this.duration;
                    if (t < 0.5f)
                    {
                        t *= 2f;
                        nextPosition = Vector3.Lerp(this.originalPosition, bounceMidpoint, t);
                    }
                    else
                    {
                        t = (t - 0.5f) * 2f;
                        nextPosition = Vector3.Lerp(bounceMidpoint, aimPosition, t);
                    }
                }
                this.thisTransform.position = nextPosition;
            }
            else
            {
                // The flight is over. elapsed goes back to 0 so the next flight starts fresh.
                this.elapsed = 0f;
                if (this.willFumble)
                {
                    // The receiver is knocked back with power 0.25 and no direction. For an alley
                    // pass it gets power 1 along the floor direction from passer to receiver. Then
                    // the ball comes loose.
                    float knockbackPower = 0.25f;
                    Vector3 knockbackDirection = Vector3.zero;
                    if (this.currentStatusID == BallController.StatusID.AlleyPassed)
                    {
                        knockbackDirection = this.ownerPlayer.teammatePlayer.thisTransform.position.FloorPosition() - this.ownerPlayer.thisTransform.position.FloorPosition();
                        knockbackDirection.Normalize();
                        knockbackPower = 1f;
                    }
                    this.ownerPlayer.teammatePlayer.moveDirection = knockbackDirection;
                    this.ownerPlayer.teammatePlayer.knockback = knockbackPower;
                    this.ownerPlayer.teammatePlayer.ChangeActionState(PlayerController.ActionStateID.Knockback);
                    this.Fumble();
                }
                else
                {
                    // Grabbed makes the receiver the owner and sets Handled. An alley catch keeps
                    // AlleyPassed, which is turned into Dunking here.
                    this.Grabbed(this.ownerPlayer.teammatePlayer, false);
                    if (this.currentStatusID == BallController.StatusID.AlleyPassed)
                    {
                        this.currentStatusID = BallController.StatusID.Dunking;
                    }
                    else
                    {
                        // ownerPlayer is now the receiver, because Grabbed reassigned it, so this
                        // returns the receiver to its main action state.
                        this.ownerPlayer.ChangeActionState(this.ownerPlayer.mainActionStatedID);
                    }
                }
            }
        }
        else if (this.elapsed < this.duration)
        {
            // Any other status with time left flies along the current path. Shots can take one of
            // three detours on the way.
            this.elapsed += deltaTime;
            // A jump ball turns loose halfway through, 1 s into the 2 s set by Jumpball.
            if (this.currentStatusID == BallController.StatusID.Jumpball && this.GetElapsedDurationPercent() >= 0.5f)
            {
                this.currentStatusID = BallController.StatusID.LooseBall;
            }
            if (this.isBank && this.currentStatusID == BallController.StatusID.Shot)
            {
                // Bank shot: the ball reaches bankPosition at duration minus 0.15, then takes the
                // final 0.15 s with zero lob into the basket. With duration 1.15 the board is hit
                // at 1.0 s.
                float boardTime = this.duration - 0.15f;
                if (this.elapsed < boardTime)
                {
                    nextPosition = this.originalPosition.CLerp(this.bankPosition, this.lob, this.elapsed / boardTime);
                }
                else
                {
                    nextPosition = this.bankPosition.CLerp(this.targetPosition, 0f, (this.elapsed - boardTime) / 0.15f);
                }
            }
            else if (this.isLucky && this.currentStatusID == BallController.StatusID.Shot)
            {
                // Rolling make: the ball reaches luckyPosition, offset from the target by
                // ballRadius out and up, at duration minus 0.6. It then takes the final 0.6 s with
                // lob 0.5 into the target.
                float rimTime = this.duration - 0.6f;
                if (this.elapsed < rimTime)
                {
                    nextPosition = this.originalPosition.CLerp(this.luckyPosition, this.lob, this.elapsed / rimTime);
                }
                else
                {
                    nextPosition = this.luckyPosition.CLerp(this.targetPosition, 0.5f, (this.elapsed - rimTime) / 0.6f);
                }
            }
            else if (this.isBounce && this.currentStatusID == BallController.StatusID.Shot)
            {
                // Same timing for a miss, but the detour point is offset from fixedBasketPosition
                // rather than from the shot target.
                float rimTime = this.duration - 0.6f;
                if (this.elapsed < rimTime)
                {
                    nextPosition = this.originalPosition.CLerp(this.bouncePosition, this.lob, this.elapsed / rimTime);
                }
                else
                {
                    nextPosition = this.bouncePosition.CLerp(this.targetPosition, 0.5f, (this.elapsed - rimTime) / 0.6f);
                }
            }
            else
            {
                nextPosition = this.originalPosition.CLerp(this.targetPosition, this.lob, this.elapsed / this.duration);
            }
            // Clamps to the court. Dead balls, inbounds and shots get 1 extra unit on each side.
            nextPosition = this.CheckBounds(nextPosition);
            this.thisTransform.position = nextPosition;
        }
        else if (this.currentStatusID == BallController.StatusID.Shot)
        {
            if (this.willBasket)
            {
                // The release point is recorded as the shot location. originalPosition is
                // overwritten further down, so this must come first.
                this.ownerPlayer.statsTracker.AddShotLocation(this.originalPosition, true);
                if (this.timeRemainingForAssist > 0f)
                {
                    this.onAssist(this.ownerPlayer.teammatePlayer);
                }
                // Range is tested before isDunk, so isDunk only picks between a dunk success and a
                // two. GetThreePointRange still reads the release point here.
                if (this.range >= this.GetThreePointRange())
                {
                    this.onScoreThree(this.ownerPlayer);
                }
                else if (this.isDunk)
                {
                    this.gameManager.DunkSuccess();
                    this.onDunkSuccess(this.ownerPlayer);
                }
                else
                {
                    this.onScoreTwo(this.ownerPlayer);
                }
                BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Crowd_cheer, 1f, false);
                this.willBasket = false;
                this.currentStatusID = BallController.StatusID.DeadBall;
                // The drop starts from the basket and lands on the floor up to 1 unit in x toward
                // teamID's sign, and up to 1 unit in either direction in z.
                this.originalPosition = this.thisTransform.position;
                Vector3 dropOffset;
                dropOffset = new Vector3();
                dropOffset.x = UnityEngine.Random.value * 1f * this.teamID;
                dropOffset.z = UnityEngine.Random.value * 1f;
                if (UnityEngine.Random.value > 0.5f)
                {
                    dropOffset.z *= -1f;
                }
                this.targetPosition.x = this.targetPosition.x + dropOffset.x;
                this.targetPosition.z = this.targetPosition.z + dropOffset.z;
                this.targetPosition.y = this.ballRadius;
                this.elapsed = 0f;
                // A dunk drops in 0.25 s with no arc and lands 0.5 further along x by teamID. A
                // jump shot drops over 0.75 s. When the drop ends, nextLob becomes lob and is
                // halved, so the first bounce has lob 2 after a dunk or 1 after a jump shot.
                if (this.isDunk)
                {
                    this.duration = 0.25f;
                    this.lob = 0f;
                    this.nextLob = 4f;
                    this.targetPosition.x += this.teamID * 0.5f;
                }
                else
                {
                    this.duration = 0.75f;
                    this.lob = 0.25f;
                    this.nextLob = 2f;
                }
                if (!this.isDunk)
                {
                    this.targetBasketController.Shoot();
                }
                else
                {
                    this.targetBasketController.Dunked();
                }
                // In isBeckMode play continues with a loose ball. Otherwise teamID flips to minus
                // the shooter's courtBasketID and the inbound listeners receive the shooter.
                if (BSDebugger.instance.isBeckMode)
                {
                    this.currentStatusID = BallController.StatusID.LooseBall;
                }
                else
                {
                    this.teamID = -this.ownerPlayer.courtBasketID;
                    this.onReadyForInbound(this.ownerPlayer);
                }
            }
            else
            {
                // The miss is recorded before the ball is freed.
                this.ownerPlayer.statsTracker.AddShotLocation(this.originalPosition, false);
                this.onShotMissed(this.ownerPlayer);
                this.currentStatusID = BallController.StatusID.LooseBall;
                this.originalPosition = this.thisTransform.position;
                // The rebound lands 1 to 2.5 units from the target, in a random direction. Its x
                // part always points opposite teamID's sign, and lob is between 1.25 and 1.75.
                Vector3 reboundOffset;
                reboundOffset = new Vector3();
                Vector2 reboundDirection = UnityEngine.Random.insideUnitCircle.normalized;
                reboundDirection *= UnityEngine.Random.value * 1.5f + 1f;
                reboundOffset.x = Mathf.Abs(reboundDirection.x) * -(float)this.teamID;
                reboundOffset.z = reboundDirection.y;
                this.lob = UnityEngine.Random.value * 0.5f + 1.25f;
                // y spin is set in [-5, 5), then the whole vector is quartered, so the leftover
                // shot spin shrinks too.
                this.rotationEulerAngle.y = UnityEngine.Random.value * 10f - 5f;
                this.rotationEulerAngle *= 0.25f;
                this.targetPosition.x = this.targetPosition.x + reboundOffset.x;
                this.targetPosition.z = this.targetPosition.z + reboundOffset.z;
                // Clearing the owner makes the next Grabbed count as a rebound.
                this.ownerPlayer = null;
                this.targetPosition.y = this.ballRadius;
                this.elapsed = 0f;
                this.duration = 1f;
                this.targetBasketController.Missed();
            }
        }
        else
        {
            // A pending nextLob replaces lob once. Each landing halves lob and plays the dribble
            // sound at that volume. From nextLob 2 the lob runs 1, 0.5, 0.25, 0.125 and 0.0625,
            // then drops to 0 and the spin stops.
            if (this.nextLob > 0f)
            {
                this.lob = this.nextLob;
                this.nextLob = 0f;
            }
            if (this.lob > 0.1f)
            {
                this.lob *= 0.5f;
                if (BSSoundManager.instance != null)
                {
                    BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_dribble, this.lob, false);
                }
                this.rotationEulerAngle *= 0.25f;
            }
            else
            {
                this.lob = 0f;
                this.rotationEulerAngle = Vector3.zero;
            }
            // The previous leg is read before originalPosition is overwritten. Each new 1 s leg
            // keeps 75% of the last leg's floor travel, so 2 units becomes 1.5 and then 1.125,
            // while the target y stays as it was.
            Vector3 lastTravel = this.targetPosition - this.originalPosition;
            this.originalPosition = this.thisTransform.position;
            this.targetPosition.x = this.originalPosition.x + lastTravel.x * 0.75f;
            this.targetPosition.z = this.originalPosition.z + lastTravel.z * 0.75f;
            this.elapsed = 0f;
            this.duration = 1f;
        }
    }

    /// <summary>
    /// Spin axis is perpendicular to the floor travel from spinStart to spinEnd. backSpin swaps the
    /// ends, which reverses the axis. The size is 0.8 to 1.0 times speed in degrees per frame.
    /// Speed 0, or ends sharing x and z, gives no spin.
    /// </summary>
    private void Spin(bool backSpin = false, float speed = 20f)
    {
        speed *= 1f;
        Vector3 spinStart;
        Vector3 spinEnd;
        if (backSpin)
        {
            spinStart = this.targetPosition;
            spinEnd = this.originalPosition;
        }
        else
        {
            spinStart = this.originalPosition;
            spinEnd = this.targetPosition;
        }
        this.rotationEulerAngle.z = spinStart.x - spinEnd.x;
        this.rotationEulerAngle.y = 0f;
        this.rotationEulerAngle.x = spinEnd.z - spinStart.z;
        this.rotationEulerAngle.Normalize();
        this.rotationEulerAngle = this.rotationEulerAngle * speed * 0.8f + UnityEngine.Random.value * this.rotationEulerAngle * speed * 0.2f;
    }

    /// <summary>
    /// Both path ends sit at the current position. The 2 s flight uses lob 3 and a random spin that
    /// is mostly around x.
    /// </summary>
    public void Jumpball()
    {
        this.originalPosition = this.thisTransform.position;
        this.targetPosition = this.originalPosition;
        this.currentStatusID = BallController.StatusID.Jumpball;
        this.duration = 2f;
        this.lob = 3f;
        this.elapsed = 0f;
        this.rotationEulerAngle = new Vector3(UnityEngine.Random.value * 2f, UnityEngine.Random.value * 0.25f, UnityEngine.Random.value * 0.25f);
    }

    private Vector3 CheckBounds(Vector3 nextPosition)
    {
        // Each axis is clamped on its own and y is left untouched.
        int courtGraceZone = 0;
        if (this.currentStatusID != BallController.StatusID.DeadBall && this.currentStatusID != BallController.StatusID.Inbound && this.currentStatusID != BallController.StatusID.Shot)
        {
            courtGraceZone = 0;
        }
        else
        {
            courtGraceZone = 1;
        }
        if (nextPosition.x > BSGameplaySettings.COURT_BOUNDS_X + courtGraceZone)
        {
            nextPosition.x = BSGameplaySettings.COURT_BOUNDS_X + courtGraceZone;
        }
        else if (nextPosition.x < -BSGameplaySettings.COURT_BOUNDS_X - courtGraceZone)
        {
            nextPosition.x = -BSGameplaySettings.COURT_BOUNDS_X - courtGraceZone;
        }
        if (nextPosition.z > BSGameplaySettings.COURT_BOUNDS_Z + courtGraceZone)
        {
            nextPosition.z = BSGameplaySettings.COURT_BOUNDS_Z + courtGraceZone;
        }
        else if (nextPosition.z < -BSGameplaySettings.COURT_BOUNDS_Z - courtGraceZone)
        {
            nextPosition.z = -BSGameplaySettings.COURT_BOUNDS_Z - courtGraceZone;
        }
        return nextPosition;
    }

    /// <summary>
    /// The ball goes to a point 1 unit above the opponent, and ownerPlayer is set to that
    /// opponent's teammate. The pass code aims at ownerPlayer.teammatePlayer, so the catch lands on
    /// the opponent. No assist window opens. The passer is kept for the turnover.
    /// </summary>
    public void InterceptedPass(PlayerController player, PlayerController opponent, float _lob = 0f)
    {
        player.animatorController.hasBall = false;
        player.animatorController.isBallHandle = false;
        Vector3 catchPosition = opponent.thisTransform.position + Vector3.up;
        this.ownerPlayer = opponent.teammatePlayer;
        this.interceptedPasser = player;
        this.originalPosition = this.thisTransform.position;
        this.targetPosition = catchPosition;
        this.currentStatusID = BallController.StatusID.Passed;
        // Flight time is 0.06 s per unit of distance, so 10 units takes 0.6 s. Zero distance ends
        // the flight on the next frame.
        this.duration = Vector3.Distance(this.originalPosition, this.targetPosition) * 0.06f;
        player.statsTracker.passFailed++;
        this.lob = _lob;
        this.elapsed = 0f;
    }

    public void Pass(PlayerController player, float _lob = 0.5f, float durationMultiplier = 1f, bool _willFumble = false)
    {
        // Passing is ignored during an inbound.
        if (this.currentStatusID == BallController.StatusID.Inbound)
        {
            return;
        }
        this.willFumble = _willFumble;
        player.animatorController.hasBall = false;
        player.animatorController.isBallHandle = false;
        // The target is 1 unit above the receiver's position. LateUpdate re-aims at the hand each
        // frame.
        Vector3 catchPosition = player.teammatePlayer.thisTransform.position + Vector3.up;
        this.originalPosition = this.thisTransform.position;
        this.targetPosition = catchPosition;
        this.currentStatusID = BallController.StatusID.Passed;
        float passDistance = Vector3.Distance(this.originalPosition, this.targetPosition);
        this.duration = passDistance * 0.06f * durationMultiplier;
        // The assist window lasts the 1 s base, plus the flight, plus 1 s. A 0.6 s pass leaves 2.6
        // s, counted down in LateUpdate.
        this.timeRemainingForAssist = this.timeDurationForAssist + this.duration + 1f;
        // The pass is counted as a success when thrown, before any catch or fumble.
        player.statsTracker.passSuccess++;
        this.lob = _lob;
        this.elapsed = 0f;
        this.Spin(false, 20f);
    }

    public void AlleyPass(PlayerController player, bool _willFumble = false)
    {
        if (this.currentStatusID == BallController.StatusID.Inbound)
        {
            return;
        }
        this.willFumble = _willFumble;
        player.animatorController.hasBall = false;
        player.animatorController.isBallHandle = false;
        // The target is the midpoint between the basket and the receiver, raised to 1 unit above
        // the basket. With the basket at x 12 and the receiver at x 8, it is x 10.
        Vector3 alleyPosition = player.basketController.fixedBasketPosition - (player.basketController.fixedBasketPosition - player.teammatePlayer.thisTransform.position) * 0.5f;
        alleyPosition.y = player.basketController.fixedBasketPosition.y + 1f;
        this.originalPosition = this.thisTransform.position;
        this.targetPosition = alleyPosition;
        this.currentStatusID = BallController.StatusID.AlleyPassed;
        // An alley pass always takes 0.5 s, whatever the distance.
        this.duration = 0.5f;
        this.timeRemainingForAssist = this.timeDurationForAssist + this.duration + 1f;
        player.statsTracker.passSuccess++;
        this.lob = 0.25f;
        this.elapsed = 0f;
        this.Spin(false, 20f);
    }

    /// <summary>
    /// Three-point distance depends on the release x multiplied by teamID. It is 6 while that value
    /// is under 2 and then drops by 0.25 per unit, so 6 gives 5 and 10 gives 4. There is no lower
    /// clamp, so 14 gives 3. teamID 0 always gives 6.
    /// </summary>
    public float GetThreePointRange()
    {
        float sideX = this.originalPosition.x * this.teamID;
        float maxRange = 6f;
        float minRange = 4f;
        float threePointRange = 0f;
        if (sideX < 2f)
        {
            threePointRange = maxRange;
        }
        else
        {
            float pastTwo = sideX - 2f;
            threePointRange = maxRange - pastTwo / 8f * (maxRange - minRange);
        }
        return threePointRange;
    }

    public void Shot(PlayerController player, float _lob = 1.5f, float _duration = 1f, bool _willBasket = true, bool _isDunk = false)
    {
        BasketController basketController = player.basketController;
        this.willBasket = _willBasket;
        this.isDunk = _isDunk;
        this.targetBasketController = basketController;
        this.originalPosition = this.thisTransform.position;
        if (this.isDunk)
        {
            BSDebugger.Log("Dunk!");
        }
        else if (player.IsElectrified() && this.willBasket)
        {
            this.gameManager.cameraFollow.ChangeFocus(SimpleCameraFollow.FocusType.Shoot, 3f, player);
        }
        // A miss moves the target ballRadius sideways in a random floor direction and ballRadius
        // up.
        this.targetPosition = this.targetBasketController.basketTransform.position;
        if (!this.willBasket)
        {
            Vector3 rimOffset = UnityEngine.Random.insideUnitSphere * 0.3f;
            rimOffset.y = 0f;
            rimOffset = rimOffset.normalized * this.ballRadius;
            rimOffset.y = this.ballRadius;
            this.targetPosition += rimOffset;
        }
        // range is the straight-line distance from the release point to the target, height
        // included.
        this.range = Vector3.Distance(this.originalPosition, this.targetPosition);
        BSDebugger.Log("RANGE " + this.range);
        if (this.range >= this.GetThreePointRange())
        {
            // A three taken with x on the far side for the ring named RightRing (x ≤ 0) or
            // LeftRing (x ≥ 0) plays the too-far line but still counts as a three attempt.
            if (player.basketController.name == "RightRing" && player.transform.position.x <= 0f)
            {
                BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_toofar, 1f, false);
            }
            else if (player.basketController.name == "LeftRing" && player.transform.position.x >= 0f)
            {
                BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_toofar, 1f, false);
            }
            else
            {
                BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_3pts_attempt, 1f, false);
            }
            this.onAttemptThree(player);
        }
        else
        {
            if (!this.isDunk)
            {
                // The layup check reads the status before it is overwritten with Shot below.
                if (this.currentStatusID == BallController.StatusID.Layup)
                {
                    DarkTonic.MasterAudio.MasterAudio.PlaySound("layupshot", 1f, null, 0f, null, false, false);
                }
                else
                {
                    BSSoundManager.instance.Play(BSSoundManager.SoundClipName.Commentator_2pts_attempt, 1f, false);
                }
            }
            this.onAttemptTwo(player);
        }
        this.currentStatusID = BallController.StatusID.Shot;
        this.duration = _duration;
        this.lob = _lob;
        this.elapsed = 0f;
        // The detour flags are cleared so none carries over from the previous shot.
        this.isBank = false;
        this.isLucky = false;
        this.isBounce = false;
        // Electrified shots skip all three detours.
        if (!player.IsElectrified())
        {
            // alignment measures how well the shot lines up with the basket's x direction. A bank needs
            // alignment above 0.2 and a range under 5.5, and is more likely at odd angles or short
            // range.
            float alignment = player.courtBasketID * Vector3.Dot(Vector3.right, (this.targetPosition.FloorPosition() - this.originalPosition.FloorPosition()).normalized);
            // A bank also needs a non-dunk, a 75% roll and one of two more rolls. Made and missed
            // shots can both bank.
            if (!this.isDunk && alignment > 0.2f && this.range < 5.5f && UnityEngine.Random.value > 0.25f && (UnityEngine.Random.value > alignment || UnityEngine.Random.value * 5.5f > this.range))
            {
                this.isBank = true;
                // The board point is 1.5 radii past the basket in x by courtBasketID's sign and 3
                // radii up. Its z is the target's z, shifted by 1 minus alignment times GetPosNeg
                // of the release z.
                this.bankPosition = player.basketController.fixedBasketPosition;
                this.bankPosition.x += player.courtBasketID * this.ballRadius * 1.5f;
                this.bankPosition.y += this.ballRadius * 3f;
                float misalignment = 1f - alignment;
                this.bankPosition.z = this.targetPosition.z;
                this.bankPosition.z += misalignment * this.originalPosition.z.GetPosNeg();
                // Lowers the arc and adds 0.15 s for the final board-to-basket leg that LateUpdate
                // plays.
                this.lob -= 0.15f;
                this.duration += 0.15f;
            }
            else if (!this.isDunk && this.willBasket && UnityEngine.Random.value > 0.75f)
            {
                this.isLucky = true;
                this.luckyPosition = this.targetPosition;
                Vector3 rimOffset = UnityEngine.Random.insideUnitSphere * 0.3f;
                rimOffset.y = 0f;
                rimOffset = rimOffset.normalized * this.ballRadius;
                rimOffset.y = this.ballRadius;
                this.luckyPosition += rimOffset;
                this.duration += 0.6f;
            }
            else if (!this.willBasket && UnityEngine.Random.value > 0.75f)
            {
                this.isBounce = true;
                this.bouncePosition = player.basketController.fixedBasketPosition;
                Vector3 rimOffset = UnityEngine.Random.insideUnitSphere * 0.3f;
                rimOffset.y = 0f;
                rimOffset = rimOffset.normalized * this.ballRadius;
                rimOffset.y = this.ballRadius;
                this.bouncePosition += rimOffset;
                this.duration += 0.6f;
            }
        }
        this.Spin(true, 20f);
    }

    /// <summary>
    /// The ball can no longer score. It goes loose toward newTargetPosition at floor height, and
    /// only the y spin is replaced, with a value from 10 to 20.
    /// </summary>
    public void Blocked(PlayerController blockerPlayer, Vector3 newTargetPosition, float _lob = 1.5f, float _duration = 1f)
    {
        this.onBlock(blockerPlayer);
        this.willBasket = false;
        this.originalPosition = this.thisTransform.position;
        this.targetPosition = newTargetPosition;
        this.currentStatusID = BallController.StatusID.LooseBall;
        this.duration = _duration;
        this.lob = _lob;
        this.elapsed = 0f;
        this.targetPosition.y = this.ballRadius;
        this.rotationEulerAngle.y = UnityEngine.Random.value * 10f + 10f;
    }

    /// <summary>
    /// Stores the tapper so Grabbed can credit a steal if the other side gains the ball.
    /// ownerPlayer must be set, and it is left set, so the pickup counts as a turnover and not a
    /// rebound.
    /// </summary>
    public void Stolen(PlayerController player)
    {
        this.tappedPlayer = player;
        this.ownerPlayer.animatorController.hasBall = false;
        this.ownerPlayer.animatorController.isBallHandle = false;
        this.Fumble();
    }

    /// <summary>
    /// willFumble is cleared first so the loose flight is not fumbled again. The ball heads for a
    /// random floor point 2 to 5 units away over 1 s, with lob 1 to 1.5. ownerPlayer is kept, so a
    /// pickup raises a turnover or nothing, never a rebound.
    /// </summary>
    private void Fumble()
    {
        this.willFumble = false;
        this.originalPosition = this.thisTransform.position;
        Vector3 fumbleTarget = new Vector3(UnityEngine.Random.value * 2f - 1f, 0f, UnityEngine.Random.value * 2f - 1f);
        fumbleTarget = fumbleTarget.normalized * (2f + UnityEngine.Random.value * 3f);
        fumbleTarget = this.originalPosition + fumbleTarget;
        this.targetPosition = fumbleTarget;
        this.currentStatusID = BallController.StatusID.LooseBall;
        this.duration = 1f;
        this.lob = 1f + UnityEngine.Random.value * 0.5f;
        this.elapsed = 0f;
        this.targetPosition.y = this.ballRadius;
        this.rotationEulerAngle.y = UnityEngine.Random.value * 10f + 10f;
    }

    /// <summary>
    /// The tipper takes the ball and at once passes it with lob 1 and double flight time. That pass
    /// counts as a success and opens an assist window. The teammate's ball flag is set early, and
    /// Pass's spin is replaced by a slower one at speed 10.
    /// </summary>
    public void JumpTip(PlayerController player)
    {
        this.onJumpballTip(player);
        this.Grabbed(player, false);
        this.Pass(player, 1f, 2f, false);
        player.teammatePlayer.animatorController.hasBall = true;
        this.Spin(false, 10f);
    }

    /// <summary>
    /// Returns false only for an inbound without force. Events fire only when teamID is not 0: a
    /// rebound with no owner (not on an inbound pickup), or a turnover when the other side takes it.
    /// </summary>
    public bool Grabbed(PlayerController player, bool force = false)
    {
        if (!force && this.currentStatusID == BallController.StatusID.Inbound)
        {
            return false;
        }
        if (this.teamID != 0)
        {
            if (this.ownerPlayer == null && this.currentStatusID != BallController.StatusID.Inbound)
            {
                this.onRebound(player);
            }
            else if (player.courtBasketID != this.teamID)
            {
                if (this.tappedPlayer != null)
                {
                    this.onSteal(this.tappedPlayer);
                    this.tappedPlayer = null;
                }
                // A change of side also closes any pending assist window.
                this.timeRemainingForAssist = 0f;
                this.onTurnover(this.interceptedPasser != null ? this.interceptedPasser : this.ownerPlayer);
            }
        }
        if (this.tappedPlayer != null)
        {
            this.tappedPlayer = null;
        }
        // Cleared on every successful grab, so an intercepted passer is charged with one turnover
        // at most.
        this.interceptedPasser = null;
        this.ownerPlayer = player;
        // Keeping AlleyPassed lets LateUpdate switch it to Dunking after the catch.
        if (this.currentStatusID != BallController.StatusID.AlleyPassed)
        {
            this.currentStatusID = BallController.StatusID.Handled;
        }
        this.teamID = player.courtBasketID;
        player.canDribble = true;
        player.animatorController.hasBall = true;
        player.animatorController.isBallHandle = false;
        BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_squeak, 0.5f, false);
        // Speed 0 stops any spin.
        this.Spin(true, 0f);
        return true;
    }

    /// <summary>
    /// Fraction of the current flight done. It can pass 1 by the overshoot of the last frame, and a
    /// duration of 0 gives infinity or NaN.
    /// </summary>
    public float GetElapsedDurationPercent()
    {
        return this.elapsed / this.duration;
    }
    /// <summary>
    /// Hidden while the lightning effect is on.
    /// </summary>
    public GameObject ballMesh;

    public ParticleSystem lightningParticle;

    public ParticleSystem ballOrbParticle;
    [HideInInspector]
    public Transform thisTransform;

    private ParticleSystem lightningParticleLegacy;

    private ParticleSystem ballOrbParticleLegacy;

    public BallController.PossessionID currentPossessionID;

    public BallController.StatusID currentStatusID;
    /// <summary>
    /// End of the current flight. Between bounces only its x and z are carried forward.
    /// </summary>
    [HideInInspector]
    public Vector3 targetPosition;
    /// <summary>
    /// Start of the current flight. While the ball is held it follows the hand.
    /// </summary>
    [HideInInspector]
    public Vector3 originalPosition;

    public Vector3 jumpBallPosition = new Vector3(0f, 1.174f, 0f);

    /// <summary>
    /// Passed to CLerp for the current flight. A negative value on a pass selects the bounce-pass
    /// path.
    /// </summary>
    public float lob;

    /// <summary>
    /// Set after a made shot. It replaces lob once, before halving, when that drop ends.
    /// </summary>
    public float nextLob;

    public float duration;

    public float elapsed;

    /// <summary>
    /// Holder of the ball. During a pass or shot it stays the thrower, and it is null after a
    /// missed shot.
    /// </summary>
    public PlayerController ownerPlayer;

    /// <summary>
    /// courtBasketID of the last holder, used as a side sign in x. It is 0 after PrepJumpBall.
    /// </summary>
    public int teamID;

    public bool willBasket;

    public bool isDunk;

    /// <summary>
    /// Set by Shot. Used when the flight ends for the Shoot, Dunked or Missed calls.
    /// </summary>
    private BasketController targetBasketController;

    public float range;

    /// <summary>
    /// While positive, a made shot credits the shooter's teammate with an assist.
    /// </summary>
    public float timeRemainingForAssist;

    private float timeDurationForAssist = 1f;

    /// <summary>
    /// Last team momentum level seen, 0 while the ball has no owner.
    /// </summary>
    private int electrifiedLevel;

    private bool isBank;

    private Vector3 bankPosition;

    private bool isLucky;

    private Vector3 luckyPosition;

    private bool isBounce;

    private Vector3 bouncePosition;

    /// <summary>
    /// When set, the pass ends in a knockback and a loose ball instead of a catch.
    /// </summary>
    private bool willFumble;

    private PlayerController tappedPlayer;

    /// <summary>
    /// Set only by InterceptedPass and cleared by the next successful Grabbed.
    /// </summary>
    private PlayerController interceptedPasser;

    private Action<PlayerController> onReadyForInbound;

    private Action<PlayerController> onRebound;

    private Action<PlayerController> onSteal;

    private Action<PlayerController> onBlock;

    private Action<PlayerController> onAttemptTwo;

    private Action<PlayerController> onAttemptThree;

    private Action<PlayerController> onScoreTwo;

    private Action<PlayerController> onScoreThree;

    private Action<PlayerController> onDunking;

    private Action<PlayerController> onShooting;

    private Action<PlayerController> onDunkSuccess;

    private Action<PlayerController> onAssist;

    private Action<PlayerController> onTurnover;

    private Action<PlayerController> onJumpballTip;

    private Action<PlayerController> onShotMissed;

    /// <summary>
    /// Set in Awake. Used as the floor height for grounded targets and as the rim offset distance.
    /// </summary>
    public float ballRadius;

    /// <summary>
    /// Must be assigned from outside. Made dunks and electrified shots use it.
    /// </summary>
    public BSGameManager gameManager;

    private Vector3 rotationEulerAngle;
}
