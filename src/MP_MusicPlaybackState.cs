/// <summary>
/// Playback states, including interruption and seeking in both directions.
/// </summary>
public enum MP_MusicPlaybackState {
	Stopped,
	Playing,
	Paused,
	MPMInterrupted,
	SeekingForward,
	SeekingBackward
}
