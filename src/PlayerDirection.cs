/*
 * Sorts the face root's yaw, taken relative to the main camera, into one of six 60-degree sectors
 * each frame and stores the result in facingDirection. Awake must find the face root before Update
 * reads it.
 */
using UnityEngine;

public class PlayerDirection : MonoBehaviour {

	private float north;

	private float north2 = 360;

	private float south = 180;

	private float east = 90;

	private float west = 270;

	private float northEast = 30;

	private float northWest = 330;

	private float southEast = 150;

	private float southWest = 210;

	/// <summary>
	/// Half-width of each sector, so every sector spans 60 degrees around its centre.
	/// </summary>
	private float amount = 30;

	public FacingDirection facingDirection;

	private Transform faceRootTransform;

	void Awake () {

		FaceSwapper faceSwapper = GetComponentInChildren<FaceSwapper>();
		
		// The face root is the grandparent of the FaceSwapper's face transform.
		faceRootTransform = faceSwapper.faceTransform.parent.parent.transform;
		
	}

	void Start () {
		
	}

	void Update () {

		float rot = faceRootTransform.rotation.eulerAngles.y;

		// Adjusting camera rotation difference.. 
		rot -= Camera.main.transform.eulerAngles.y; 
		rot %= 360;
		// C# % keeps the sign, so -45 stays -45 and becomes 315, which is north west.
		if (rot < 0) {
			rot += 360;
		}

		// The six half-open ranges cover 0 to 360 in turn: 0–60 north east, 60–120 east, and so on
		// up to 300–360 north west.
		if (rot >= northEast - amount && rot < northEast + amount) {		// face north east
			facingDirection = FacingDirection.NorthEast;
		}

		else if (rot >= east - amount && rot < east + amount) {				// face east
			facingDirection = FacingDirection.East;
		}

		else if (rot >= southEast - amount && rot < southEast + amount) {		// face south east 
			facingDirection = FacingDirection.SouthEast;
		}

		else if (rot >= southWest - amount && rot < southWest + amount) {		// face south west
			facingDirection = FacingDirection.SouthWest;
		}

		else if (rot >= west - amount && rot < west + amount) {				// face west
			facingDirection = FacingDirection.West;
		}

		else if (rot >= northWest - amount && rot < northWest + amount) {		// face north west

			facingDirection = FacingDirection.NorthWest;

		}


	}
}
