/// <summary>
/// Consume outcomes, from succeeded to server error.
/// </summary>
public enum WP8ConsumeCodes {
	Succeeded,
	NothingToFulfill,
	PurchasePending,
	PurchaseReverted,
	ServerError
}
