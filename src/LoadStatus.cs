/// <summary>
/// Result of loading the user model: NoSave when nothing was stored yet, so the defaults stay.
/// </summary>
public enum LoadStatus
{
	Success,
	NoSave
}
