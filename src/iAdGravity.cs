/// <summary>
/// Ad placement: top or bottom of the screen.
/// </summary>
public enum iAdGravity {
	TOP,
	BOTTOM
}
