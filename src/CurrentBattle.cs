/// <summary>
/// One elimination game of a round, with its scores once it has been played.
/// </summary>
public class CurrentBattle
{
	public Teams teamA;
	public Teams teamB;
	public int teamAScore;
	public int teamBScore;
}
