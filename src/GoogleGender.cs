/// <summary>
/// Gender values: unknown, male or female.
/// </summary>
public enum GoogleGender {
	Unknown,
	Male,
	Female
}
