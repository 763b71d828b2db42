using Boomlagoon.JSON;

/// <summary>
/// The player's profile and created-player slots, reached through SaveCore.PlayerSaveData.
/// </summary>
public interface IPlayerSaveData
{
	int HadRatedGame { get; set; }
	int AgreedTermsAndCondition { get; set; }
	Teams CurrentSelectedTeam { get; set; }
	int CurrentSelectedSlot { get; }

	void SavePlayerSlotData(int slotNumber, JSONObject playerObj);
	BasketPlayer GetPlayerData(int slotNumber);
	SlotItemCollection GetSlotItemCollection();
}
