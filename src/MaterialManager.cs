using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Material manager.
/// Creates a valid path for a given key. Stores the path information and loaded materials for later use.
/// </summary>
public class MaterialManager : MonoBehaviour
{
	/// <summary>
	/// Keys that callers pass to Get. Their values must match the lower-cased keys that Init
	/// registers.
	/// </summary>
	public const string MAT_STREET = "street";
	public const string MAT_GROUND = "ground";
	public const string MAT_ECO_ZONE = "eco_zone";

	/// <summary>
	/// Material key mapped to a path relative to a Resources folder. Loaded materials are not
	/// cached here; every Get calls Resources.Load again.
	/// </summary>
	protected static Dictionary<string, string> paths = new Dictionary<string, string>();
	protected static bool initialized = false;

	/// <summary>
	/// Init material paths for each material based on categories.
	/// </summary>
	private static void Init()
	{
        Debug.Log("Initializing");
		// Set before adding entries, so Init runs only once through Get.
		initialized = true;

		Add(MAT_ECO_ZONE, "EcoZone");
		Add(MAT_STREET, "Street");
		Add(MAT_GROUND, "Ground");
	}

	/// <summary>
	/// Add the paths to the dictionary.
	/// </summary>
	/// <param name="pkey">Material key.</param>
	/// <param name="ppath">Material path.</param>
	protected static void Add(string pkey, string ppath)
	{
		// Stored in lower case. Get looks keys up as given, so the keys must already be lower
		// case.
		string _materialKey = pkey.ToLower();
		string _materialPath = ppath;

		if (!paths.ContainsKey(pkey))
		{
			paths.Add(_materialKey, _materialPath);
		}
		else
		{
			Debug.LogError("Path with key [" + _materialKey + "] already defined");
		}
	}

	/// <summary>
	/// Gets the material.
	/// </summary>
	/// <returns>The material.</returns>
	/// <param name="pkey">Material pkey.</param>
	/// <param name="pcopy">Returns a copy or the original asset.</param>
	public static Material Get(string pkey, bool pcopy)
	{
		if (!initialized)
			Init();

        // An unknown key loads from the empty path returned by GetPath.
        Material _material = Resources.Load(GetPath(pkey)) as Material;

        // A copy can be changed per object without altering the shared asset that every other user
        // of the key renders with.
        if (pcopy == true)
        {
            _material = new Material(_material);
        }

        return _material;
	}

	/// <summary>
	/// Gets the material.
	/// </summary>
	/// <returns>The material.</returns>
	/// <param name="pkey">Material pkey.</param>
	public static Material Get(string pkey)
	{
		// Returns the shared asset. Changes to it affect every object that uses the same key.
		return MaterialManager.Get(pkey, false);
	}

	/// <summary>
	/// Path to resource from given key.
	/// </summary>
	/// <param name="pkey">Material Key.</param>
	protected static string GetPath(string pkey)
	{
		string _materialPath = string.Empty;

		if (paths.ContainsKey(pkey))
		{
			paths.TryGetValue(pkey, out _materialPath);
		}
		else
		{
			Debug.LogError("Cannot find path with key [" + pkey + "]");
		}

		return _materialPath;
	}
}
