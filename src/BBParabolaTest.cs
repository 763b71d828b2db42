/*
 * Keeps Ttop centred between Ta and Tb at its own height and draws a sine arc between them whose
 * peak offset equals that height.
 */
using UnityEngine;

public class BBParabolaTest : MonoBehaviour {

    public Transform Ta;
    public Transform Tb;
    public Transform Ttop;
    Vector3 a;
    Vector3 b;
    Vector3 midPoint;
    // Use this for initialization
	void Awake () {
        
	}
	
	// Update is called once per frame
	void Update () {
        a = Ta.position;
        b = Tb.position;
        midPoint = (a + b) / 2;
        midPoint.y = Ttop.position.y;
        Ttop.position = midPoint;
	}

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(a, b);

        Vector3 offset = (b - a);
        float dvader= 20.0f;
        Vector3 olastPos = a;


        // i runs from 0 to 20, giving 21 points; the first segment has zero length, and i = 10
        // adds the full midPoint.y.
        for (float i = 0; i < dvader + 1; i++)
        {
            Vector3 m = a + ((offset / dvader) * i);
            m.y += Mathf.Sin(((i) / dvader) * Mathf.PI) * (midPoint.y);
            Gizmos.color = (i % 2) == 0 ? Color.blue : Color.green;
            Gizmos.DrawLine(olastPos, m);
            olastPos = m;
        }
    }
}
