/*
 * Each frame, places this object directly under the target on the plane y = 0, keeping the
 * target's x and z.
 */
using UnityEngine;

public class BlobShadow : MonoBehaviour
{
    public Transform     targetTransform;
    Transform            thisTransform;

	void Awake ()
    {
        thisTransform              = transform;
    }
	
	void Update ()
    {
        thisTransform.position  = new Vector3(targetTransform.position.x, 0, targetTransform.position.z);
	}
}
