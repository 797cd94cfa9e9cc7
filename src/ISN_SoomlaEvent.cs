/// <summary>
/// Action lifecycle events with values 1 to 4.
/// </summary>
public enum ISN_SoomlaEvent {
	STARTED = 1,
	FINISHED = 2,
	CANCELLED = 3,
	FAILED = 4
}
