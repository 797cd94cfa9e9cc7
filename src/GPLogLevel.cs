/// <summary>
/// Log levels ordered from verbose to error.
/// </summary>
public enum GPLogLevel {
	VERBOSE,
	INFO,
	WARNING,
	ERROR
}
