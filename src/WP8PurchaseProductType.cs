/// <summary>
/// Product kinds: consumable or durable.
/// </summary>
public enum WP8PurchaseProductType {
	Consumable,
	Durable
}
