/// <summary>
/// Peer roles: not defined, client or server.
/// </summary>
public enum MNT_PeerType {
	NotDefined,
	Client,
	Server
}
