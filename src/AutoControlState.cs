/*
 * State-machine state that hands a player to a RAIN AI rig. On entry it resets its timer fields,
 * snaps the position, clears simulated input and caches the rig. Each Act then lets the AI think
 * before moving the player.
 */
using UnityEngine;
using System;


public class AutoControlState : FSMState
{

    public PlayerController player;

    private float elapsed;
    private float duration;

    private Vector3 designatedPosition;

    private RAIN.Core.AIRig aiRig;

    private float sampleRange = 6f;

    public AutoControlState(int id) : base(id)
    {

    }

    public override void DoBeforeEntering()
    {
        elapsed = 0.0f;
        duration = 1f;

        designatedPosition = Vector3.zero;

        sampleRange = UnityEngine.Random.value * 6f + 1f;
        sampleRange = 6f;

        player.thisTransform.position = player.thisTransform.position.FloorPosition();

        player.SimulateAnalogDirection(Vector3.zero);

        // The rig is looked up once and kept across later entries into this state.
        if (aiRig == null) {
            aiRig = player.gameObject.GetComponent<RAIN.Core.AIRig>();
        }
        player.UpdateFaceMode(FaceSwapper.FaceMode.normal);

    }

    public override void DoBeforeLeaving()
    {

    }

    public override void Act (float deltaTime)
    {
        aiRig.AI.Think();
        player.Move(deltaTime);
        // If the AI left no move direction, the simulated analog input is zeroed too.
        if (player.moveDirection == Vector3.zero) {
            player.SimulateAnalogDirection(Vector3.zero);

        }
    }

}
