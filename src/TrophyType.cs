/// <summary>
/// An enum that declares no named values, so only casts produce values.
/// </summary>
public enum TrophyType
{
}
