/// <summary>
/// Result of a save; Success is the only value it declares.
/// </summary>
public enum SaveStatus
{
	Success
}
