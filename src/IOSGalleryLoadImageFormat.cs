/// <summary>
/// Image formats for gallery loading: PNG or JPEG.
/// </summary>
public enum IOSGalleryLoadImageFormat {
	PNG,
	JPEG
}
