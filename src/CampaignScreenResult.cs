/// <summary>
/// The campaign screen a save continues on.
/// </summary>
public enum CampaignScreenResult
{
	Team,
	Conference,
	Elimination,
	Playoffs
}
