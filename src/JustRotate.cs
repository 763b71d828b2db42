/*
 * Each frame, spins the object by the Euler angles in rota around world axes; the amount is per
 * frame and not scaled by Time.deltaTime.
 */
using UnityEngine;

public class JustRotate : MonoBehaviour
{
	private Transform thisTransform;
	
	
	
	public Vector3 fromPos;
	public Vector3 toPos;
	public float angle;
	public Vector3 rota;
	
	
	private Vector3 rotationEulerAngle;
	
	
	void Awake()
	{
		thisTransform = transform;
		rotationEulerAngle = Random.insideUnitSphere;
	}
	
	void Update()
	{
		rotationEulerAngle.x = fromPos.x - toPos.x;
		rotationEulerAngle.y = angle;
		rotationEulerAngle.z = toPos.z - fromPos.z;
		rotationEulerAngle.Normalize();
		thisTransform.Rotate(rota, Space.World);
	}
}
