// Stand-in for the mobile-services plug-in's AN_AndroidNativeAbstractAPI: the base of the native callers, with an id unique to each.
using UnityEngine;

public class AN_AndroidNativeAbstractAPI : MonoBehaviour {

	public int instanceId {
		get {
			return GetInstanceID();
		}
	}
}
