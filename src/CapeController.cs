/*
 * Drives a cape Animator from the object's motion each frame. Movement since a smoothed past
 * position is projected onto the local axes, and a lagging forward vector measures turning. Both
 * are eased and written to the dirX and dirY floats, so the Animator on this object needs those
 * parameters.
 */
using UnityEngine;

public class CapeController : MonoBehaviour {

    float dirX;
    float dirY;
    float dirZ;
    float dirRot;

    Animator thisAnimator;
    Transform thisTransform;

    Vector3 prevPosition;
    Vector3 frontPosition;

    void Awake()
    {
        this.thisTransform = this.transform;
        this.prevPosition = this.thisTransform.position;
        this.thisAnimator = this.GetComponent<Animator>();

        this.frontPosition = this.thisTransform.forward;
    }

    void Update()
    {
        Vector3 deltaPosition = this.thisTransform.position - this.prevPosition;

        float deltaX = Vector3.Dot(deltaPosition, this.thisTransform.right * 6f);
        float deltaY = Vector3.Dot(deltaPosition, this.thisTransform.up * 6f);
        // Motion along forward is weighted by -3 against 6 on the other axes, so moving forward
        // gives a negative, smaller value.
        float deltaZ = Vector3.Dot(deltaPosition, this.thisTransform.forward * -3f);

        this.frontPosition = Vector3.Lerp(this.frontPosition, this.thisTransform.forward, Time.deltaTime);
        float deltaRot = Vector3.Dot(this.frontPosition, this.thisTransform.right*9f);

        this.dirX = Mathf.Lerp(this.dirX, deltaX, Time.deltaTime * 15);
        this.dirY = Mathf.Lerp(this.dirY, deltaY, Time.deltaTime * 15);
        this.dirZ = Mathf.Lerp(this.dirZ, deltaZ, Time.deltaTime * 15);
        this.dirRot = Mathf.Lerp(this.dirRot, deltaRot, Time.deltaTime * 30);

        this.thisAnimator.SetFloat("dirX", dirX + dirRot);
        this.thisAnimator.SetFloat("dirY", dirY + dirZ);

        // Easing prevPosition instead of setting it makes the delta reflect motion over recent
        // frames, not just the last one.
        this.prevPosition = Vector3.Lerp(this.prevPosition, this.thisTransform.position, Time.deltaTime * 10);
    }
}
