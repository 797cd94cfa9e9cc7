/// <summary>
/// Kinds of achievement: one-time or incremental, with Undefined as the default.
/// </summary>
public enum AchievementType {
    Undefined,
    Standard,
    Incremental
}
