// Stand-in for FastPool's pool: the prefab, its instances kept under one pool object, and how they are notified.
using UnityEngine;
using System.Collections.Generic;

public class FastPool {

	public PoolItemNotificationType NotificationType;

	internal GameObject prefab;
	internal Transform root;
	internal List<GameObject> instances = new List<GameObject>();
}
