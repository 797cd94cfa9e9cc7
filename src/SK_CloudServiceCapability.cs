/// <summary>
/// Capability values 0, 1 and 256, each a distinct bit.
/// </summary>
public enum SK_CloudServiceCapability {
	None = 0,
	MusicCatalogPlayback = 1,
	AddToCloudMusicLibrary = 256
}
