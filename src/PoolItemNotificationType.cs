/// <summary>
/// Ways an item is notified: none, interface, SendMessage or BroadcastMessage.
/// </summary>
public enum PoolItemNotificationType {
	None,
	Interface,
	SendMessage,
	BroadcastMessage
}
