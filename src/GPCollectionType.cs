/// <summary>
/// Score collection scope: global, or friends only.
/// </summary>
public enum GPCollectionType {
	GLOBAL,
	FRIENDS
}
