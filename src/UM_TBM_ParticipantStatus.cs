/// <summary>
/// Participant statuses with explicit values; the value 3 is skipped.
/// </summary>
public enum UM_TBM_ParticipantStatus {
	Unknown = 0,
	Invited = 1,
	Declined = 2,
	Active = 4,
	Done = 5
}
