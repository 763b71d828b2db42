/// <summary>
/// Remembers whether the mode chosen on the play menu is the campaign, where created players are
/// left out of the rosters.
/// </summary>
public class CheckIfCampaign
{
	static CheckIfCampaign instance;
	public static CheckIfCampaign Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CheckIfCampaign();
			}
			return instance;
		}
	}

	public bool IsCampaign { get; set; }
}
