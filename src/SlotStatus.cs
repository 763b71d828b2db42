/// <summary>
/// State of a created-player slot; a slot starts Empty.
/// </summary>
public enum SlotStatus
{
	Empty,
	WithCharacter
}
