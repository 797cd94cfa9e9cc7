// Stand-in for the mobile-services plug-in's UM_ShareUtility: sharing prints `[share] caption: text`.
using UnityEngine;

public static class UM_ShareUtility {

	public static void ShareMedia(string pcaption, string ptext) {
		Debug.Log("[share] " + pcaption + ": " + ptext);
	}
}
