/// <summary>
/// Package delivery kinds: reliable or unreliable.
/// </summary>
public enum UM_RTM_PackageType {
	Reliable,
	Unreliable
}
