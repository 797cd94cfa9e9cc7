using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Object pool manager.
/// A simple object pool.
/// -For now skips objectGroupKeys.
/// -Instead of using groupkeys create more keys to group objects in pools.
/// </summary>

public class ObjectPoolManager : MonoBehaviour
{
    /// <summary>
    /// Found lazily in the scene, not created. Instance is null if no ObjectPoolManager exists in
    /// the loaded scene.
    /// </summary>
    private static ObjectPoolManager instance;  // singleton instance

    /// <summary>
    /// One pool per lower-cased prefab key.
    /// </summary>
    public Dictionary<string, ObjectPool> objectPools = new Dictionary<string, ObjectPool>();

    #region Singleton
    public static ObjectPoolManager Instance
    {
        get
        {
            if (instance == null)
            {
                // FindObjectOfType searches the scene; the result is kept so later calls skip the
                // search.
                instance = FindObjectOfType<ObjectPoolManager>();
            }
            return instance;
        }
    }
    #endregion

    void Awake()
    {
    }
    
    /// <summary>
    /// Create a new gameobject and object pool.
    /// </summary>
    /// <param name="pkey">Pkey.</param>
    /// <param name="pamount">The new object should have.</param>
    public void CreateObjectPool(string pkey, int pamount)
    {
        // The pool's GameObject is parented under this manager, and the pooled instances are
        // parented under it.
        GameObject _gameObject = Tools.NewGameObject("Pool [" + pkey + "]", this.transform);
        
        ObjectPool _pool = _gameObject.AddComponent<ObjectPool>();
        _pool.Init(pkey, pamount);
        
        // Dictionary.Add throws if a pool for the key already exists, so each key may create its
        // pool only once.
        this.objectPools.Add(pkey, _pool);
	}

	public GameObject Get(string pkey)
	{
		// Places the object at the world origin with no parent.
		return this.Get(pkey, Vector3.zero, Quaternion.identity, null);
	}

	/// <summary>
	/// Get the specified pkey.
	/// </summary>
	/// <param name="pkey">Pkey.</param>
	public GameObject Get(string pkey, Vector3 pposition, Quaternion protation, Transform pparent)
	{
		// Returns null both when no pool exists for the key and when the pool has no free object.
		ObjectPool _pool = null;

		// check whether pool exists
		if (this.GetPool(pkey, out _pool))
		{
			GameObject _gameObject = null;

			// check whether an object is available, return its object if possible
			if (_pool.Get(out _gameObject))
			{
				Transform _transform = _gameObject.transform;
                // The object is detached from the pool first, then attached to the requested
                // parent, which may be null.
                _transform.parent = null;
                _transform.parent = pparent;
                // Position and rotation are set after parenting, so they are world-space values.
                _transform.position = pposition;
                _transform.rotation = protation;

                return _gameObject;
			}
		}


		return null;
	}

	public bool Get(string pkey, out GameObject robject)
	{
		robject = this.Get(pkey);
		return robject != null;
	}

	public bool Get(string pkey, out GameObject robject, Vector3 pposition, Quaternion protation, Transform pparent)
	{
		robject = this.Get(pkey, pposition, protation, pparent);
		return robject != null;
	}

    public void Return(GameObject pgameObject)
    {
		this.Return(pgameObject.GetComponent<ObjectPoolObject>());
    }

	/// <summary>
	/// Return the specified object.
	/// </summary>
	/// <param name="pobject">Pool object.</param>
	public void Return(ObjectPoolObject pobject)
	{
		if (pobject == null)
			return;

		ObjectPool _pool = null;

		// Objects whose key has no pool are left as they are, still active.
		if (this.GetPool(pobject.key, out _pool))
		{
			_pool.Put(pobject);

			Transform _transform = pobject.transform;
			// Reparented under the pool with a zeroed local transform, so the next Get starts from
			// a known state.
			_transform.parent = _pool.transform;
            _transform.localPosition = Vector3.zero;
            _transform.localRotation = Quaternion.identity;
		}
	}

    /// <summary>
    /// Returns null for an unknown key instead of throwing.
    /// </summary>
    private ObjectPool GetPool(string pkey)
	{
		ObjectPool _pool = null;

		if (this.objectPools.ContainsKey(pkey))
		{
			this.objectPools.TryGetValue(pkey, out _pool);
		}

		return _pool;
	}

	private bool GetPool(string pkey, out ObjectPool rpool)
	{
        rpool = this.GetPool(pkey);
		return rpool != null;
	}
}
