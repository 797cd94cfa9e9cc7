/// <summary>
/// Outcomes of an invitation sent to a recipient, from accepted to no answer.
/// </summary>
public enum GK_InviteRecipientResponse {
	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}
