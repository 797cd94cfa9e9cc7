/// <summary>
/// Purchase item kinds: consumable or non-consumable.
/// </summary>
public enum UM_InAppType {
	Consumable,
	NonConsumable
}
