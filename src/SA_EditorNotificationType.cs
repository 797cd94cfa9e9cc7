/// <summary>
/// Notification kinds: message, achievement, leaderboards or error.
/// </summary>
public enum SA_EditorNotificationType {
	Message,
	Achievement,
	Leaderboards,
	Error
}
