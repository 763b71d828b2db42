/// <summary>
/// Status of an elimination stage that is still being played.
/// </summary>
public static class EliminationStatus
{
	public const DataStatus Inprogress = DataStatus.ongoing;
}
