using System.Collections.Generic;
using UnityEngine;
public static class ExtensionMethods
{
	public static Quaternion rQuaternion_1;
	public static Vector3 rVector3_1;
	public static Vector3 rVector3_2;
	
	// Shuffle on IList
	public static void Shuffle<T>(this IList<T> list)
	{
		// Walks n down from Count-1 to 1, swapping slot n with a random slot; an empty or one-item
		// list is left unchanged.
		int n = list.Count;
		while (n > 1)
		{
			n--;
			// k is drawn from 0..n; Random.Range with int bounds excludes the upper bound.
			int k = UnityEngine.Random.Range( 0, n + 1 );
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
	
	// IntX and IntY as conversion Vector2 X and Y to integer
	public static int IntX(this Vector2 vector){
		return (int)vector.x;
	}
	public static int IntY(this Vector2 vector){
		return (int)vector.y;
	}
	
	// Not looking up and down, but still be able to look to target Position
	public static Quaternion LookRotationY(this Vector3 position, Vector3 targetPosition)
	{
		// These statics are shared scratch values, so results are read at once and the helpers are
		// not reentrant.
		rQuaternion_1 = Quaternion.identity;
		if(targetPosition - position != Vector3.zero)
		{
			rQuaternion_1 = Quaternion.LookRotation(targetPosition - position);
		}
		// Zeroing x and z keeps only the yaw; the result is no longer unit length when the target
		// lies above or below.
		rQuaternion_1.x = 0f;
		rQuaternion_1.z = 0f;
		return rQuaternion_1;
	}

	//Normalizes once if it has a magnitude greater than 1
	public static Vector3 Norm(this Vector3 vect)
	{
		// Comparing sqrMagnitude against 1 avoids a square root; shorter vectors come back
		// unchanged.
		if(vect.sqrMagnitude > 1f)
		{
			vect.Normalize();
		}
		return vect;
	}
	
	public static Vector3 CLerp(this Vector3 fromPosition, Vector3 toPosition, float curve, float time)
	{
		// Plain lerp plus a sine hump: at time 0.5 with curve 2 the point is lifted by 2, and at
		// time 0 and 1 by 0.
		rVector3_1 = Vector3.Lerp(fromPosition, toPosition, time);
		if(curve != 0f)
		{
			rVector3_1.y += Mathf.Sin(time * Mathf.PI) * curve;
		}
		return rVector3_1;
	}
	
	public static Vector3 FloorPosition(this Vector3 position)
	{
		position.y = 0f;
		return position;
	}
	
	public static Vector3 FlipPositionX(this Vector3 position, float flipX)
	{
		// Forces x onto the side given by flipX; with flipX -1, x 3 and x -3 both become -3.
		position.x = Mathf.Abs(position.x) * flipX;
		return position;
	}
	
	public static float FloorDistance(this Vector3 position, Vector3 otherPosition)
	{
		position = position.FloorPosition();
		otherPosition = otherPosition.FloorPosition();
		float distance = Vector3.Distance(position, otherPosition);
		return distance;
	}
	
	public static float AngleBetweenPositions(this Vector3 pos, Vector3 fromPos, Vector3 toPos)
	{
		// Maps 0..180 degrees to 0..1, so a right angle gives 0.5.
		float angle = pos.AbsAngleAxisXZ(fromPos, toPos);
		if(angle != 0f)
		{
			angle = angle / 180f;
		}
		return angle;
	}
	
	public static float AbsAngleAxisXZ(this Vector3 av, Vector3 bv, Vector3 cv)
	{
		rVector3_1 = bv - av;
		rVector3_2 = cv - av;
		// Calculate Angle Between Axes
		float angle = Mathf.Atan2(rVector3_1.z, rVector3_1.x) - Mathf.Atan2(rVector3_2.z, rVector3_2.x);
		angle *= Mathf.Rad2Deg;
		// Folds the heading difference into 0..180 on the XZ plane; 270 becomes 90.
		angle = angle < 0 ? angle * -1 : angle;
		angle = angle > 180 ? 360 - angle : angle;
		// Return
		return angle;
	}
	
	public static float GetPosNeg(this float number)
	{
		// Returns 1 or -1 by sign; a zero input gives 0/0, which is NaN for floats.
		return number / Mathf.Abs(number);
	}
}
