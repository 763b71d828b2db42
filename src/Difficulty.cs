/// <summary>
/// Rises with the difficulty, so a higher value is a better trophy. None is another name of NONE.
/// </summary>
public enum Difficulty
{
	NONE = 0,
	None = NONE,
	ROOKIE = 1,
	VETERAN = 2,
	LEGEND = 3,
	HARDCORE = 4
}
