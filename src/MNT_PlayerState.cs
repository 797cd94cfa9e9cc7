/// <summary>
/// Player connection states: connecting, connected or disconnected.
/// </summary>
public enum MNT_PlayerState {
	Connecting,
	Connected,
	Disconnected
}
