/// <summary>
/// Room lifecycle states, from empty through game started to closed.
/// </summary>
public enum MNT_RoomState {
	EMPTY,
	CREATED,
	CONNECTED,
	GAME_STARTED,
	CLOSED
}
