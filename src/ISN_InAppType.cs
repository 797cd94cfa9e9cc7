/// <summary>
/// Purchase item kinds: consumable or non-consumable.
/// </summary>
public enum ISN_InAppType {
	Consumable,
	NonConsumable
}
