/// <summary>
/// Swipe directions: up, down, left or right.
/// </summary>
public enum ISN_SwipeDirection {
	Up,
	Down,
	Left,
	Right
}
