/// <summary>
/// How a store item is paid for. None counts as owned; Cash goes through the in-app purchase.
/// </summary>
public enum PaymentType
{
	None = 0,
	Free = 1,
	Coin = 2,
	Gem = 3,
	Cash = 4
}
