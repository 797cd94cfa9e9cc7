/// <summary>
/// Callbacks an item implements to react when it is instantiated or destroyed.
/// </summary>
public interface IFastPoolItem {
	void OnFastInstantiate();
	void OnFastDestroy();
}
