/// <summary>
/// Whether data is still ongoing or completed, numbered 0 and 1.
/// </summary>
public enum DataStatus
{
	ongoing = 0,
	completed = 1
}
