/// <summary>
/// Connection states of a player: unknown, connected or disconnected.
/// </summary>
public enum GK_PlayerConnectionState {
	Unknown,
	Connected,
	Disconnected
}
