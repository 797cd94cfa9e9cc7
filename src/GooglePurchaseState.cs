/// <summary>
/// Purchase states: purchased, canceled or refunded.
/// </summary>
public enum GooglePurchaseState {
	PURCHASED,
	CANCELED,
	REFUNDED
}
