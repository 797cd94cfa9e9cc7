/// <summary>
/// Data delivery kinds: reliable or unreliable.
/// </summary>
public enum MNT_DataType {
	Reliable,
	Unreliable
}
