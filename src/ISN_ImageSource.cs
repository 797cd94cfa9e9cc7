/// <summary>
/// Image sources: library, album or camera.
/// </summary>
public enum ISN_ImageSource {
	Library,
	Album,
	Camera
}
