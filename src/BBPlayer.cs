/*
 * Drives a player that chases a loose ball, picks it up, and then keeps jumping and shooting.
 * While holding the ball, the player jumps on its own and shoots at the jump's peak, or earlier if
 * A is released mid-jump. Without the ball, the player walks toward a loose ball until it is close
 * enough to grab.
 */
using UnityEngine;

public class BBPlayer : MonoBehaviour {

    Transform thisTransform;
    public BBBall ball;
    float jumpDuration;
    float jumpElapsed;
    bool isJumping;
    bool hasBall;
    void Awake()
    {
        thisTransform = transform;
    }

	void Update () {
        if (isJumping)
        {
            if (Input.GetKeyUp(KeyCode.A) && hasBall)
            {
                Shoot();
            }
            Jumping();
        }
        if (hasBall)
        {
            // A new jump starts as soon as the last one ends, so a player holding the ball keeps
            // hopping.
            if(!isJumping)
            {
                Jump();
            }
            if (Input.GetKey(KeyCode.A) && !isJumping)
            {
                Jump();
            }
        } 
        else if (ball.isLooseBall)
        {           
            Vector3 p = thisTransform.position;
            Vector3 dir = thisTransform.position - ball.thisTransform.position;
            // Within 2 units (squared distance under 4), the player takes the ball, and Grab
            // switches the ball to carried.
            if (dir.sqrMagnitude < 4)
            {
                hasBall = true;
                ball.Grab(thisTransform);
            }
            dir = dir.normalized;
            float speed = 15.0f;
            // dir points from the ball to the player, so subtracting it moves the player toward
            // the ball at 15 units per second on the ground plane.
            p.x -= dir.x * Time.deltaTime * speed;
            p.z -= dir.z * Time.deltaTime * speed;
            thisTransform.position = p;
        }
        else
        {
                
        }
	}

    void Shoot()
    {
        hasBall = false;
        ball.Shoot();
    }
    void Jump()
    {
        isJumping = true;
        jumpElapsed = 0.0f;
        jumpDuration = 0.75f;
    }

    void Jumping()
    {
        jumpElapsed += Time.deltaTime;
        if (jumpElapsed > jumpDuration)
        {
            isJumping = false;
            jumpElapsed = jumpDuration;
        }
        // At the jump's peak (0.375 s), any ball still held is shot.
        if (jumpElapsed >= jumpDuration * 0.5f)
        {
            if (hasBall) Shoot();
        }
        Vector3 t = thisTransform.position;        
        // Height is set outright rather than added, going 0 to 3 and back; clamping elapsed above
        // puts it near 0 at the end.
        t.y = Mathf.Sin((jumpElapsed / jumpDuration) * Mathf.PI) * 3.0f;
        thisTransform.position = t;
    }
}
