// Stand-in for the mobile-services plug-in's ISN_Singleton: the base of its one-of-a-kind iOS objects.
using UnityEngine;

public class ISN_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
}
