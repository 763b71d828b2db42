/// <summary>
/// The main menu buttons the first-time tour points at; the names are saved as text.
/// </summary>
public enum TourArea
{
	PlaySingleGame,
	Campaign,
	Store
}
