/// <summary>
/// Where a face looks relative to the camera, clockwise from North.
/// </summary>
public enum FacingDirection
{
	North,
	NorthEast,
	East,
	SouthEast,
	South,
	SouthWest,
	West,
	NorthWest
}
