/// <summary>
/// Kinds of match: turn-based or real-time.
/// </summary>
public enum GK_MatchType {
	TurnBased,
	RealTime
}
