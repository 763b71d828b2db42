/*
 * Puts the player in stance 0 with the idle animation and does nothing per frame; leaving it logs
 * and requests the main action state.
 */
using UnityEngine;
using InControl;

public class IdleActionState : FSMState
{
	public PlayerController player;
	public IdleActionState (int id): base(id)
	{

	}

	public override void DoBeforeEntering()
	{
		player.animatorController.stance = 0;
		player.animatorController.Idle();
	}

	public override void DoBeforeLeaving()
	{
		BSDebugger.Log("LEAVING");
		player.ChangeActionState(player.mainActionStatedID);
	}

	public override void Act (float deltaTime)
	{
	}
}
