/// <summary>
/// The twelve clubs as the trophy room names them (STARSHOTS is Purefoods).
/// </summary>
public enum TrophyTeam
{
	ALASKA,
	BARAKO,
	BLACKWATER,
	GINEBRA,
	GLOBALPORT,
	KIA,
	MERALCO,
	NLEX,
	RAINORSHINE,
	SANMIGUEL,
	STARSHOTS,
	TALKANDTEXT
}
