/// <summary>
/// The value is the conference's bit in PlayerConfig's activeConferences mask. Philippines,
/// Pilipinas and ASIA are other names of AllFilipinoCup, and Ranida of Renrivik; the full names are
/// declared first so ToString gives them.
/// </summary>
public enum Conference
{
	AllFilipinoCup = 0,
	Philippines = AllFilipinoCup,
	Pilipinas = AllFilipinoCup,
	ASIA = AllFilipinoCup,
	Commisioner = 1,
	Governors = 2,
	Renrivik = 3,
	Ranida = Renrivik,
	Christmas = 4
}
