/// <summary>
/// Connection kinds: Bluetooth or WiFi.
/// </summary>
public enum MNT_ConnectionType {
	Bluetooth,
	WiFi
}
