/// <summary>
/// Shuffle modes: default, off, by songs or by albums.
/// </summary>
public enum MP_MusicShuffleMode {
	Default,
	Off,
	Songs,
	Albums
}
