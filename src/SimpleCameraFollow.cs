/*
 * Moves the camera toward a point derived from the ball, or from the player holding it, each
 * frame. X is remapped by the possessing team, clamped to ±limitX, and Y and Z are scaled and
 * added to the starting position. Movement is smoothed by a Lerp. ChangeFocus switches for a while
 * to Dunk, Shoot or Selfie framing around a player, with its own speeds and look target. The
 * camera returns to Normal once focusDuration counts down to zero.
 */
using UnityEngine;

public class SimpleCameraFollow : MonoBehaviour
{
	public enum FocusType
	{
		Normal = 0,
		Dunk,
		Shoot,
		Selfie
	}

	Transform thisTransform;
	public Transform targetTransform;

	Vector3 offset;
    Quaternion defaultRotation;

	float limitX;
	BallController ball;
	float moveSpeed, rotateSpeed;
	float focusDuration;

	PlayerController focusPlayer = null;
	Vector3 focusPosition = Vector3.zero;
	FocusType focusType;

	// Use this for initialization
	void Awake ()
	{
		thisTransform = transform;
		// Only the y and z of the starting position are used later, as the base height and depth.
		offset = thisTransform.position;
        defaultRotation = thisTransform.rotation;
		// targetTransform must carry a BallController, because Update reads ball every frame.
		ball = targetTransform.GetComponent<BallController>();
        limitX = 6;
	}

	public void ChangeFocus (FocusType type, float duration = 0f, PlayerController player = null)
	{
		focusType = type;
		focusDuration = duration;
		focusPlayer = player;
		
		if(type == FocusType.Dunk || type == FocusType.Shoot)
		{
			// Dunk and Shoot pick x in [-4, 16], y in [2, 12] and z in [-12, -4]. Selfie picks x
			// in [-3, 3], y 3 and z -6, relative to the player.
			focusPosition 	= new Vector3(Random.value * 20 - 4, Random.value * 10 + 2, (Random.value * 8 + 4) * -1);
		}
		else if(type == FocusType.Selfie)
		{
			focusPosition 	= new Vector3(Random.value * 6 - 3, 3, -6);
		}

		// A point inside the unit sphere shifted by -0.5, so each axis moves by something within
		// [-1.5, 0.5]. Normal also adds this jitter to the previous focusPosition.
		Vector3 randOffset 	= Random.insideUnitSphere - (Vector3.one * 0.5f);

		focusPosition += randOffset;
	}

	// Update is called once per frame
	void Update ()
	{
		Vector3 targetPosition 	= targetTransform.position;

		// A handled or dunking ball with an owner tracks the owner. Height is kept only while
		// dunking, so the camera can rise with the dunk.
		if((ball.currentStatusID == BallController.StatusID.Handled || ball.currentStatusID == BallController.StatusID.Dunking) && ball.ownerPlayer != null)
		{
			targetPosition 	= ball.ownerPlayer.thisTransform.position;
			if(ball.currentStatusID != BallController.StatusID.Dunking)
			{
				targetPosition.y = 0;
			}
		}
		else
		{
			targetPosition 	= ball.thisTransform.position;
			targetPosition.y = 0;
		}

		Vector3 oldPosition 	= thisTransform.position;
		Vector3 newPosition 	= oldPosition;

		float posX = targetPosition.x * 1;
		float posY = targetPosition.y * 0.5f;
		float posZ = targetPosition.z * 0.25f;

		if(ball.currentStatusID == BallController.StatusID.LooseBall)
		{
			posX 		= targetPosition.x;
		}
		else
		{
			if(ball.teamID >= 1)
			{
				// This reduces to (1 + x/B)·7.5 − 6, with B the court bound: x = −B gives −6, x =
				// 0 gives 1.5, and x = B gives 9, clamped to 6 below. A teamID of 0 leaves x
				// unchanged.
				posX 		= (-BSGameplaySettings.COURT_BOUNDS_X - posX) / -BSGameplaySettings.COURT_BOUNDS_X * (limitX * 1.25f) - limitX;
			}
            if (ball.teamID <= -1)
			{
				// This reduces to 6 − (1 − x/B)·7.5: x = B gives 6, x = 0 gives −1.5, and x = −B
				// gives −9, clamped to −6.
				posX 		= (BSGameplaySettings.COURT_BOUNDS_X - posX) / BSGameplaySettings.COURT_BOUNDS_X * (-limitX * 1.25f) + limitX;
			}
		}

		if(posX > limitX)
		{
			posX 	= limitX;
		}
		if(posX < -limitX)
		{
			posX 	= -limitX;
		}

		newPosition.x 	= posX;
        newPosition.y 	= posY + offset.y;
		newPosition.z 	= posZ + offset.z;

		// Reset to 5 every frame. A focus mode below overrides them for that frame only.
		float moveSpeed 	= 5;
        float rotateSpeed = 5;

        if (focusType == FocusType.Normal)
        {
            if (ball.currentStatusID == BallController.StatusID.Dunking)
            {
                Quaternion newRotation = Quaternion.LookRotation(targetPosition - thisTransform.position);
                thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, newRotation, Time.deltaTime * rotateSpeed);
            }
            else
            {
                thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, defaultRotation, Time.deltaTime * rotateSpeed);
            }
		}
		else
		{
			// When the time runs out, the type becomes Normal in the same frame, so the focus
			// branches below are skipped. A duration of 0 ends on the first Update.
			if(focusDuration > 0)
			{
				focusDuration -= Time.deltaTime;
			}
			else
			{
				focusType = FocusType.Normal;
			}

			if(focusType == FocusType.Dunk)
			{
				// Dunk, Shoot and Selfie all dereference focusPlayer, so ChangeFocus must be given
				// a player for them. Here x is multiplied by courtBasketID.
				newPosition.x = focusPlayer.courtBasketID * focusPosition.x;
				newPosition.y = focusPosition.y;
				newPosition.z = focusPosition.z;

				moveSpeed = 2.5f;
				rotateSpeed = 7.5f;

				Quaternion newRotation = Quaternion.LookRotation((focusPlayer.position + Vector3.up) - thisTransform.position);
				thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, newRotation, Time.deltaTime * rotateSpeed);
			}
			else if(focusType == FocusType.Shoot)
			{
				newPosition.x = focusPlayer.courtBasketID * focusPosition.x;
				newPosition.y = focusPosition.y;
				newPosition.z = focusPosition.z;

				moveSpeed = 1.25f;
				rotateSpeed = 10;

				// Aims at the midpoint between the ball and the basket, so the shot's flight stays
				// in frame.
				Quaternion newRotation = Quaternion.LookRotation(Vector3.Lerp(focusPlayer.ball.position, focusPlayer.basketController.fixedBasketPosition, 0.5f) - thisTransform.position);
				thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, newRotation, Time.deltaTime * rotateSpeed);
			}
			else if(focusType == FocusType.Selfie)
			{
				newPosition.x = focusPlayer.position.x + focusPosition.x;
				newPosition.y = focusPlayer.position.y + focusPosition.y;
				newPosition.z = focusPlayer.position.z + focusPosition.z;

				moveSpeed = 7.5f;
				rotateSpeed = 2.5f;

				Quaternion newRotation = Quaternion.LookRotation((focusPlayer.position + Vector3.up) - thisTransform.position);
				thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, newRotation, Time.deltaTime * rotateSpeed);
			}
		}


		// The Lerp factor depends on frame time. At 60 fps with speed 5 it moves about 8% of the
		// remaining gap each frame.
		newPosition = Vector3.Lerp(oldPosition, newPosition, Time.deltaTime * moveSpeed);
		thisTransform.position = newPosition;
	}
}
