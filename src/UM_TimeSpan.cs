/// <summary>
/// Time windows with fixed values: TODAY 0, WEEK 1, ALL_TIME 2.
/// </summary>
public enum UM_TimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}
