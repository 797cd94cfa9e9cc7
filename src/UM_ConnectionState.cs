/// <summary>
/// Connection states: undefined, connecting, connected or disconnected.
/// </summary>
public enum UM_ConnectionState {
	UNDEFINED,
	CONNECTING,
	CONNECTED,
	DISCONNECTED
}
