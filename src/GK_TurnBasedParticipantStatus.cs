/// <summary>
/// Status of a participant in a turn-based match, from invited to done.
/// </summary>
public enum GK_TurnBasedParticipantStatus {
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}
