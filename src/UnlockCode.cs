/// <summary>
/// Codes a store item unlocks; the names are saved as text.
/// </summary>
public enum UnlockCode
{
	RemoveAds
}
