/*
 * Exercises the object pools and resource lookups. ObjectPoolManager hands out pooled objects by
 * key and takes them back, while PrefabManager, MaterialManager and AudioClipManager load assets
 * by key and log unknown keys. FastPoolManager works by numeric id. Each test returns or destroys
 * what it takes, so later tests start with full pools.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PoolTests
{
    [Fact]
    public void APoolHandsOutItsObjectsTakesThemBackAndGivesNullWhenAllAreOut()
    {
        Game.New();
        ObjectPoolManager pools = ObjectPoolManager.Instance;
        Transform parent = new GameObject("Parent").transform;
        List<GameObject> taken = new List<GameObject>();
        // Get with a position, rotation and parent activates the object and places it there.
        GameObject first = pools.Get("railroad_locomotive", new Vector3(5f, 0f, 9f), Quaternion.Euler(0f, 90f, 0f), parent);
        taken.Add(first);
        Assert.True(first.activeSelf);
        Assert.Same(parent, first.transform.parent);
        Assert.Equal(new Vector3(5f, 0f, 9f), first.transform.position);
        GameObject more;
        // The out overload returns false once the pool is empty. Up to 20 more are taken, and the
        // pool holds between 2 and 10.
        for (int i = 0; i < 20 && pools.Get("railroad_locomotive", out more); i++)
            taken.Add(more);
        Assert.InRange(taken.Count, 2, 10);
        // Both an exhausted pool and an unknown key give null.
        Assert.Null(pools.Get("railroad_locomotive"));
        Assert.Null(pools.Get("no_such_pool"));

        // Return deactivates the object, puts it back under its pool's transform at local zero,
        // and makes it the next object handed out.
        pools.Return(first);
        Assert.False(first.activeSelf);
        Assert.Same(pools.objectPools["railroad_locomotive"].transform, first.transform.parent);
        Assert.Equal(Vector3.zero, first.transform.localPosition);
        Assert.Same(first, pools.Get("railroad_locomotive"));
        // Every taken object goes back, so later tests find the pool full.
        foreach (GameObject go in taken)
            go.GetComponent<ObjectPoolObject>().Return();
        Object.Destroy(parent.gameObject);
    }

    [Fact]
    public void PooledObjectsHearWhenTheyAreTakenAndGivenBack()
    {
        Game.New();
        // A ChallengeAsset is enabled when taken and disabled when given back.
        ChallengeAsset crossing = ObjectPoolManager.Instance.Get("railroad_crossing").GetComponent<ChallengeAsset>();
        Assert.True(crossing.isEnabled);
        ObjectPoolManager.Instance.Return(crossing.gameObject);
        Assert.False(crossing.isEnabled);
    }

    [Fact]
    public void PrefabsAreFoundByKeyInAnyCaseAndUnknownKeysAreLogged()
    {
        Game.New();
        // The key matches in any case and maps to a Resources path under Streets.
        Assert.Same(Resources.Load("Streets/street_2x10"), PrefabManager.Get("Street_2x10"));
        Transform parent = new GameObject("Parent").transform;
        GameObject street = PrefabManager.Instantiate("street_2x20", new Vector3(0f, 0f, 50f), Quaternion.identity);
        GameObject child = PrefabManager.Instantiate("street_2x10", parent);
        Assert.NotNull(street.GetComponent<StreetElementStatic>());
        Assert.Equal(new Vector3(0f, 0f, 50f), street.transform.position);
        Assert.Same(parent, child.transform.parent);

        GameObject missing = null;
        // An unknown key gives null and logs an error with the key.
        string output = Game.Output(() => missing = PrefabManager.Instantiate("no_such_prefab"));
        Assert.Null(missing);
        Assert.Contains("[error] Cannot find path with key [no_such_prefab]", output);
        Object.Destroy(street);
        Object.Destroy(parent.gameObject);
    }

    [Fact]
    public void MaterialsAndClipsAreLoadedByKeyAndUnknownKeysAreLogged()
    {
        Game.New();
        Material street = MaterialManager.Get(MaterialManager.MAT_STREET);
        Assert.Same(Resources.Load("Street"), street);
        // Passing true returns a copy, so changing it leaves the shared material untouched.
        Material copy = MaterialManager.Get(MaterialManager.MAT_STREET, true);
        Assert.NotSame(street, copy);
        copy.color = Color.red;
        Assert.NotEqual(Color.red, street.color);

        Assert.NotNull(AudioClipManager.Get("crash"));
        // Clips are loaded once and the same instance is returned afterwards.
        Assert.Same(AudioClipManager.Get("crash"), AudioClipManager.Get("crash"));
        AudioClip clip = null;
        string output = Game.Output(() => clip = AudioClipManager.Get("no_such_clip"));
        Assert.Null(clip);
        Assert.Contains("[error] Cannot find path with key [no_such_clip]", output);
        output = Game.Output(() => Assert.Null(MaterialManager.Get("no_such_material")));
        Assert.Contains("[error] Cannot find path with key [no_such_material]", output);
    }

    [Fact]
    public void TheFastPoolsHoldTheTrafficAndHintLabels()
    {
        Game.New();
        int[] ids = { FastPoolTools.ID_TRAFFIC_VEHICLE_SMART, FastPoolTools.ID_TRAFFIC_VEHICLE_VAN, FastPoolTools.ID_TRAFFIC_VEHICLE_SPORTSCAR, FastPoolTools.ID_TRAFFIC_VEHICLE_TRACTOR, FastPoolTools.ID_TRAFFIC_VEHICLE_WAGON };
        foreach (int id in ids)
        {
            GameObject vehicle = FastPoolManager.FastInstantiate(id, Vector3.zero, Quaternion.identity, null);
            // Each vehicle knows its fast pool id, and FastDestroy deactivates it.
            Assert.Equal(id, vehicle.GetComponent<TrafficVehicle>().FastPoolID);
            FastPoolManager.FastDestroy(id, vehicle);
            Assert.False(vehicle.activeSelf);
        }
        GameObject hint = FastPoolManager.FastInstantiate(FastPoolTools.ID_UI_HINT_LABEL, Vector3.zero, Quaternion.identity, null);
        Assert.NotNull(hint.GetComponent<UIHintLabel>());
        FastPoolManager.FastDestroy(FastPoolTools.ID_UI_HINT_LABEL, hint);

        // A pool whose prefab cannot be loaded is not created, so its id later gives null.
        string output = Game.Output(() => FastPoolTools.Instance.CreateFastPool(9999, "No/Such/Prefab"));
        Assert.Contains("[error] Cannot create pool, because loaded prefab is null [9999][No/Such/Prefab]", output);
        Assert.Null(FastPoolManager.FastInstantiate(9999, Vector3.zero, Quaternion.identity, null));
    }
}
