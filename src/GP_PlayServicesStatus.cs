/// <summary>
/// Service availability codes with fixed, non-consecutive values, for example SERVICE_UPDATING is
/// 18.
/// </summary>
public enum GP_PlayServicesStatus {
	SUCCESS = 0,
	SERVICE_MISSING = 1,
	SERVICE_UPDATING = 18,
	SERVICE_VERSION_UPDATE_REQUIRED = 2,
	SERVICE_DISABLED = 3,
	SERVICE_INVALID = 9
}
