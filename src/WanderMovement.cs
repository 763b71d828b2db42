using UnityEngine;

namespace BrivaVel.Rainless.Movement
{
	/// <summary>
	/// Off-ball offence: now and then the player drifts to a random spot in the front court. Every
	/// two to four seconds it decides again whether to wander and where to.
	/// </summary>
	public class WanderMovement
	{
		Vector3 target;
		float nextPickTime;
		bool isWandering;

		public bool Execute(PlayerController player)
		{
			if (Time.time >= nextPickTime)
			{
				nextPickTime = Time.time + 2f + Random.value * 2f;
				isWandering = Random.value < 0.5f;
				target = new Vector3((1f + Random.value * 6f) * player.courtBasketID, 0f, (Random.value * 2f - 1f) * BSGameplaySettings.COURT_BOUNDS_Z * 0.8f);
			}

			if (!isWandering)
			{
				return false;
			}

			player.SimulateAnalogDirection(target - player.floorPosition);
			return true;
		}
	}
}
