/// <summary>
/// The places of the court ad boards.
/// </summary>
public enum AdType
{
	CourtSide,
	RingSide,
	MiddleStadium,
	TopStadium
}
