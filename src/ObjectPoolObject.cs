using UnityEngine;

/// <summary>
/// Marker placed on each pooled GameObject. It carries the pool key and the in-use flag that
/// ObjectPool reads.
/// </summary>
public class ObjectPoolObject : MonoBehaviour
{
    /// <summary>
    /// The key defines the group this object belongs to.
    /// </summary>
    public string key = string.Empty;

	/// <summary>
	/// The gameobject on this component.
	/// </summary>
	public GameObject go;

	/// <summary>
	/// The objects availability
	/// </summary>
	public bool inUse = false;
    
	/// <summary>
	/// Initialize this poolobject with parameters.
	/// </summary>
	/// <param name="pkey">Pkey.</param>
	/// <param name="pgameObject">Pgame object.</param>
	public ObjectPoolObject Init(string pkey, GameObject pgameObject)
	{
		this.key = pkey;
		this.go = pgameObject;
		// Starts hidden. Init is called again by ObjectPool right after the object was already
		// deactivated.
		this.go.SetActive(false);
		return this;
	}
    
    public void OnDestroy()
    {
	}
    
	public void Return()
	{
		// Goes through the scene's ObjectPoolManager, which must exist when this is called.
		ObjectPoolManager.Instance.Return(this);
    }
}
