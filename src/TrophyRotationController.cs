using UnityEngine;

public class TrophyRotationController : MonoBehaviour {

    public float speed;
    // Update is called once per frame
    void Update () {

        // Scales by deltaTime, so speed is in degrees per second around the local up axis.
        transform.Rotate(Vector3.up * (speed * Time.deltaTime));
    }
}
