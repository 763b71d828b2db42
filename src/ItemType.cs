/// <summary>
/// A SingleItem is equipped once bought and an Unlockable shows as unlocked; a Consumable (a coin
/// or gem pack) keeps its buy state, so it can be bought again.
/// </summary>
public enum ItemType
{
	SingleItem = 0,
	Unlockable = 1,
	Consumable = 2
}
