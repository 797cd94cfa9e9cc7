// Stand-in for FastPool's FastPoolManager: reuses inactive instances of a prefab by pool id.
using UnityEngine;
using System.Collections.Generic;

public static class FastPoolManager {

	static Dictionary<int, FastPool> pools = new Dictionary<int, FastPool>();

	/// <summary>
	/// This stub ignores pwarm, ppreloadCount, pcapacity and ppersistent, so no instance exists
	/// until the first FastInstantiate. FastPool itself can preload ppreloadCount copies when the
	/// pool is created.
	/// </summary>
	public static FastPool CreatePool(int pid, GameObject pprefab, bool pwarm, int ppreloadCount, int pcapacity, bool ppersistent) {
		FastPool _pool = new FastPool();
		_pool.prefab = pprefab;
		_pool.root = new GameObject("FastPool " + pprefab.name).transform;
		pools[pid] = _pool;
		return _pool;
	}

	public static GameObject FastInstantiate(int pid, Vector3 pposition, Quaternion protation, Transform pparent) {
		FastPool _pool;
		if (!pools.TryGetValue(pid, out _pool)) {
			return null;
		}
		GameObject _go = _pool.instances.Find(x => x != null && !x.activeSelf);
		if (_go == null) {
			_go = (GameObject)Object.Instantiate(_pool.prefab, pposition, protation);
			_pool.instances.Add(_go);
		}
		foreach (IFastPoolItemExt _item in _go.GetComponents<IFastPoolItemExt>()) {
			_item.FastPoolID = pid;
		}
		_go.transform.parent = pparent;
		_go.transform.position = pposition;
		_go.transform.rotation = protation;
		_go.SetActive(true);
		Notify(_pool, _go, true);
		return _go;
	}

	public static void FastDestroy(int pid, GameObject pgo) {
		FastPool _pool;
		if (pgo == null || !pools.TryGetValue(pid, out _pool)) {
			return;
		}
		Notify(_pool, pgo, false);
		pgo.SetActive(false);
		pgo.transform.parent = _pool.root;
	}

	static void Notify(FastPool ppool, GameObject pgo, bool pinstantiate) {
		switch (ppool.NotificationType) {
		case PoolItemNotificationType.Interface:
			foreach (IFastPoolItem _item in pgo.GetComponents<IFastPoolItem>()) {
				if (pinstantiate) {
					_item.OnFastInstantiate();
				} else {
					_item.OnFastDestroy();
				}
			}
			break;
		case PoolItemNotificationType.SendMessage:
			pgo.SendMessage(pinstantiate ? "OnFastInstantiate" : "OnFastDestroy", SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
}
