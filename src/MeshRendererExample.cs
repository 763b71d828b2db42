using UnityEngine;

public class MeshRendererExample : MonoBehaviour {

	private float dir = 1;

	void Update () {
		// Spin the quad round -- horizontally, around the Y axis
		transform.Rotate(new Vector3(0, dir, 0) * 50 * Time.deltaTime);


		// Check the amount of rotation applied on y-axis.
		Quaternion currentRot= transform.rotation;
		// rotation.y is the quaternion component sin(angle/2), so 0.8 is about 106° and 0.3 about
		// 35°.
		if(currentRot.y > 0.8)
			dir = -1;
		if(transform.rotation.y < 0.3)
			dir = 1;

	}
	
}
