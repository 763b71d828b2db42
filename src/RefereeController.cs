/*
 * Drives a court referee. Awake sets up its face-swapped heads, and Update walks it to a spot on
 * the side of the team that has the ball. Update runs a timer cycle over waitInterval and
 * waitDuration: while the interval counts down, moveSpeed rises toward 1. While the duration
 * counts down, moveSpeed falls toward 0. When both expire, a new destination and new timers are
 * drawn. moveSpeed sets the step length, the turning style and the animator's MoveSpeed parameter.
 * Awake must run before Update because it caches the transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class RefereeController : MonoBehaviour 
{
	public Transform cameraTransform;
	public Animator animatorController;
	public BallController ballController;
	public FaceSwapper faceSwapper;

	private Transform thisTransform;

	[HideInInspector]
	public Vector3 destination;
	/// <summary>
	/// Replaced in Awake by (0, 0, 6), which MoveToInitialDestination then uses.
	/// </summary>
	private Vector3 initialDestination = new Vector3(0f, 0f, -6f);
	private float moveSpeed;

	private float waitInterval = 10f;
	private float waitDuration = 10f;


	private List<PathWay> pathWays;

	private AnimationCurve curveX;
	private AnimationCurve curveZ;

	private float currentPositionScale;


	private int ballTeamID;

	private Vector3 position
	{
		get{ return thisTransform.position; }
		set{ thisTransform.position = value; }
	}
	private void Awake()
	{
		thisTransform = this.transform;

		destination = position;
		Keyframe[] keyframesX = new Keyframe[4];
		keyframesX[0] = new Keyframe(0f,    3f);
		keyframesX[1] = new Keyframe(.4f,   9f);
		keyframesX[2] = new Keyframe(.6f,   10.5f);
		keyframesX[3] = new Keyframe(1f,    10.5f);
		curveX = new AnimationCurve(keyframesX);

		Keyframe[] keyframesZ = new Keyframe[4];
		keyframesZ[0] = new Keyframe(0f,    6f);
		keyframesZ[1] = new Keyframe(.4f,   6f);
		keyframesZ[2] = new Keyframe(.6f,   4f);
		keyframesZ[3] = new Keyframe(1f,    2f);
		curveZ = new AnimationCurve(keyframesZ);

		Head halfFront 	= new Head();
		halfFront.HeadLocation = "Heads/Refs/TSample/sample_front";
		// Each head pairs a resource path with offsets for normal and reversed facing, passed to
		// the FaceSwapper in one call.
		halfFront.offset = new Vector3(00f, .2f, .1f)*2f;
		halfFront.offsetReversed = new Vector3(0f, .2f, .1f)*2f;

		Head side		= new Head();
		side.HeadLocation = "Heads/Refs/TSample/sample_side";
		side.offset = new Vector3(.02f, .25f, .25f)*2f;
		side.offsetReversed = new Vector3(-.05f, .25f, .25f)*2f;

		Head backSide = new Head();
		backSide.HeadLocation = "Heads/Refs/TSample/sample_back";
		backSide.offset = new Vector3(.03f, .25f, .25f)*2f;
		backSide.offsetReversed = new Vector3(-.03f, .25f, .25f)*2f;



		Head back		= new Head();
		back.HeadLocation = "Heads/Refs/TSample/sample_front";
		back.offset = new Vector3(0f, .25f, .25f);
		back.offsetReversed = new Vector3(0f, .25f, .25f);

		Head front =  new Head();
		front.HeadLocation = "Heads/Refs/TSample/sample_front";
		front.offset = new Vector3(0f, .25f, .1f);
		front.offsetReversed = new Vector3(0f, .25f, .25f);


		faceSwapper.InitializeHeads(backSide, side, halfFront, back, front); 


		initialDestination = new Vector3(0f, 0f, 6f);
		pathWays = new List<PathWay>();
		pathWays.Add(new PathWay().SetPoint1(initialDestination   ).SetPoint2(new Vector3(10.5f,0f,-6f)));
		pathWays.Add(new PathWay().SetPoint1(initialDestination   ).SetPoint2(new Vector3(-10.5f,0f,-6f)));
		pathWays.Add(new PathWay().SetPoint1(new Vector3(10.5f,0f,6f) ).SetPoint2(new Vector3(10.5f,0f,-6f)));
		pathWays.Add(new PathWay().SetPoint1(new Vector3(-10.5f,0f,6f))  .SetPoint2(new Vector3(-10.5f,0f,-6f)));
		pathWays.Add(new PathWay().SetPoint1(new Vector3(-10.5f,0f,6f))  .SetPoint2(new Vector3(10.5f,0f,6f)));

		// Starting with no interval keeps the referee in the slow-down phase for 6 seconds before
		// it picks its first destination.
		waitInterval = 0f;
		waitDuration = 6f;
	}

	private Vector3 GetNewDestination(Vector3 prevDestination)
	{
		// X is the team ID times 3 to 11: an ID of 1 gives x from 3 to 11 on z = 6, -1 mirrors
		// that, and 0 gives the center.
		return new Vector3(ballTeamID * (Random.value * 8f + 3f),0f, 6f);
	}

	public void MoveToInitialDestination(bool isInstant = true)
	{
		// Teleports when isInstant is set; otherwise Update walks the referee there.
		if(isInstant)
		{
			position = initialDestination;
		}

		destination = initialDestination;
	}

	void OnEnable()
	{
		animatorController.speed = 1f;
	}

	void OnDisable()
	{
		// Zero animator speed freezes the referee's animation while the component is disabled.
		animatorController.speed = 0f;
	}

	private void Update () 
	{
		// A change of possession skips the current timers and sends the referee to the new side at
		// once.
		if(ballTeamID != ballController.teamID)
		{
			ballTeamID = ballController.teamID;
			destination = GetNewDestination(destination);
			waitInterval = Random.value * 3f + 3f;
			waitDuration = Random.value * 1.5f + 1.5f;
		}

		if(waitInterval <= 0f)
		{
			
			if(waitDuration <= 0f)
			{
				// Next cycle: 3 to 6 seconds of moving, then 1.5 to 3 seconds of slowing.
				waitInterval = Random.value * 3f + 3f;
				waitDuration = Random.value * 1.5f + 1.5f;

				destination = GetNewDestination(destination);
			}else
			{
				waitDuration -= Time.deltaTime;
			}

			// speed down
			if(moveSpeed > 0f)
			{
				// Slows at 1 per second, so from full speed the referee stops after 1 second.
				moveSpeed -= Time.deltaTime;
				if(moveSpeed < 0f){moveSpeed = 0f;}
			}


		}else
		{
			waitInterval -= Time.deltaTime;

			// speed up
			if(moveSpeed < 1f)
			{
				// Speeds up at 0.5 per second, reaching full speed after 2 seconds.
				moveSpeed += Time.deltaTime * 0.5f;
				if(moveSpeed > 1f) {moveSpeed = 1f; }
			}
		}

		// At moveSpeed 1 this is 5 world units per second.
		float speed = moveSpeed * 5 * Time.deltaTime;

		// Within 0.5 units counts as arrived: speed resets to 0 and the referee turns toward the
		// ball.
		if( Vector3.Distance(position, destination) > 0.5f )
		{
			position = Vector3.MoveTowards(position , destination, speed);
			// Above half speed the referee faces its path; below half speed it watches the ball
			// while still moving.
			if( moveSpeed >= 0.5f)
			{
				Quaternion lookAt = Quaternion.LookRotation( destination - position );
				thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, lookAt, Time.deltaTime * moveSpeed * 5);
			}else
			{
					Quaternion lookAt = Quaternion.LookRotation( ballController.position.FloorPosition() - position );
					thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, lookAt, Time.deltaTime * (0.5f + moveSpeed) * 5);
			}
		}else{
			moveSpeed = 0f;
			Vector3 relativePosition = ballController.position.FloorPosition() - position;
			// Guards LookRotation against a zero vector when the ball sits directly at the
			// referee's floor position.
			if( relativePosition != Vector3.zero )
			{
				Quaternion lookAt = Quaternion.LookRotation( relativePosition );
				thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, lookAt, Time.deltaTime * (0.5f + moveSpeed) * 5);
			}
		}

		animatorController.SetFloat("MoveSpeed", moveSpeed);
	}

	public void TossBall()
	{
		print("WOW");
		animatorController.SetBool("TossBall", true);

	}

	/// <summary>
	/// Pair of court points. Because this is a struct, the setters change the copy they are called
	/// on and return a copy, so chained calls must use the returned value, as Awake does.
	/// </summary>
	public struct PathWay
	{
		public Vector3 point1;
		public Vector3 point2;

		public PathWay SetPoint1(Vector3 point)
		{
			point1 = point;
			return this;
		}

		public PathWay SetPoint2(Vector3 point)
		{
			point2 = point;
			return this;
		}

		public bool HasPoint(Vector3 point)
		{
			return point1 == point || point2 == point;
		}
		public Vector3 OtherPoint(Vector3 point)
		{
			// Any point other than point1, including one matching neither end, returns point1.
			if(point1 == point)
			{
				return point2;
			}
			return point1;
		}
	}
}
