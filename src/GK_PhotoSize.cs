/// <summary>
/// Two photo sizes to request: small or normal.
/// </summary>
public enum GK_PhotoSize {
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}
