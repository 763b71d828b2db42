/*
 * Holds the player in a 0.25 s crossover with movement animation speeds zeroed. It sets
 * speedBoostDuration to 1 on every frame and on exit, then returns to the main action state, and
 * ControlActionState blocks another gather step while that boost is positive.
 */
using UnityEngine;
using InControl;

public class GatherStepActionState : FSMState
{
	public PlayerController player;
	private float duration;
	private float elapsed;
	bool isPassed;
	public GatherStepActionState (int id): base(id)
	{
		
	}

	public override void DoBeforeEntering()
	{
		duration = 0.25f;

		elapsed = 0;
		player.animatorController.isBallHandle = true;
		player.animatorController.Crossover();
		player.animatorController.forwardSpeed = 0f;
		player.animatorController.sideSpeed = 0f;

		player.UpdateFaceMode(FaceSwapper.FaceMode.expression1);
	}

	public override void DoBeforeLeaving()
	{
		
	}

	public override void Act (float deltaTime)
	{
		if(elapsed<duration)
		{
			elapsed += deltaTime;
			Vector3 basketPosition = player.basketController.fixedBasketPosition.FloorPosition();
			player.speedBoostDuration = 1;
		}
		else
		{
			player.ChangeActionState(player.mainActionStatedID);
			player.speedBoostDuration = 1;
		}
	}
}
