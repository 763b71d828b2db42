/// <summary>
/// Ordered from the guards to the center; players are sorted by this value.
/// </summary>
public enum BasketballPosition
{
	PointGuard = 0,
	ShootingGuard = 1,
	SmallForward = 2,
	PowerForward = 3,
	Center = 4
}
