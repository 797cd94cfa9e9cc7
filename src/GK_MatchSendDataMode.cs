/// <summary>
/// Delivery modes for match data: reliable or unreliable.
/// </summary>
public enum GK_MatchSendDataMode {
	RELIABLE,
	UNRELIABLE
}
