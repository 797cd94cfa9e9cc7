/// <summary>
/// Message delivery kinds: reliable or unreliable.
/// </summary>
public enum GP_RTM_MessageType {
	Reliable,
	Unreliable
}
