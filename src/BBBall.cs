/*
 * Moves a ball through three per-frame states: a shot arc toward a fixed point, a run of shrinking
 * bounces, and being carried above an owner. Shoot starts the arc. When the arc ends, ShootUpdate
 * hands off to LooseBallUpdate, which keeps bouncing until Grab or Shoot is called. The states
 * share originalPosition, targetPosition, elapsed, duration and lob, and each transition resets
 * them before the next update reads them.
 */
using UnityEngine;

public class BBBall : MonoBehaviour {       

    float radius;

    public Transform targetTransform;
    public Transform ownerTransform;
    [HideInInspector] public Transform thisTransform;
    Vector3 targetPosition;
    Vector3 originalPosition;
    float lob;
    float duration;
    float elapsed;

    public bool isShot;
    public bool isLooseBall;
    float velocitySpeed;
    Vector3 velocityDirection;

	// Use this for initialization
	void Awake () {
        thisTransform = transform;
        // Half the x scale is taken as the radius, and ShootUpdate uses it as the bounce target's
        // height.
        radius = thisTransform.localScale.x / 2;
        isShot = false;
        isLooseBall = false;

	}
	
    void Start()
    {
        Shoot();
    }

    public void Shoot()
    {
        lob = 8.0f;
        // The lob is the peak height added at mid-arc; it is random in [6, 10) and replaces the
        // value set just above.
        lob = Random.value * 4 + 6.0f;
        targetPosition = new Vector3(40.0f, 10.0f, 0.0f);
        originalPosition = thisTransform.position;
        // Duration here is a distance, not seconds; the updates scale elapsed by it to fix each
        // flight's time.
        duration = Vector3.Distance(originalPosition, targetPosition);
        elapsed = 0.0f;
        isShot = true;

    }

    public void Grab(Transform owner)
    {
        originalPosition = thisTransform.position;
        ownerTransform = owner;
        elapsed = 0.0f;
        duration = 0.25f;
        isShot = false;
        isLooseBall = false;

    }

    void GrabUpdate()
    {
        if (elapsed > duration)
        {
            // After the 0.25 s pull-in, the ball snaps every frame to 5 units above the owner, so
            // it stays carried.
            thisTransform.position = ownerTransform.position + Vector3.up * 5.0f;
            return;
        }
        elapsed += Time.deltaTime;
        // The target is recomputed every frame, so the pull-in follows an owner who moves.
        targetPosition = ownerTransform.position + Vector3.up * 5.0f;
        Vector3 p = Vector3.Lerp(originalPosition, targetPosition, elapsed / duration);        
        thisTransform.position = p;
    }

    void Update()
    {
        // isShot takes priority over isLooseBall. With neither flag set, the ball counts as held,
        // which needs ownerTransform assigned.
        if (isShot)
        {
            ShootUpdate();
        }
        else if(isLooseBall)
        {
            LooseBallUpdate();
        }
        else
        {
            GrabUpdate();
        }

    }

    void ShootUpdate()
    {
        // Adding deltaTime*duration makes elapsed/duration grow by deltaTime, so any flight lasts
        // about one second; for example, a 40-unit shot gains 40 per second.
        elapsed += Time.deltaTime * duration;
        if (elapsed / duration > 1.0f)
        {
            isShot = false;
            isLooseBall = true;
            Vector3 offset;
            offset = new Vector3();
            offset.x = (Random.value * 10);
            offset.z = (Random.value * 10); 
            // The landing point moves back up to 10 units in x and up to 10 units either way in z.
            if(Random.value > 0.5f) offset.z *= -1;

            targetPosition.x -= offset.x;
            targetPosition.z += offset.z;
            targetPosition.y = radius;
            originalPosition = thisTransform.position;
            // Keeping the overshoot carries the leftover time into the first bounce.
            elapsed -= duration;
            duration = Vector3.Distance(originalPosition, targetPosition);
            lob = 6.0f;            
            lob = Random.value * 4 + 6.0f;
            return;
        }
        Vector3 dis = targetPosition - originalPosition;
        Vector3 m = Vector3.Lerp(originalPosition, targetPosition, elapsed / duration);
        // sin(t*PI) is 0 at both ends and 1 at t = 0.5, so the ball rises lob units above the
        // straight line at midway.
        m.y += Mathf.Sin(elapsed / duration * Mathf.PI) * lob;
        thisTransform.position = m;
    }

    void LooseBallUpdate()
    {
        elapsed += Time.deltaTime * duration;
        if (elapsed / duration > 1.0f)
        {
            // Each bounce is 75% as high and covers 75% of the previous horizontal step; for
            // example, lob goes 8, then 6, then 4.5, shrinking without reaching zero.
            lob *= 0.75f;
            Vector3 dis = targetPosition - originalPosition;
            originalPosition = thisTransform.position;
            // The target's y is left as it was, so every bounce ends at the same height.
            targetPosition.x = originalPosition.x + dis.x * 0.75f;
            targetPosition.z = originalPosition.z + dis.z * 0.75f;            
            elapsed -= duration;            
            duration = Vector3.Distance(originalPosition, targetPosition);
            return;
        }
        Vector3 m = thisTransform.position;
        m = Vector3.Lerp(originalPosition, targetPosition, elapsed / duration);
        m.y += Mathf.Sin(elapsed / duration * Mathf.PI) * lob;
        thisTransform.position = m;
    }
}
