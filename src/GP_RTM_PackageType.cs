/// <summary>
/// Package delivery kinds: RELIABLE or UNRELIABLE.
/// </summary>
public enum GP_RTM_PackageType {
	RELIABLE,
	UNRELIABLE
}
