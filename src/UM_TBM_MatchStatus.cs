/// <summary>
/// Turn-based match statuses: unknown, active, ended or matching.
/// </summary>
public enum UM_TBM_MatchStatus {
	Unknown,
	Active,
	Ended,
	Matching
}
