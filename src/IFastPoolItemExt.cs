/// <summary>
/// Exposes a readable and writable integer pool id on an item.
/// </summary>
public interface IFastPoolItemExt {
	int FastPoolID { get; set; }
}
