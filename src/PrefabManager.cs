/*
 * Maps prefab keys to Resources paths, caches loaded prefabs and, for each key registered with a
 * positive count, builds an object pool of that many instances. The static state is shared by
 * every instance. Awake or the first Get runs Init, and each pooled Add first stores the path,
 * then asks ObjectPoolManager.Instance to create the pool. The pool's objects are made through
 * Instantiate, and so through Get and GetPath. That is why Init marks itself done first and Add
 * stores the path before creating the pool. OnDestroy resets the flag and path table so the next
 * scene registers again, while the prefab cache is kept.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Prefab manager.
/// Creates a valid path for a given key. Stores the path information and loaded prefabs for later use.
/// </summary>
public class PrefabManager : MonoBehaviour
{
	/// <summary>
	/// Maps each lower-cased key to a path relative to a Resources folder.
	/// </summary>
	protected static Dictionary<string, string> paths = new Dictionary<string, string>();
	/// <summary>
	/// Is true from the start of Init until OnDestroy; Get and Awake run Init only while it is
	/// false.
	/// </summary>
	protected static bool initialized = false;
	/// <summary>
	/// Caches prefabs by lower-cased key. OnDestroy leaves it intact, so a prefab loaded in an
	/// earlier scene is returned from here without a path lookup, and a failed load stays cached as
	/// null.
	/// </summary>
	protected static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    void Awake()
    {
        // Runs on scene load, so the pools are created up front, unless a Get did so already.
        if (!initialized)
            Init();
    }

    void OnDestroy()
    {
        // The pools go with the scene, so the next scene's manager registers and creates them anew.
        initialized = false;
        // Without clearing, the next Init would find every key already defined, log an error for
        // each and create no pools.
        paths.Clear();
    }

	/// <summary>
	/// Init prefab paths for each prefab based on categories.
	/// </summary>
	private static void Init()
	{
		// This is set before any Add because each pooled Add instantiates through
		// PrefabManager.Get. With the flag still false, that Get would start Init again from
		// inside Init.
		initialized = true;
		// Calls without a count pass zero, so these two keys get a path but no pool.
		Add("light_signal", "LightSignal");
		Add("barrier", "Barrier");

		string _categoryRootPath = string.Empty;
        // Holds the per-key pool size shared by the categories below that set it once.
        int _instances = 0;

		_categoryRootPath = "EcoZone/";
		// Counts differ per key, for example 10 static zones but 100 arrows. A pool never grows
		// past its count, because ObjectPool.Get returns null once every object is in use.
		Add("eco_zone_static", _categoryRootPath + "EcoZone Static", 10);
		Add("eco_zone_static_gas_station", _categoryRootPath + "EcoZone Static Gas Station", 2);
		Add("eco_zone_entrance", _categoryRootPath + "EcoZone Entrance", 10);
		Add("eco_zone_exit", _categoryRootPath + "EcoZone Exit", 10);
		Add("eco_zone_arrow", _categoryRootPath + "EcoZone Arrow", 100);

		Add("intersection_1", "Challenges/Intersection/Intersection 1L", 10);
		Add("intersection_2", "Challenges/Intersection/Intersection 2L", 10);
		Add("intersection_4", "Challenges/Intersection/Intersection 4L", 10);

		Add("railroad_crossing", "Challenges/Railroad/RailroadCrossing", 10);
		Add("railroad_wagon", "Challenges/Railroad/RailroadWagon", 100);
		Add("railroad_locomotive", "Challenges/Railroad/RailroadLocomotive", 10);

		Add("pickup_coin", "Pickups/PickupCoin", 100);
		// This key alone creates 1000 inactive instances. Across Init, 74 pools with 2054 objects
		// in total are built in a single call.
		Add("pickup_coin_model", "Models/Coin", 1000);
		Add("power_up", "Pickups/PowerUp", 10);

		_categoryRootPath = "Streets/";
        // Street pieces get 20 instances each; the terrain sets below use 2 or 10.
        _instances = 20;
        Add("street_2x10", _categoryRootPath + "street_2x10", _instances);
		Add("street_2x20", _categoryRootPath + "street_2x20", _instances);
		Add("street_2x40", _categoryRootPath + "street_2x40", _instances);
		Add("street_2x10_slope_up", _categoryRootPath + "street_2x10_slope_up", _instances);
		Add("street_2x10_slope_down", _categoryRootPath + "street_2x10_slope_down", _instances);
		Add("street_2x10_slope_up_transition", _categoryRootPath + "street_2x10_slope_up_transition", _instances);
		Add("street_2x10_slope_down_transition", _categoryRootPath + "street_2x10_slope_down_transition", _instances);
		Add("street_2x20_90_left", _categoryRootPath + "street_2x20_90_left", _instances);
		Add("street_2x20_90_right", _categoryRootPath + "street_2x20_90_right", _instances);
		Add("street_2x30_90_left", _categoryRootPath + "street_2x30_90_left", _instances);
		Add("street_2x30_90_right", _categoryRootPath + "street_2x30_90_right", _instances);

		_categoryRootPath = "Terrains/Gas Station/";
        _instances = 2;
        Add("terrain_gasstation_2x20_transition_in", _categoryRootPath + "terrain_gas_station_2x20_transition_in_coop", _instances);
        Add("terrain_gasstation_2x20_transition_out", _categoryRootPath + "terrain_gas_station_2x20_transition_out_coop", _instances);
        Add("terrain_gasstation_2x40", _categoryRootPath + "terrain_gas_station_2x40_coop", _instances);

        Add("terrain_bridge_2x40", "Terrains/Bridge/Terrain Bridge 2x40", 2);
        Add("terrain_bridge_2x40_transition_in", "Terrains/Bridge/Terrain Bridge 2x40 Transition In", 2);
        Add("terrain_bridge_2x40_transition_out", "Terrains/Bridge/Terrain Bridge 2x40 Transition Out", 2);

		_categoryRootPath = "Terrains/Forest/";
		_instances = 10;
        Add("terrain_forest_2x10", _categoryRootPath + "terrain_forest_2x10", _instances);
		Add("terrain_forest_2x20", _categoryRootPath + "terrain_forest_2x20", _instances);
		Add("terrain_forest_2x40", _categoryRootPath + "terrain_forest_2x40", _instances);
		Add("terrain_forest_2x30_90_left", _categoryRootPath + "terrain_forest_2x30_90_left", _instances);
		Add("terrain_forest_2x30_90_right", _categoryRootPath + "terrain_forest_2x30_90_right", _instances);
        Add("terrain_forest_2x20_transition_in", "Terrains/Forest/terrain_forest_2x20_transition_in", _instances);
        Add("terrain_forest_2x20_transition_out", "Terrains/Forest/terrain_forest_2x20_transition_out", _instances);
        Add("terrain_forest_2x40_intersection", "Terrains/Forest/terrain_forest_2x40_intersection", _instances);
        Add("terrain_forest_2x10_railway", "Terrains/Forest/terrain_forest_2x10_railway", _instances);
		Add("terrain_forest_2x10_slope_up_transition", _categoryRootPath + "terrain_forest_2x10_slope_up_transition", _instances);
		Add("terrain_forest_2x10_slope_down_transition", _categoryRootPath + "terrain_forest_2x10_slope_down_transition", _instances);
		Add("terrain_forest_2x10_slope_up", _categoryRootPath + "terrain_forest_2x10_slope_up", _instances);
		Add("terrain_forest_2x10_slope_down", _categoryRootPath + "terrain_forest_2x10_slope_down", _instances);

        _categoryRootPath = "Terrains/Country/";
        _instances = 10;
        Add("terrain_country_2x10", _categoryRootPath + "terrain_country_2x10", _instances);
        Add("terrain_country_2x20", _categoryRootPath + "terrain_country_2x20", _instances);
        Add("terrain_country_2x40", _categoryRootPath + "terrain_country_2x40", _instances);
        Add("terrain_country_2x20_90_left", _categoryRootPath + "terrain_country_2x20_90_left", _instances);
        Add("terrain_country_2x20_90_right", _categoryRootPath + "terrain_country_2x20_90_right", _instances);
        Add("terrain_country_2x30_90_left", _categoryRootPath + "terrain_country_2x30_90_left", _instances);
        Add("terrain_country_2x30_90_right", _categoryRootPath + "terrain_country_2x30_90_right", _instances);
        Add("terrain_country_2x20_transition_in", _categoryRootPath + "terrain_country_2x20_transition_in", _instances);
        Add("terrain_country_2x20_transition_out", _categoryRootPath + "terrain_country_2x20_transition_out", _instances);
        Add("terrain_country_2x10_slope_up_transition", _categoryRootPath + "terrain_country_2x10_slope_up_transition", _instances);
        Add("terrain_country_2x10_slope_down_transition", _categoryRootPath + "terrain_country_2x10_slope_down_transition", _instances);
        Add("terrain_country_2x40_intersection", _categoryRootPath + "terrain_country_2x40_intersection", _instances);
        Add("terrain_country_2x10_railway", _categoryRootPath + "terrain_country_2x10_railway", _instances);
        Add("terrain_country_2x10_slope_up", _categoryRootPath + "terrain_country_2x10_slope_up", _instances);
        Add("terrain_country_2x10_slope_down", _categoryRootPath + "terrain_country_2x10_slope_down", _instances);

		_categoryRootPath = "Terrains/Village/";
		_instances = 10;
		Add("terrain_village_2x10", _categoryRootPath + "terrain_village_2x10", _instances);
		Add("terrain_village_2x20", _categoryRootPath + "terrain_village_2x20", _instances);
		Add("terrain_village_2x40", _categoryRootPath + "terrain_village_2x40", _instances);
		Add("terrain_village_2x20_90_left", _categoryRootPath + "terrain_village_2x20_90_left", _instances);
		Add("terrain_village_2x20_90_right", _categoryRootPath + "terrain_village_2x20_90_right", _instances);
		Add("terrain_village_2x30_90_left", _categoryRootPath + "terrain_village_2x30_90_left", _instances);
		Add("terrain_village_2x30_90_right", _categoryRootPath + "terrain_village_2x30_90_right", _instances);
		Add("terrain_village_2x20_transition_in", _categoryRootPath + "terrain_village_2x20_transition_in", _instances);
		Add("terrain_village_2x20_transition_out", _categoryRootPath + "terrain_village_2x20_transition_out", _instances);
		Add("terrain_village_2x10_slope_up_transition", _categoryRootPath + "terrain_village_2x10_slope_up_transition", _instances);
		Add("terrain_village_2x10_slope_down_transition", _categoryRootPath + "terrain_village_2x10_slope_down_transition", _instances);
		Add("terrain_village_2x40_intersection", _categoryRootPath + "terrain_village_2x40_intersection", _instances);
		Add("terrain_village_2x10_railway", _categoryRootPath + "terrain_village_2x10_railway", _instances);
		Add("terrain_village_2x10_slope_up", _categoryRootPath + "terrain_village_2x10_slope_up", _instances);
		Add("terrain_village_2x10_slope_down", _categoryRootPath + "terrain_village_2x10_slope_down", _instances);


		_categoryRootPath = "Terrains/City/";
    }

    protected static void Add(string pkey, string ppath)
    {
        // With zero pool instances, this overload only records the path.
        PrefabManager.Add(pkey, ppath, 0);
    }

    /// <summary>
    /// Add the paths to the dictionary.
    /// </summary>
    /// <param name="pkey">Prefab key.</param>
    /// <param name="ppath">Prefab path.</param>
    protected static void Add(string pkey, string ppath, int poolInstances)
    {
        // Pools are keyed by this lower-cased form as well. ObjectPoolManager.Get does not
        // lower-case its argument, so callers there must pass the lower-case key.
        string _prefabKey = pkey.ToLower();
        string _prefabPath = ppath;

        if (!paths.ContainsKey(pkey))
        {
            // The path goes in before the pool is made, because the pool's objects are
            // instantiated through Get, which resolves this key via GetPath.
            paths.Add(_prefabKey, _prefabPath);

            // Negative counts clamp to 0; for example, -5 becomes 0 and no pool is created.
            poolInstances = Mathf.Max(poolInstances, 0);

            if (poolInstances > 0)
            {
                // ObjectPoolManager.Instance comes from FindObjectOfType and is null when the
                // scene has no such manager, in which case this call throws a
                // NullReferenceException.
                ObjectPoolManager.Instance.CreateObjectPool(_prefabKey, poolInstances);
            }
        }
        else
        {
            // The first registration wins; a repeat neither changes the path nor creates a second
            // pool.
            Debug.LogError("Path with key [" + _prefabKey + "] already defined");
        }
    }

    /// <summary>
    /// Gets the prefab.
    /// </summary>
    /// <returns>The prefab.</returns>
    /// <param name="pkey">P key.</param>
    public static GameObject Get(string pkey)
    {
		// During Init the flag is already true, so the nested Gets made while pools fill skip this
		// and see only the keys added so far.
		if (!initialized)
			Init();

		GameObject _prefab = null;

		// Lower-casing matches the stored form, so "Barrier" and "barrier" share one path and one
		// cache entry.
		pkey = pkey.ToLower();

		if (prefabs.ContainsKey(pkey))
		{
            prefabs.TryGetValue(pkey, out _prefab);
		}
		else
		{
			// A null from a missing path or a non-GameObject asset is cached, so later calls
			// return null without retrying.
			_prefab = Resources.Load(GetPath(pkey), typeof(GameObject)) as GameObject;
			prefabs.Add(pkey, _prefab);
		}

        return _prefab;
    }

    /// <summary>
    /// Path to resource from given key.
    /// </summary>
    /// <param name="pkey">Prefab Key.</param>
    protected static string GetPath(string pkey)
    {
        // This stays empty for an unknown key once the error is logged.
        string _prefabPath = string.Empty;

		if (paths.ContainsKey(pkey))
		{
            paths.TryGetValue(pkey, out _prefabPath);
		}
		else
		{
            Debug.LogError("Cannot find path with key [" + pkey + "]");
		}

        return _prefabPath;
    }

	public static GameObject Instantiate(string pkey)
	{
		// Uses the defaults: world origin, identity rotation, no parent.
		return Instantiate(pkey, Vector3.zero, Quaternion.identity, null);
	}

    public static GameObject Instantiate(string pkey, Transform pparent)
    {
		// The instance is parented, but its world position stays at the origin.
		return Instantiate(pkey, Vector3.zero, Quaternion.identity, pparent);
    }

	public static GameObject Instantiate(string pkey, Vector3 pposition, Quaternion protation)
	{
		return Instantiate(pkey, pposition, protation, null);
	}

	/// <summary>
	/// Instantiate a new object from the given prefab key.
	/// </summary>
	/// <returns>The instantiate.</returns>
	/// <param name="pkey">Pkey.</param>
	/// <param name="pposition">Pposition.</param>
	/// <param name="protation">Protation.</param>
	/// <param name="pparent">Pparent.</param>
	public static GameObject Instantiate(string pkey, Vector3 pposition, Quaternion protation, Transform pparent)
	{
		// A key with no loadable prefab yields null here, and the method returns null without
		// instantiating.
		GameObject _prefab = PrefabManager.Get(pkey);
        GameObject _instance = null;

        if (_prefab != null)
        {
            _instance = GameObject.Instantiate(_prefab, pposition, protation) as GameObject;
            // Assigning parent after creation keeps the world position and rotation, so pposition
            // and protation are world values, not local to pparent.
            _instance.transform.parent = pparent;
        }

        return _instance;
	}

	/// <summary>
	/// Returns true only when an instance was created; otherwise rinstance is null.
	/// </summary>
	public static bool Instantiate(string pkey, out GameObject rinstance, Vector3 pposition, Quaternion protation, Transform pparent)
	{
        rinstance = PrefabManager.Instantiate(pkey, pposition, protation, pparent);
        return rinstance != null;
	}
}
