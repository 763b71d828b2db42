/// <summary>
/// Declares no members; a variable of this type holds zero by default.
/// </summary>
public enum AdDisplayType
{
}
