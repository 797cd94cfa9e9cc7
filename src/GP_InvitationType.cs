/// <summary>
/// Invitation kinds: real-time or turn-based.
/// </summary>
public enum GP_InvitationType {
	INVITATION_TYPE_REAL_TIME,
	INVITATION_TYPE_TURN_BASED
}
