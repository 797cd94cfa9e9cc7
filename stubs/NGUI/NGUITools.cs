// Stand-in for NGUI's NGUITools: the helper that switches an object on or off.
using UnityEngine;

public static class NGUITools {

	public static void SetActiveSelf(GameObject pgo, bool pstate) {
		pgo.SetActive(pstate);
	}
}
