/*
 * Drives one basketball player on the court: it owns the player's action state machine, turns
 * movement input into motion and facing, and picks shot, steal and push actions from distances and
 * ratings. Each player is linked to one teammate and one matchup, and the matchup's teammate is
 * the second opponent the code reaches. Control passes between user and AI through
 * mainActionStatedID and the deferred nextMainActionStateID, which Update applies once the machine
 * sits in a control state. Requested actions either switch the machine at once or wait in
 * actionStateQueues until the player returns to its main state. Initialize must run after Awake
 * and before Update does any work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RAIN.Core;
using RAIN.Action;

public class PlayerController : MonoBehaviour
{
	[System.Serializable]
	public enum ActionStateID
	{
        NullStateID = 0,
		Control,
		AutoControl,
        Blocking,
        Pass,
		Shooting,
		Layup,
		Dunk,
		PumpFake,
        Steal,
		GatherStep, 
        Push,
		Jumper,
        Inbound,
        Knockback,
        Rebound,
        Idle,
        BasicMove,
        DribbleChange,
        PushCounter,
	}

    [System.Serializable]
    public enum TauntType
    {
        None,
        Win,
        Lose,
        Cheer
    }

    public TauntType taunt = TauntType.None;
    
	public int id;

	/// <summary>
	/// Text of the current state ID, refreshed every frame in Update, even before initialization.
	/// </summary>
	public string currentAction;

	[HideInInspector]
	public Transform thisTransform;

	[HideInInspector]
	public PlayerAnimatorController animatorController;
	
	public FSMSystem fsmAction;
    public BasketController basketController;

	[HideInInspector]
	public Transform basketTransform;
	
	public Transform rightHandTransform;
    public Transform leftHandTransform;
	
	public Vector3 dunkBallPosition;
	
	public BallController ball;

    /// <summary>
    /// Keeps the player's main state (Control for the user, AutoControl for AI); the action the
    /// machine returns to after other actions end.
    /// </summary>
    private ActionStateID _mainActionStatedID;
	public ActionStateID mainActionStatedID
    {
        get
        {
            return _mainActionStatedID;
        }

        // Setting this also shows or hides the user indicator, so playerIndicator must be assigned
        // before the first assignment.
        set
        {
            _mainActionStatedID = value;

            if(_mainActionStatedID == ActionStateID.Control)
            {
                playerIndicator.ShowUserIndicator(true);
            }
            else
            {
                playerIndicator.ShowUserIndicator(false);
            }
        }
    }

    /// <summary>
    /// Main state waiting to be applied; Update copies it into mainActionStatedID and only clears
    /// it once the machine is in Control or AutoControl.
    /// </summary>
    public ActionStateID nextMainActionStateID = ActionStateID.NullStateID;

    public int courtBasketID;
    public PlayerController teammatePlayer;
    /// <summary>
    /// While the matchup is switched, this player guards its original matchup's teammate instead of
    /// the original matchup itself.
    /// </summary>
    public PlayerController matchupPlayer
    {
        get
        {
            if (isSwitchedMatchup)
            {
                return originalMatchup.teammatePlayer;
            }
            else
            {
                return originalMatchup;
            }
        }
    }
    
    public int playerID;

    public GameObject PlayerAvatarGO;

    public bool isInitialized = false;
    public System.Action<PlayerController> onReadyTriggered;

    /// <summary>
    /// Works as a FIFO over actionStateQueues: get peeks at the head or gives NullStateID when the
    /// queue is empty; setting NullStateID drops the head, and any other value is appended to the
    /// tail, not stored.
    /// </summary>
    private ActionStateID queuedActionStatedID
    {
        get
        {
            if (actionStateQueues.Count > 0)
            {
                return actionStateQueues[0];
            }
            else
            {
                return ActionStateID.NullStateID;
            }
        }

        set
        {
            if (value == ActionStateID.NullStateID)
            {
                if (actionStateQueues.Count > 0)
                {
                    actionStateQueues.RemoveAt(0);
                }
            }
            else
            {
                actionStateQueues.Add(value);
            }
        }
    }

    /// <summary>
    /// Actions requested while the player was busy; ChangeActionState takes them one at a time,
    /// oldest first.
    /// </summary>
    public List<ActionStateID> actionStateQueues;
    
    public void ClearActionQueue()
    {
        actionStateQueues.Clear();
    }

    [HideInInspector]
    public PlayerIndicator playerIndicator;
    public bool isGrounded = true;
    public bool canDribble;

    public float moveSpeed;
    public float speedBoostDuration;

    public float jumpshotLeap = 1.0f;

    public float knockback;
    
    public Vector3 moveDirection;
    
    public BSGameManager gameManager;

    public PlayerStatsTracker statsTracker;
    public PlayerRatingAnalyzer rating;
    public PlayerSituationAnalyzer situation;
    public PlayerTendencyAnalyzer tendency;

    private FaceSwapper faceSwapper;
    
    /// <summary>
    /// When isSwitchedMatchup is set, matchupPlayer resolves through this player's teammatePlayer.
    /// </summary>
    public PlayerController originalMatchup;//Original defender
    private bool isSwitchedMatchup = false;
    
    private InControl.InputDevice inputDevice;

    public Vector3 position
    {
        get
        {
            return thisTransform.position;
        }

        set
        {
            thisTransform.position = value;
        }
    }

    public Vector3 floorPosition
    {
        get
        {
            return thisTransform.position.FloorPosition();
        }
    }

    /// <summary>
    /// Blends a point near the back (left) hand with one near the front (right) hand. Each point
    /// moves off the hand by ballY, by up to 1.5 ball radii along the hand's up axis and 0.5 along
    /// its right axis, in opposite directions for the two hands. innerBallX picks the spot between
    /// them: softMirror -1 gives 0 (back hand), and softMirror 1 with ballX 1 gives the front hand.
    /// With softMirror 0 and ballX 1, innerBallX is 0.5, the midpoint.
    /// </summary>
    public Vector3 handPosition
    {
        get
        {
            Vector3 backHandPosition = Vector3.Lerp(leftHandTransform.position, leftHandTransform.position + leftHandTransform.up * -ball.ballRadius * 1.5f + leftHandTransform.right * -ball.ballRadius * 0.5f, animatorController.ballY);
            Vector3 frontHandPosition = Vector3.Lerp(rightHandTransform.position, rightHandTransform.position + rightHandTransform.up * ball.ballRadius * 1.5f + rightHandTransform.right * ball.ballRadius * 0.5f, animatorController.ballY);
            // inner ball movement controll 
            float innerBallX = animatorController.ballX * ((animatorController.softMirror + 1) * 0.5f);
            // modify
            Vector3 bHandPos = backHandPosition + ((frontHandPosition - backHandPosition) * innerBallX);
            
            // While dribbling on the ground, height runs from one ball radius (ball at floor) up
            // to hand height by ballY, then scales by |softMirror|, so at softMirror 0 the height
            // is 0; ballZ pushes the ball up to 0.25 ahead of the body.
            if (animatorController.isBallHandle && animatorController.isGrounded)
            {
                bHandPos.y = Mathf.Lerp(ball.ballRadius, bHandPos.y, animatorController.ballY);
                bHandPos.y *= Mathf.Abs(animatorController.softMirror);
                
                bHandPos = Vector3.Lerp(bHandPos, bHandPos + thisTransform.forward * 0.25f, animatorController.ballZ);
            }

            return bHandPos;
        }
    }

    public bool isLefty;

    public float height;

    /// <summary>
    /// The stats and analyzer objects and the state machine are built here, so they exist before
    /// Initialize or any other script's Start runs.
    /// </summary>
    void Awake()
    {
        actionStateQueues = new List<ActionStateID>();

        thisTransform = base.transform;
        moveDirection = Vector3.zero;

        speedBoostDuration = 0;

        moveSpeed = 6.0f;

        canDribble = true;
        
        statsTracker = new PlayerStatsTracker(this);
        rating = new PlayerRatingAnalyzer(this);
        situation = new PlayerSituationAnalyzer(this);
        tendency = new PlayerTendencyAnalyzer(this);

        MakeFSM();
    }

    void OnDestroy()
    {
        statsTracker.RemovePlayerControllerReference();
    }

    public bool IsElectrified()
    {
        return GetTeamMomentumLevel() >= 2;
    }

    /// <summary>
    /// Sides are told apart by the sign of courtBasketID (opponents hold ball.teamID ==
    /// -courtBasketID), so momentum favouring the other side gives a negative level here; for
    /// example, momentumSide 2 gives 2 for courtBasketID 1 and -2 for -1.
    /// </summary>
    public int GetTeamMomentumLevel()
    {
        return BSGameManager.momentumSide * courtBasketID;
    }

    public float MoveSpeed()
    {
        return rating.GetMoveSpeed() + rating.GetSpeedBoost(speedBoostDuration);
    }

    /// <summary>
    /// The default mode passes through unchanged; any other requested mode is replaced by
    /// expression1 or expression2 at even odds.
    /// </summary>
    public void UpdateFaceMode(FaceSwapper.FaceMode mode)
    {
        if (mode != default(FaceSwapper.FaceMode))
        {
            if (Random.value > 0.5f)
            {
                mode = FaceSwapper.FaceMode.expression1;
            }
            else
            {
                mode = FaceSwapper.FaceMode.expression2;
            }
        }

        faceSwapper.ChangeFaceMode(mode);
    }

    // Use this for initialization
    void Start ()
    {
        
    }

    /// <summary>
    /// Requires basketController to be assigned; sets isInitialized, which gates Update, OnEnable
    /// and OnDisable.
    /// </summary>
    public void Initialize()
    {
        animatorController = base.GetComponentInChildren<PlayerAnimatorController>();
        basketTransform = basketController.basketTransform;
        
        faceSwapper = GetComponentInChildren<FaceSwapper>();

        isInitialized = true;
    }
    
    /// <summary>
    /// Flips the switched flag on all four players. Because this player's flag flips first,
    /// matchupPlayer already resolves through the new pairing, but since it and its teammate are
    /// both opponents, the same two opponents are set either way.
    /// </summary>
    public void SwitchMatchup()
    {
        isSwitchedMatchup = !isSwitchedMatchup;
        teammatePlayer.isSwitchedMatchup = isSwitchedMatchup;
        
        //Switch matchup players also
        matchupPlayer.isSwitchedMatchup = isSwitchedMatchup;
        matchupPlayer.teammatePlayer.isSwitchedMatchup = isSwitchedMatchup;
    }

    /// <summary>
    /// Only this player and its teammate are reset here; the opponents' flags are left as they
    /// were.
    /// </summary>
    public void RestoreMatchup()
    {
        isSwitchedMatchup = false;
        teammatePlayer.isSwitchedMatchup = false;
    }
    
    // Update is called once per frame
    void Update ()
    {
        currentAction = ((ActionStateID)fsmAction.currentStateID).ToString();

        if (!isInitialized)
        {
            return;
        }

        if (fsmAction != null)
            fsmAction.CurrentState.Act(Time.deltaTime);

        // The user switches control to the teammate with L or the device's Action3 only while not
        // holding the ball; both calls are soft, so the teammate becomes Control one frame later
        // through nextMainActionStateID.
        if(mainActionStatedID == ActionStateID.Control && !isOnBall())
        {
            inputDevice = InControl.InputManager.ActiveDevice;

            if(Input.GetKeyDown(KeyCode.L) || inputDevice.Action3.WasPressed)
            {
                SetupControl(false, false, true);
                teammatePlayer.SetupControl(true, false, true);
            }
        }

        // If the teammate has user control but this player now handles the ball in AutoControl,
        // control moves to the ball handler.
        if(teammatePlayer.mainActionStatedID == ActionStateID.Control && isOnBall() && mainActionStatedID == ActionStateID.AutoControl)
        {
            SetupControl(true, false, true);
            teammatePlayer.SetupControl(false, false, true);
        }
        
        if(speedBoostDuration > 0)
        {
            speedBoostDuration -= Time.deltaTime;

            if(speedBoostDuration <= 0)
            {
                speedBoostDuration = 0;
            }
        }

        // mainActionStatedID is reassigned every frame while a value is pending; the machine
        // switches only from a control state, so an action in progress finishes first.
        if(nextMainActionStateID != ActionStateID.NullStateID)
        {
            mainActionStatedID = nextMainActionStateID;

            if (fsmAction.CurrentStateID == (int)ActionStateID.AutoControl || fsmAction.CurrentStateID == (int)ActionStateID.Control)
            {
                ChangeActionState(nextMainActionStateID);
                nextMainActionStateID = ActionStateID.NullStateID;
            }
        }
	}

    /// <summary>
    /// willUserControl with soft sets AutoControl now but Control as the pending state, so the
    /// indicator is on while the main state has not yet changed. Without force the change waits for
    /// Update; with force the machine switches to the main state at once, and any queued action can
    /// replace it in ChangeActionState.
    /// </summary>
    public void SetupControl(bool willUserControl, bool force = false, bool soft = false)
    {
        if(willUserControl)
        {
            if (!soft)
            {
                mainActionStatedID = ActionStateID.Control;
            }
            else
            {
                mainActionStatedID = ActionStateID.AutoControl;
            }
        }
        else
        {
            mainActionStatedID = ActionStateID.AutoControl;
        }

        if(!force)
        {
            if(willUserControl)
            {
                nextMainActionStateID = ActionStateID.Control;
            }
            else
            {
                nextMainActionStateID = ActionStateID.AutoControl;
            }
        }
        else
        {
            ChangeActionState(mainActionStatedID);
        }
            
        playerIndicator.ShowUserIndicator(willUserControl);
    }

	/// <summary>
	/// Registers 16 states, each given this player; BasicMove, DribbleChange and PushCounter get no
	/// state here.
	/// </summary>
	void MakeFSM()
	{
		fsmAction = new FSMSystem();

		fsmAction.AddState(new ControlActionState((int)PlayerController.ActionStateID.Control)
        {
			player = this
		});
		
        fsmAction.AddState(new AutoControlState((int)PlayerController.ActionStateID.AutoControl)
        {
			player = this
		});

        fsmAction.AddState(new BlockingActionState((int)PlayerController.ActionStateID.Blocking)
        {
			player = this
		});

        fsmAction.AddState(new PassActionState((int)PlayerController.ActionStateID.Pass)
        {
			player = this
		});
		
        fsmAction.AddState(new ShootingActionState((int)PlayerController.ActionStateID.Shooting)
        {
			player = this
		});
		
        fsmAction.AddState(new LayupActionState((int)PlayerController.ActionStateID.Layup)
        {
			player = this
		});
		
        fsmAction.AddState(new DunkActionState((int)PlayerController.ActionStateID.Dunk)
        {
			player = this
		});
		
        fsmAction.AddState(new PumpFakeActionState((int)PlayerController.ActionStateID.PumpFake)
        {
			player = this
		});

        fsmAction.AddState(new StealActionState((int)PlayerController.ActionStateID.Steal)
        {
			player = this
		});

        fsmAction.AddState(new GatherStepActionState((int)PlayerController.ActionStateID.GatherStep)
        {
            player = this
        });

        fsmAction.AddState(new PushActionState((int)PlayerController.ActionStateID.Push)
        {
			player = this
		});

        fsmAction.AddState(new JumperActionState((int)PlayerController.ActionStateID.Jumper)
        {
			player = this
		});

        fsmAction.AddState(new InboundActionState((int)PlayerController.ActionStateID.Inbound)
        {
			player = this
		});

        fsmAction.AddState(new KnockbackActionState((int)PlayerController.ActionStateID.Knockback)
        {
			player = this
		});
        
        fsmAction.AddState(new ReboundActionState((int)PlayerController.ActionStateID.Rebound)
        {
			player = this
		});

        fsmAction.AddState(new IdleActionState((int)PlayerController.ActionStateID.Idle)
        {
			player = this
		});
	}
    
	/// <summary>
	/// From Null, Control, AutoControl or Idle the action starts now; from any other state it is
	/// appended to the queue. For example, Pass requested during Shooting waits until Shooting
	/// changes back to the main state.
	/// </summary>
	public void QueueActionState(ActionStateID newActionStateID)
	{
        if (fsmAction.CurrentStateID == (int)ActionStateID.NullStateID
            || fsmAction.CurrentStateID == (int)ActionStateID.Control
            || fsmAction.CurrentStateID == (int)ActionStateID.AutoControl
            || fsmAction.CurrentStateID == (int)ActionStateID.Idle
           )
        {
            ChangeActionState(newActionStateID);
        }
        else
        {
            //Stack queue based on actionStateQueues's count 
            queuedActionStatedID = newActionStateID;
        }
	}

    /// <summary>
    /// A request to return to the main state is replaced by the oldest queued action, which is
    /// dequeued, so queued actions run before control resumes. While the game is not in play, only
    /// Idle, Inbound and Jumper are allowed and other requests are dropped, queued or not.
    /// </summary>
    public void ChangeActionState(ActionStateID newActionStateID)
    {
        //Queue control changer
        ActionStateID nextActionStateID = newActionStateID;
        if (queuedActionStatedID != ActionStateID.NullStateID && newActionStateID == mainActionStatedID)
        {
            nextActionStateID = queuedActionStatedID;
            queuedActionStatedID = ActionStateID.NullStateID;
        }

        if (!gameManager.isPlay && nextActionStateID != ActionStateID.Idle && nextActionStateID != ActionStateID.Inbound && nextActionStateID != ActionStateID.Jumper)
        {
            return;
        }
        
        fsmAction.ChangeState((int)nextActionStateID);
    }
	
	/// <summary>
	/// Dot product with the unit direction to the fixed basket; above 0.5 means moving at least
	/// half-speed toward the basket, for full-length input within 60 degrees of it. Close in (under
	/// 3.5) that gives a dunk or layup; far out, or moving away, gives a jump shot, except that
	/// under 1 the direction is ignored.
	/// </summary>
	public void Shoot()
	{
        Vector3 shootingVector = basketController.fixedBasketPosition.FloorPosition() - thisTransform.position.FloorPosition();
        shootingVector.Normalize();
        
        float angle = Vector3.Dot(moveDirection, shootingVector);
        
        float sqrFloorDistanceFromBasket = GetFloorDistanceFromBasket();
        if (angle > 0.5f || sqrFloorDistanceFromBasket < 1)
        {
            if (sqrFloorDistanceFromBasket < 3.5f)
            {
                // Dunk chance is 0.25 + 0.75 × dunk rating × dunk handicap, for example rating 0.6
                // with handicap 1 gives 0.7; an electrified player always dunks.
                if (Random.value < 0.25f + 0.75f * rating.dunk.GetValue() * tendency.GetDunkHandicap() || IsElectrified())
                {
                    ChangeActionState(ActionStateID.Dunk);
                }
                else
                {
                    ChangeActionState(ActionStateID.Layup);
                }
            }
            else
            {
                ChangeActionState(ActionStateID.Shooting);
            }
        }
        else
        {
            ChangeActionState(ActionStateID.Shooting);
        }
	}

    /// <summary>
    /// Pushes when the ball is loose, held by this player's own side, or when the opposing ball
    /// owner is more than 3 away while some opponent is within 3 and the ball is not in flight from
    /// a pass; otherwise tries a steal.
    /// </summary>
    public void StealPush()
    {
        PlayerController nextOpponent;
        float floorDistanceBetweenOpponent = GetNearestFloorOpponent(out nextOpponent);

        if (ball.ownerPlayer != null)
        {
            if (ball.teamID == -courtBasketID)
            {
                float floorDistance = 0;
                if (ball.ownerPlayer == matchupPlayer)
                {
                    floorDistance = situation.floorDistanceFromMatchup.GetValue();
                    
                }
                else
                {
                    floorDistance = situation.floorDistanceFromMatchupTeammate.GetValue();
                    
                }

                if (floorDistance > 3 && floorDistanceBetweenOpponent < 3 && ball.currentStatusID != BallController.StatusID.Passed)
                {
                    ChangeActionState(ActionStateID.Push);
                }
                else
                {
                    ChangeActionState(ActionStateID.Steal);
                }
            }
            else
            {
                ChangeActionState(ActionStateID.Push);
            }
        }
        else
        {
            ChangeActionState(ActionStateID.Push);
        }
    }
	
	/// <summary>
	/// Picks up a loose ball within range first, so a grab changes the ball checks below in the
	/// same frame.
	/// </summary>
	public void Move(float deltaTime)
    {
        GrabLooseBall();

        // Input longer than 1 is cut to unit length; shorter analog input keeps its magnitude,
        // which scales speed and turn rate.
        if (moveDirection.sqrMagnitude > 1)
        {
            moveDirection.Normalize();
        }
        
        if (moveDirection != Vector3.zero)
        {
            // A ball handler who can't dribble only turns on the spot and never moves.
            if (ball.ownerPlayer == this && ball.currentStatusID == BallController.StatusID.Handled && !canDribble)
            {
                thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, thisTransform.position.LookRotationY(thisTransform.position + moveDirection), deltaTime * 6);
            }
            else
            {
                Vector3 lookAtPosition = thisTransform.position + moveDirection;
                float facingDistance = 0;
                // Defending while the opponents hold the ball: within 2 of the matchup the player
                // faces the matchup, and stance is 2 − min(distance, 2), for example 0.5 away
                // gives 1.5, and 2 or more gives 0.
                if (ball.ownerPlayer != this && ball.teamID == matchupPlayer.courtBasketID && ball.currentStatusID != BallController.StatusID.LooseBall)
                {
                    
                    float floorDistanceFromMatchup = situation.floorDistanceFromMatchup.GetValue(0.3f);
                    if(floorDistanceFromMatchup < 2)
                    {
                        lookAtPosition = matchupPlayer.thisTransform.position.FloorPosition();
                    }

                    facingDistance = floorDistanceFromMatchup;
                    if(facingDistance > 2)
                    {
                        facingDistance = 2;
                    }
                
                    facingDistance = 2 - facingDistance;
                }
                
                animatorController.stance = facingDistance;
                
                if (animatorController.hasBall && !animatorController.isBallHandle)
                {
                    animatorController.isBallHandle = true;
                }

                float rotationFactor = 10;
                // While a teammate's pass is in the air, the player turns toward the ball at a
                // tenth of the usual turn rate.
                if (ball.currentStatusID == BallController.StatusID.Passed && ball.ownerPlayer != null && ball.ownerPlayer == teammatePlayer)
                {
                    lookAtPosition = ball.position;
                    rotationFactor = 1;
                }

                float forwardSpeed = Vector3.Dot(thisTransform.forward, moveDirection);
                float sideSpeed = Vector3.Dot(thisTransform.right, moveDirection);
                
                // Sideways input beyond ±0.25 sets the dribble hand through Mirror; inside that
                // band the hand stays as it was.
                if (ball.ownerPlayer == this && ball.currentStatusID == BallController.StatusID.Handled && animatorController.isBallHandle)
                {
                    if (sideSpeed > 0.25f)
                    {
                        animatorController.Mirror(false);
                    }
                    
                    if (sideSpeed < -0.25f)
                    {
                        animatorController.Mirror(true);
                    }
                }
                
                // Turn rate scales with squared input length, so half-stick input turns at a
                // quarter of full speed.
                thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, thisTransform.position.LookRotationY(lookAtPosition), deltaTime * (rotationFactor * moveDirection.sqrMagnitude));

                // The step is clamped to the court first, then pushed away from each opponent
                // closer than 0.5, for example 0.3 away moves 0.2 farther, so the push can carry
                // the player past the clamped bound.
                Vector3 translation = thisTransform.position + moveDirection * MoveSpeed() * deltaTime;
                translation = LimitBounds(translation);

                float minDistanceFromOpponent = 0.5f;

                float floorDistance = situation.floorDistanceFromMatchup.GetValue();
                if (floorDistance < minDistanceFromOpponent)
                {
                    translation += (translation - matchupPlayer.thisTransform.position.FloorPosition()).normalized * (minDistanceFromOpponent - floorDistance);
                }

                floorDistance = situation.floorDistanceFromMatchupTeammate.GetValue();

                if (floorDistance < minDistanceFromOpponent)
                {
                    translation += (translation - matchupPlayer.teammatePlayer.thisTransform.position.FloorPosition()).normalized * (minDistanceFromOpponent - floorDistance);
                }

                thisTransform.position = translation;

                animatorController.isRunning = true;
                thisTransform.position = translation;
                animatorController.forwardSpeed = forwardSpeed * MoveSpeed() * 0.2f;
                animatorController.sideSpeed = sideSpeed * MoveSpeed() * 0.2f;
			}
		}
		else
		{
			animatorController.isRunning = false;
            animatorController.forwardSpeed = 0;
            animatorController.sideSpeed = 0;
		}

        if (ball.ownerPlayer == this && ball.currentStatusID == BallController.StatusID.Handled && animatorController.isBallHandle)
        {
            statsTracker.ballHog += deltaTime;
        }
	}
    
    /// <summary>
    /// Needs a loose ball and situation.distanceFromBall below range; a successful grab sets
    /// hasBall, and if the teammate was user-controlled, control moves to this player unless the
    /// debugger's beck mode is on.
    /// </summary>
    public bool GrabLooseBall(float range = 1f)
    {
        bool result = false;

        if(ball.currentStatusID == BallController.StatusID.LooseBall)
        {
            if (situation.distanceFromBall.GetValue() < range)
            {
                result = ball.Grabbed(this);
                animatorController.hasBall = result;
                
                if(BSDebugger.instance.isBeckMode)
                {
                    return result;
                }
                
                if(result && teammatePlayer.mainActionStatedID == ActionStateID.Control)
                {
                    SetupControl(true);
                    teammatePlayer.SetupControl(false);
                }
            }
        }

        return result;
    }

	/// <summary>
	/// The ball handler, and a player receiving a pass from the teammate, stay inside ±COURT_BOUNDS
	/// on x and z; every other player may go 1 unit further. Height is never clamped.
	/// </summary>
	public Vector3 LimitBounds(Vector3 nextPosition)
    {
        //Allow ball outbound under 1 meter
        int courtGraceZone = 0;
        if ((ball.currentStatusID == BallController.StatusID.Handled && ball.ownerPlayer == this) ||
             (ball.currentStatusID == BallController.StatusID.Passed && ball.ownerPlayer == teammatePlayer))
        {
            courtGraceZone = 0;
        }
        else
        {
            courtGraceZone = 1;
        }
        
        //Limit boundary of x
        if (nextPosition.x > BSGameplaySettings.COURT_BOUNDS_X + courtGraceZone)
        {
            nextPosition.x = BSGameplaySettings.COURT_BOUNDS_X + courtGraceZone;
        }
        else if (nextPosition.x < -BSGameplaySettings.COURT_BOUNDS_X - courtGraceZone)
        {
            nextPosition.x = -BSGameplaySettings.COURT_BOUNDS_X - courtGraceZone;
        }
        
        //Limit boundary of z
        if (nextPosition.z > BSGameplaySettings.COURT_BOUNDS_Z + courtGraceZone)
        {
            nextPosition.z = BSGameplaySettings.COURT_BOUNDS_Z + courtGraceZone;
        }
        else if (nextPosition.z < -BSGameplaySettings.COURT_BOUNDS_Z - courtGraceZone)
        {
            nextPosition.z = -BSGameplaySettings.COURT_BOUNDS_Z - courtGraceZone;
        }

        return nextPosition;
    }

	/// <summary>
	/// From 8 outward, accuracy is shoot rating / (distance × 0.5), for example 0.8 at 10 gives
	/// 0.16. Inside 8 it moves from the rating toward 1 as the player nears the basket, for example
	/// rating 0.6 at 4 gives alpha 0.5 and 0.8.
	/// </summary>
	public float GetAccuracy(float accuracyDelay = 0)
    {
        float difficulty = BSGameplaySettings.shoot_difficulty;

        float sqrFloorDistanceFromBasket = situation.floorDistanceFromBasket.GetValue(accuracyDelay);

        float result = 0;

        if(sqrFloorDistanceFromBasket >= 8f)
        {
            result = rating.shoot.GetValue() / (sqrFloorDistanceFromBasket * 0.5f);
        }
        else
        {
            float alpha = (8f - sqrFloorDistanceFromBasket) / 8f;
            result = rating.shoot.GetValue() + (1 - rating.shoot.GetValue()) * alpha;
        }

        return result;
    }

    public int GetPointDifferential()
    {
        return gameManager.GetPointDifferential(courtBasketID);
    }

    public bool IsCurrentState(ActionStateID stateID)
    {
        return fsmAction.currentStateID == (int) stateID;
    }

    public Vector3 fakeAnalogDirection;
    /// <summary>
    /// Moves the simulated stick toward the Norm() of the target by at most 4 × deltaTime per call,
    /// so AI direction changes ramp like a real stick instead of snapping.
    /// </summary>
    public void SimulateAnalogDirection(Vector3 _fakeAnalogDirection)
    {
        _fakeAnalogDirection = _fakeAnalogDirection.Norm();

        fakeAnalogDirection = Vector3.MoveTowards(fakeAnalogDirection, _fakeAnalogDirection, Time.deltaTime * 4f);

        moveDirection = fakeAnalogDirection;
    }

    /// <summary>
    /// The angle is divided by 180, so 90 gives 0.5.
    /// </summary>
    public float AngleBetweenPositions(Vector3 fromPos, Vector3 toPos)
    {
        float result = thisTransform.position.FloorPosition().AbsAngleAxisXZ(fromPos, toPos);

        if (result != 0)
        {
            result /= 180f;
        }

        return result;
    }
    
    public void UpdateShootAccuracyIndicator(float accuracy)
    {
        playerIndicator.UpdateShootAccuracyIndicator(accuracy);
    }

    /// <summary>
    /// The animator is enabled or disabled only after Initialize has found animatorController.
    /// </summary>
    void OnEnable()
    {
        if(isInitialized)
            animatorController.thisAnimator.enabled = true;
    }

    void OnDisable()
    {
        if (isInitialized)
            animatorController.thisAnimator.enabled = false;
    }

    public Vector3 GetBasketPosition()
    {
        
        Vector3 result = basketTransform.position;
        return result;
    }

    /// <summary>
    /// Floor distance to the nearer of the two opponents, returned through opponent; a tie picks
    /// the matchup.
    /// </summary>
    public float GetNearestFloorOpponent(out PlayerController opponent)
    {
        float result = 0;

        float matchupFloorDistance = Vector3.Distance(thisTransform.position.FloorPosition(), matchupPlayer.thisTransform.position.FloorPosition());
        float matchupTeammateFloorDistance = Vector3.Distance(thisTransform.position.FloorPosition(), matchupPlayer.teammatePlayer.thisTransform.position.FloorPosition());

        if (matchupFloorDistance <= matchupTeammateFloorDistance)
        {
            result = matchupFloorDistance;
            opponent = matchupPlayer;
        }
        else
        {
            result = matchupTeammateFloorDistance;
            opponent = matchupPlayer.teammatePlayer;
        }

        return result;
    }

    public float GetFloorDistanceFromOpponent(PlayerController opponent)
    {
        float result = Vector3.Distance(thisTransform.position, opponent.thisTransform.position.FloorPosition());
        return result;
    }

    public float GetDistanceFromMatchup()
    {
        float result = Vector3.Distance(thisTransform.position, matchupPlayer.thisTransform.position);
        return result;
    }

    /// <summary>
    /// Measures from one unit above the player's position, plus offset, to the ball.
    /// </summary>
    public float GetDistanceFromBall(Vector3 offset = default(Vector3))
    {
        float result = Vector3.Distance(thisTransform.position + Vector3.up + offset, ball.thisTransform.position);
        return result;
    }

    public float GetFloorDistanceFromBall(Vector3 offset = default(Vector3))
    {
        float result = Vector3.Distance(thisTransform.position.FloorPosition() + offset, ball.thisTransform.position.FloorPosition());
        return result;
    }

    /// <summary>
    /// Needs a ball owner; ownerPlayer must not be null.
    /// </summary>
    public float GetDistanceFromBallOwner()
    {
        float result = Vector3.Distance(thisTransform.position, ball.ownerPlayer.thisTransform.position);
        return result;
    }

    public float GetDistanceFromBasket()
    {
        Vector3 basketPosition = GetBasketPosition();
        float result = Vector3.Distance(thisTransform.position, basketPosition);
        return result;
    }

    public float GetFloorDistanceFromBasket()
    {
        float result = thisTransform.position.FloorDistance(GetBasketPosition().FloorPosition());
        return result;
    }

    /// <summary>
    /// If the teammate is not in this player's main state, it counts as busy and this player is
    /// treated as closer; otherwise the floor distances to the ball decide, and a tie favours the
    /// teammate.
    /// </summary>
    public bool IsCloserToBall()
    {
        if (teammatePlayer.fsmAction.currentStateID != (int)mainActionStatedID)
        {
            return true;
        }

        float floorPositionDistance = Vector3.Distance(thisTransform.position.FloorPosition(), ball.thisTransform.position.FloorPosition());
        float floorPositionDistanceAlly = Vector3.Distance(teammatePlayer.thisTransform.position.FloorPosition(), ball.thisTransform.position.FloorPosition());
        
        return floorPositionDistance < floorPositionDistanceAlly;
    }

    public bool IsCloserForOffensiveRebound()
    {
        if (teammatePlayer.fsmAction.currentStateID != (int)mainActionStatedID)
        {
            return true;
        }

        float floorPositionDistance = Vector3.Distance(thisTransform.position.FloorPosition(), basketController.fixedBasketPosition.FloorPosition());
        float floorPositionDistanceAlly = Vector3.Distance(teammatePlayer.thisTransform.position.FloorPosition(), basketController.fixedBasketPosition.FloorPosition());

        return floorPositionDistance < floorPositionDistanceAlly;
    }

    /// <summary>
    /// Uses the matchup's basket, the one the opponents attack, where the offensive rebound check
    /// uses this player's own basket.
    /// </summary>
    public bool IsCloserForDefensiveRebound()
    {
        if (teammatePlayer.fsmAction.currentStateID != (int)mainActionStatedID)
        {
            return true;
        }

        float floorPositionDistance = Vector3.Distance(thisTransform.position.FloorPosition(), matchupPlayer.basketController.fixedBasketPosition.FloorPosition());
        float floorPositionDistanceAlly = Vector3.Distance(teammatePlayer.thisTransform.position.FloorPosition(), matchupPlayer.basketController.fixedBasketPosition.FloorPosition());

        return floorPositionDistance < floorPositionDistanceAlly;
    }

    public bool isOffense()
    {
        return ball.teamID == courtBasketID;
    }

    /// <summary>
    /// True only while this player owns the ball in Handled, Layup or Shooting status and this
    /// player's side has it.
    /// </summary>
    public bool isOnBall()
    {
        return ball.ownerPlayer == this && (ball.currentStatusID == BallController.StatusID.Handled || ball.currentStatusID == BallController.StatusID.Layup || ball.currentStatusID == BallController.StatusID.Shooting) && isOffense();
    }

    public bool isOffBall()
    {
        return ball.ownerPlayer == teammatePlayer && ball.currentStatusID == BallController.StatusID.Handled && isOffense();
    }

    /// <summary>
    /// True whenever this player isn't the owner, including when the teammate or an opponent holds
    /// the ball.
    /// </summary>
    public bool isLooseBall()
    {
        return (ball.ownerPlayer != this);
    }
}
