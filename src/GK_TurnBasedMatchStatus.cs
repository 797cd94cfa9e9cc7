/// <summary>
/// States of a turn-based match, from unknown through matching.
/// </summary>
public enum GK_TurnBasedMatchStatus {
	Unknown,
	Open,
	Ended,
	Matching
}
