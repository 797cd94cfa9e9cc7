/// <summary>
/// Dialog outcomes, including rated, remind and declined.
/// </summary>
public enum IOSDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}
