/// <summary>
/// Outcome of a bracket: still being played, or which team won.
/// </summary>
public enum BracketStatus
{
	OnGoing,
	TeamAWinner,
	TeamBWinner
}
