/// <summary>
/// A series with no winner yet is a draw, so neither side is shown as the loser.
/// </summary>
public static class WinStatus
{
	public const BracketStatus Draw = BracketStatus.OnGoing;
}
