/// <summary>
/// Achievement kinds: standard or incremental.
/// </summary>
public enum GPAchievementType {
	TYPE_STANDARD,
	TYPE_INCREMENTAL
}
