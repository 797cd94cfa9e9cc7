using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A fixed-size set of inactive instances of one prefab key. Get never creates new instances; once
/// all are in use it returns null.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    /// <summary>
    /// The key defines the current pool.
    /// </summary>
    public string key = string.Empty;

    /// <summary>
    /// The objects hold in the pool.
    /// </summary>
    public List<ObjectPoolObject> objects = new List<ObjectPoolObject>();

    /// <summary>
    /// Stores the current amount of objects available.
    /// </summary>
    private int i_objectsAvailable;
    
    /// <summary>
    /// Initialize specified pkey and pamount.
    /// </summary>
    /// <param name="pkey">Pkey.</param>
    /// <param name="pamount">Pamount.</param>
    public ObjectPool Init(string pkey, int pamount)
    {
        // The key must be registered in PrefabManager, because each instance is created through
        // PrefabManager.Instantiate.
        key = pkey;

		// Create game objects initially with given amount and add them to the object list
        for (int i = 0; i < pamount; i++)
        {
            // create GameObject
			GameObject _gameObject = PrefabManager.Instantiate(pkey, this.transform);
			// Instances start hidden and become visible only when handed out by Get.
			_gameObject.SetActive(false);

            // create PoolObjectGeneric and add to pool object list
			var _poolObject = _gameObject.AddComponent<ObjectPoolObject>();
            // The pool object records the key, so ObjectPoolManager.Return can find this pool
            // again from the object alone.
            _poolObject.Init(pkey, _gameObject);
			this.objects.Add(_poolObject);
        }
        
        // Each call adds pamount more objects. The counter covers all of them, including any from
        // an earlier Init.
        this.i_objectsAvailable = this.objects.Count;
        return this;
    }

	/// <summary>
	/// Gets a Gameobject from the current pool.
	/// </summary>
	/// <returns>The poolobject.</returns>
    public GameObject Get()
    {
        // Linear scan in list order. The first free object is reused, so finding one costs more as
        // more of the pool is in use.
        foreach (ObjectPoolObject _poolObject in this.objects)
        {
            if (_poolObject.inUse == false)
            {
                _poolObject.inUse = true;
                // Activated before OnPoolGet is sent, so receivers run on an active object.
                _poolObject.gameObject.SetActive(true); // if it is a new one, give it back to the scene
                this.i_objectsAvailable--;
                // Any component on the object can reset itself here. No receiver is required.
                _poolObject.SendMessage("OnPoolGet", SendMessageOptions.DontRequireReceiver);
                
                return _poolObject.gameObject;
            }
        }

        // All objects are in use. Callers must handle null.
        return null;
    }

	public bool Get(out GameObject robject)
	{
		robject = this.Get();
		return robject != null;
	}

	/// <summary>
	/// Give the poolobject back to the pool.
	/// </summary>
	/// <param name="pobject">Poolobject.</param>
    public void Put(GameObject pobject)
    {
		this.Put(pobject.GetComponent<ObjectPoolObject>());
    }

	/// <summary>
	/// Give the poolobject back to the pool.
	/// </summary>
	/// <param name="pobject">Poolobject.</param>
	public void Put(ObjectPoolObject pobject)
	{
		if (pobject == null)
			return;

		// Sent while the object is still active, so receivers can clean up before it is hidden.
		pobject.SendMessage("OnPoolReturn", SendMessageOptions.DontRequireReceiver);
		// Marks the object free for the next Get. Put does not check whether it was in use.
		pobject.inUse = false;
		pobject.gameObject.SetActive(false);
		this.i_objectsAvailable++;
	}
}
