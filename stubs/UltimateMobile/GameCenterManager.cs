// Stand-in for the mobile-services plug-in's GameCenterManager: an achievement's progress in percent, printed.
using UnityEngine;

public static class GameCenterManager {

	public static void SubmitAchievement(float ppercent, string pid) {
		Debug.Log("[achievement] " + pid + " " + ppercent + "%");
	}
}
