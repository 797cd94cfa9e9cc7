/// <summary>
/// Repeat modes: default, none, one or all.
/// </summary>
public enum MP_MusicRepeatMode {
	Default,
	None,
	One,
	All
}
