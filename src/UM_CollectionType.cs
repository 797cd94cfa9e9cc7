/// <summary>
/// Collection scope with swapped values: GLOBAL 1, FRIENDS 0.
/// </summary>
public enum UM_CollectionType {
	GLOBAL = 1,
	FRIENDS = 0
}
