/*
 * Rocks the object around its Y axis: counter moves back and forth between 0 and swayDistance at
 * speed units per second and is added to initialAngle.
 */
using UnityEngine;

public class SwayRevamp : MonoBehaviour {
    private float counter;
    public float initialAngle;
    public float swayDistance;
    public bool flip;
    public float speed = 0.1f;

    // Update is called once per frame
    void Update() {

        // With swayDistance 10 and speed 0.1, each sweep takes 100 seconds. The counter can pass a
        // bound by one frame's step before turning, and X and Z rotation are reset to 0 every
        // frame.
        if (counter >= swayDistance) {
            flip = true;
        }
        if (counter <= 0) {
            flip = false;
        }

        if (flip) {
            counter -= speed * Time.deltaTime;
        } else {
            counter += speed * Time.deltaTime;
        }

        transform.rotation = Quaternion.Euler(new Vector3(0, initialAngle + counter, 0));
    }
}
