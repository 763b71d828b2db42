/// <summary>
/// A plain class that declares no members or behavior of its own.
/// </summary>
public class RatingChart
{
}
