using UnityEngine;

namespace BrivaVel.Rainless.Movement
{
	/// <summary>
	/// Off-ball offence: on the player's low-post urge, post up on the block beside the basket, on
	/// the side away from the teammate with the ball, and face the teammate once there.
	/// </summary>
	public class LowPostMovement
	{
		public bool Execute(PlayerController player)
		{
			if (player.tendency.lowPost.GetValue(3f) < 0.7f)
			{
				return false;
			}

			float zSign = player.teammatePlayer.thisTransform.position.z >= 0f ? 1f : -1f;
			Vector3 blockPosition = player.basketController.fixedBasketPosition.FloorPosition();
			blockPosition.x -= 1.5f * player.courtBasketID;
			blockPosition.z = 1.5f * -zSign;

			Vector3 velocity = blockPosition - player.floorPosition;
			if (velocity.magnitude < 1f)
			{
				player.thisTransform.rotation = Quaternion.Slerp(player.thisTransform.rotation, player.thisTransform.position.LookRotationY(player.teammatePlayer.floorPosition), Time.deltaTime * 5f);
			}

			player.SimulateAnalogDirection(velocity);
			return true;
		}
	}
}
