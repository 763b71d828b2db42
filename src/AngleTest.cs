/*
 * Logs each frame the difference between the XZ-plane headings of a→b and a→c, and offers a helper
 * for the signed angle between two vectors.
 */
using UnityEngine;

public class AngleTest : MonoBehaviour
{
    public Transform a;
    public Transform b;
    public Transform c;

	void Update ()
	{
        Vector3 _a = a.position;
        Vector3 _b = b.position;
        Vector3 _c = c.position;

        Vector3 ab = _b - _a;
        Vector3 ac = _c - _a;
        // Each Atan2 gives a heading in radians within [-π, π], so their difference, in degrees,
        // can lie anywhere in (-360, 360) and is not wrapped.
        float angle = (Mathf.Atan2(ab.z, ab.x) - Mathf.Atan2(ac.z, ac.x)) * Mathf.Rad2Deg;
        BSDebugger.Log(angle);
	}

    public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
    {
        return Mathf.Atan2(
            Vector3.Dot(n, Vector3.Cross(v1, v2)),
            Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
    }
}
