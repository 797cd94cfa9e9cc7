/// <summary>
/// Purchase outcomes: succeeded, already purchased, not fulfilled or not purchased.
/// </summary>
public enum WP8PurchaseCodes {
	Succeeded,
	AlreadyPurchased,
	NotFulfilled,
	NotPurchased
}
