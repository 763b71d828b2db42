/*
 * Turns keyboard and gamepad input into moves for a directly controlled player. Every frame it
 * first moves the player from the combined axes. It then maps J/Action1, K/Action2 and L/Action3
 * to rebound, shoot, block, gather step, steal/push or pass, depending on ball ownership and
 * whether the player is on offense. Entering and leaving both snap the player to the floor.
 */
using UnityEngine;
using InControl;

public class ControlActionState : FSMState
{
	public PlayerController player;
	private InputDevice inputDevice;
	public ControlActionState (int id): base(id)
	{

	}

	public override void DoBeforeEntering()
	{
		// Refreshed again at the start of every Act, so a controller switch takes effect on the
		// next frame.
		inputDevice = InputManager.ActiveDevice;
		player.moveDirection = Vector3.zero;
		player.thisTransform.position = player.thisTransform.position.FloorPosition();
		player.animatorController.isGrounded = true;
		player.UpdateFaceMode(FaceSwapper.FaceMode.normal);
	}

	public override void DoBeforeLeaving()
	{
		player.thisTransform.position = player.thisTransform.position.FloorPosition();
	}
	private void Action1()
	{
		// A ball with no owner always means a rebound attempt, whichever side the player is on.
		if(player.ball.ownerPlayer == null)
		{
			player.ChangeActionState(PlayerController.ActionStateID.Rebound);
		}
		else
		{
			if(player.isOffense())
			{
				if(player.isOnBall())
				{
					player.Shoot();
				}
			}
			else
			{
				player.ChangeActionState(PlayerController.ActionStateID.Blocking);
			}
		}
	}
	private void Action2()
	{
		if(player.isOffense())
		{
			if(player.isOnBall())
			{
				// GatherStepActionState sets speedBoostDuration to 1, so another gather step waits
				// until that value is zero or below.
				if(player.speedBoostDuration<=0 && player.canDribble)
				{
					player.ChangeActionState(PlayerController.ActionStateID.GatherStep);
				}
			}
			else
			{
				player.StealPush();
				return;
			}
		}
		else
		{
			player.StealPush();
			return;
		}
	}
	private void Action3()
	{
		if(player.isOffense())
		{
			if(player.isOnBall())
			{
				player.ChangeActionState(PlayerController.ActionStateID.Pass);
			}
		}
	}

	public override void Act (float deltaTime)
	{

		inputDevice = InputManager.ActiveDevice;

		MoveAct(deltaTime);

		// J and K test held state, so holding them acts every frame; L tests the press edge, so a
		// pass fires once per press. The order gives J priority over K, and K over L.
		if(Input.GetKey(KeyCode.J) || inputDevice.Action1.IsPressed)
		{
			Action1();
			return;
		}
		else if(Input.GetKey(KeyCode.K) ||inputDevice.Action2.IsPressed)
		{
			Action2();
			return;
		}
		else
		{
			if(Input.GetKeyDown(KeyCode.L) ||inputDevice.Action3.WasPressed)
			{
				Action3();
			}
		}
		// ====== DEBUG CODE ==========
		if(BSDebugger.instance.isShootUI)
		{
			// Text is built only while the debugger's shoot UI is enabled.
			string S = string.Empty;
			S += "SHOOT "+player.rating.shoot.GetValue()*10 +" player rating";
			S += "\nDIST "+player.situation.floorDistanceFromBasket.GetValue(0).ToString("F2") +" distance from basket";
			S += "\nDIST_MUL "+((20-player.situation.floorDistanceFromBasket.GetValue(0))/20).ToString("F2") +" [(20-DIST)/20]";
			S += "\nDIFF "+(BSGameplaySettings.shoot_difficulty*100).ToString("F2") +" settings";
			S += "\nACC "+player.GetAccuracy(0).ToString("F2") + " [(DIST_MUL)x(SHOOT/10)x((100-DIFF)/100)]";
			S += "\n"+(1-player.GetAccuracy(0)) + " [1-ACC] req release";
			BSDebugger.instance.shootingInfo = S;
		}
		// ====== DEBUG CODE ENDS ==========
	}
	private void MoveAct(float deltaTime)
	{
		// Keyboard and gamepad axes are added without clamping, so using both can give up to 2 on
		// an axis before Move.
		float Xaxis = Input.GetAxis("Horizontal");
		float Yaxis = Input.GetAxis("Vertical");
		if(inputDevice!=null)
		{
			Xaxis += inputDevice.Direction.X;
			Yaxis += inputDevice.Direction.Y;
		}


		player.moveDirection = new Vector3(Xaxis,0,Yaxis);
		player.Move(deltaTime);
	}
}
