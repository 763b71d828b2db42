/// <summary>
/// The league's twelve clubs come first (values 0-11, see TeamConfig.IsOfficialTeam), then the
/// national and all-star teams. The names are saved as text, so they must not change.
/// </summary>
public enum Teams
{
	Alaska = 0,
	BarakoBull = 1,
	Blackwater = 2,
	Ginebra = 3,
	GlobalPort = 4,
	Kia = 5,
	Meralco = 6,
	NLEX = 7,
	RainOrShine = 8,
	SanMiguel = 9,
	Purefoods = 10,
	TalkNText = 11,
	Gilas1 = 12,
	Gilas2 = 13,
	Gilas3 = 14,
	Gilas4 = 15,
	North2015 = 16,
	South2015 = 17,
	North2016 = 18,
	South2016 = 19,
	SelectTeam = 20
}
