/*
 * Links gameplay state to the Animator found on this object or its children. Every frame, Update
 * writes the public flags and speeds into animator parameters and reads the ball position and
 * AxisY back into public fields. Other code sets those fields and calls the action methods, which
 * set triggers, random variant ids and the mirror flag. thisAnimator is fetched in Awake, so no
 * method may be called before Awake has run.
 */
using UnityEngine;

public class PlayerAnimatorController : MonoBehaviour
{
    [HideInInspector]
    public Animator thisAnimator;

    public bool isGrounded = false;
    public bool hasBall = false;
    public bool isRunning = false;
    public bool isBallHandle = false;
    public bool isCrossover = false;
    public float forwardSpeed;
    public float sideSpeed;
    public float stance;
    public float axisY;

    /// <summary>
    /// Holds the dunk variant chosen by the last LaunchDunk.
    /// </summary>
    private int dunkId = 0;
    public float ballX;
    public float ballY;
    public float ballZ;

    public bool isMirror = false;

    /// <summary>
    /// Moves toward -1 while mirrored and toward +1 otherwise, at 5 units per second. It can pass
    /// ±1 by one frame's step, because the limit is checked before the step is applied. At 60 fps
    /// the step is about 0.083, so a full swing takes about 24 frames.
    /// </summary>
    public float softMirror = 1;

    /// <summary>
    /// Starts at 0, so the first bounce sound plays only after half a second of game time.
    /// </summary>
    private float lastBounce;

    void Awake()
    {
        thisAnimator = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        ballX = thisAnimator.GetFloat("ballX");
        ballY = thisAnimator.GetFloat("ballY");
        ballZ = thisAnimator.GetFloat("ballZ");

        thisAnimator.SetBool("running", isRunning);
        thisAnimator.SetBool("has_ball", hasBall);
        thisAnimator.SetBool("grounded", isGrounded);
        // Ball handling is reported only while the ball is also held.
        thisAnimator.SetBool("ball_handle", isBallHandle && hasBall);

        thisAnimator.SetFloat("forwardspeed", forwardSpeed);
        // The side speed is doubled here, the same as in absSide below, so both parameters use one
        // scale.
        thisAnimator.SetFloat("sidespeed", sideSpeed * 2f);

        thisAnimator.SetFloat("stance", stance);

        var absForward = Mathf.Abs(forwardSpeed);
        var absSide = Mathf.Abs(sideSpeed) * 2f;

		// The sign follows forwardSpeed, zero counting as forward. Example: forward 0.5 and side 0.25
		// give (0.5 + 0.5) * 1 * 4 = 4; forward -0.5 with the same side gives -4.
		var overalSpeedStatic = ((absForward + absSide) * Mathf.Sign(forwardSpeed)) * 4f;

        thisAnimator.SetFloat("speed", overalSpeedStatic);

        if (isMirror == true)
        {
            if (softMirror > -1f)
                softMirror -= Time.deltaTime * 5f;
        }
        else
        {
            if (softMirror < 1f)
                softMirror += Time.deltaTime * 5f;
        }
        axisY = thisAnimator.GetFloat("AxisY");
    }

    void OnBounce()
    {
        // Bounces less than 0.5 seconds after the last played sound are ignored.
        if (BSSoundManager.instance != null && lastBounce + 0.5f < Time.time)
        {
            lastBounce = Time.time;
            BSSoundManager.instance.Play(BSSoundManager.SoundClipName.SoundEffects_dribble, 0.25f, false);
        }
    }

    public void PumpFake()
    {
        thisAnimator.SetTrigger("pump_fake");
    }

    /// <summary>
    /// The animator is written only when the value changes. Update never pushes isMirror, so
    /// setting the field directly moves softMirror but leaves the animator parameter unchanged.
    /// </summary>
    public void Mirror(bool willMirror)
    {
        if (isMirror == willMirror)
            return;

        isMirror = willMirror;
        thisAnimator.SetBool("isMirror", this.isMirror);
    }

    public void Crossover()
    {

        // The integer Range excludes its maximum, so the id is 0 to 3. It is sent as a float
        // parameter.
        int crossoverId = Random.Range(0, 4);
        thisAnimator.SetFloat("crossover_id", crossoverId);
        thisAnimator.ResetTrigger("crossover");
        thisAnimator.SetTrigger("crossover");
    }

    public void Push()
    {
        thisAnimator.SetTrigger("push");
    }

    public void Knockback()
    {
        isGrounded = false;
        thisAnimator.SetTrigger("knockback");
    }

    public void KnockbackFall()
    {
        isGrounded = false;
        thisAnimator.SetTrigger("knockback_fall");
    }

    public void LaunchLayup(int layupId = 0)
    {
        Mirror(false);
        isGrounded = false;
        // 0 means no variant was asked for, so one from 1 to 5 is drawn.
        if (layupId == 0)
        	layupId = Random.Range(1, 6);
        
        thisAnimator.SetInteger("layup_id", layupId);
        thisAnimator.SetTrigger("layup_launch");
    }

    public void WinTaunt()
    {
        isGrounded = false;

        // Draws a taunt id from 1 to 19.
        int tauntId = Random.Range(1, 20);

        thisAnimator.SetInteger("win_taunt_id", tauntId);
        thisAnimator.SetTrigger("win_taunt");
    }

    public void LoseTaunt()
    {
        isGrounded = false;
        thisAnimator.SetInteger("lose_taunt_id", 1);
        thisAnimator.SetTrigger("lose_taunt");
    }

    public void CheerTaunt()
    {
        isGrounded = false;

        thisAnimator.SetInteger("cheer_taunt_id", 1);
        thisAnimator.SetTrigger("cheer_taunt");
        
    }

    public void Pass()
    {
        Mirror(false);

        isBallHandle = false;
        hasBall = false;

        // Draws a pass variant from 1 to 5. Clearing hasBall makes the next Update turn has_ball
        // and ball_handle off.
        int passId = Random.Range(1, 6);

        thisAnimator.SetInteger("pass_id", passId);
        thisAnimator.SetTrigger("passing");
    }

    public void Steal()
    {
        // Range(1, 3) yields 1 or 2, so the steal is mirrored half the time.
        Mirror(UnityEngine.Random.Range(1, 3) == 1);
       
        thisAnimator.SetTrigger("steal");
    }

    public void ResetShot()
    {
        thisAnimator.ResetTrigger("shot_launch");
        thisAnimator.ResetTrigger("shot_release");
    }

    public void LaunchShot(bool isLefty = false)
    {
        isGrounded = false;
        // Clears any shot trigger still pending from an earlier shot before the new launch.
        ResetShot();
        // Left-handed shots are played mirrored.
        Mirror(isLefty);
        thisAnimator.SetTrigger("shot_launch");
    }

    public void ReleaseShot()
    {
        hasBall = false;
        thisAnimator.SetTrigger("shot_release");
    }


    public void ResetDunk()
    {
        thisAnimator.ResetTrigger("dunk_slam");
        thisAnimator.ResetTrigger("dunk_hang");
        thisAnimator.ResetTrigger("dunk_launch");
    }

    public void LaunchDunk()
    {
        Mirror(false);
        isGrounded = false;
        // Draws a dunk id from 1 to 31. ResetDunk then clears any leftover slam, hang or launch
        // trigger.
        dunkId = Random.Range(1, 32);

        ResetDunk();
        thisAnimator.SetInteger("dunk_id", dunkId);
        thisAnimator.SetTrigger("dunk_launch");
        BSDebugger.Log("dunkId " + dunkId);
    }

    public void SlamDunk()
    {
        BSDebugger.Log("SLAMMMM");
        // The slam id is drawn separately and does not depend on dunkId.
        int slamDunkId = Random.Range(1, 32);

        thisAnimator.SetInteger("slam_id", slamDunkId);
        thisAnimator.SetTrigger("dunk_slam");
    }

    public void HangDunk()
    {
        // Letting go of the ball turns has_ball off at the next Update.
        hasBall = false;
        thisAnimator.SetTrigger("dunk_hang");
    }

    public void JumpReach()
    {
        // Mirrored about half the time. Both reach triggers are reset so a pending block does not
        // follow this jump.
        Mirror(UnityEngine.Random.value > 0.5f);
        isGrounded = false;
        thisAnimator.ResetTrigger("block");
        thisAnimator.ResetTrigger("jump_reach");
        thisAnimator.SetTrigger("jump_reach");
    }

    public void JumpBlock()
    {
        Mirror(false);
        thisAnimator.SetTrigger("block");
    }

    public void ReboundJump()
    {
        Mirror(false);
        isGrounded = false;
        thisAnimator.ResetTrigger("rebound_fall");
        thisAnimator.ResetTrigger("rebound_jump");
        thisAnimator.SetTrigger("rebound_jump");
    }

    public void ReboundFall()
    {
        thisAnimator.SetTrigger("rebound_fall");
    }

    public void JumpTip()
    {
        isGrounded = false;
        thisAnimator.SetTrigger("jumper_jump");
    }

    public void Idle()
    {
        thisAnimator.SetTrigger("Idle");
    }
}
