/// <summary>
/// Dialog outcomes, including rated, remind and declined.
/// </summary>
public enum WP8DialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}
