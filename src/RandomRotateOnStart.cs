/*
 * Turns the object by a random whole-degree angle from 0 to 359 about NormalizedRotateVector, at
 * Start and on each re-enable.
 */
using UnityEngine;

public class RandomRotateOnStart : MonoBehaviour 
{
    Transform thisTransform;
	public Vector3 NormalizedRotateVector = new Vector3(0,1,0);
    bool isInitialized;

	void Start ()
    {
        thisTransform = transform;
        thisTransform.Rotate(NormalizedRotateVector * Random.Range(0, 360));
        isInitialized = true;
	}

    void OnEnable()
    {
        // The flag skips the OnEnable that precedes Start, when thisTransform is still unset.
        if (isInitialized) thisTransform.Rotate(NormalizedRotateVector * Random.Range(0, 360));
    }
}
