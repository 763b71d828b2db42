public static class PlayerAreaExtensions
{
	/// <summary>
	/// True when the area is in the list; a null list holds nothing.
	/// </summary>
	public static bool Exist(this PlayerArea[] areas, PlayerArea area)
	{
		return areas != null && System.Array.IndexOf(areas, area) >= 0;
	}
}
