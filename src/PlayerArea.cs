/// <summary>
/// Where on the court a player is, for the electrified dunks.
/// </summary>
public enum PlayerArea
{
	FastBreak,
	ThreePointLane,
	MidRange,
	CloseRange
}
