/// <summary>
/// Platform dependency choices: Android or Amazon.
/// </summary>
public enum UM_PlatformDependencies {
	Android,
	Amazon
}
