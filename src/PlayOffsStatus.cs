/// <summary>
/// Status of a playoffs stage that is still being played.
/// </summary>
public static class PlayOffsStatus
{
	public const DataStatus Inprogress = DataStatus.ongoing;
}
