// Stand-in for the mobile-services plug-in's UltimateMobileSettings: the asset holding the game's achievement list, loaded from RESOURCE_PATH.
using UnityEngine;
using System.Collections.Generic;

public class UltimateMobileSettings : ScriptableObject {

	public const string RESOURCE_PATH = "UltimateMobileSettings";

	#region Singleton
	private static UltimateMobileSettings instance;
	public static UltimateMobileSettings Instance {
		get {
			if (instance == null) {
				instance = Resources.Load(RESOURCE_PATH) as UltimateMobileSettings;
			}
			return instance;
		}
	}
	#endregion

	public List<UM_Achievement> Achievements = new List<UM_Achievement>();

	public UM_Achievement GetAchievementById(string pid) {
		return Achievements.Find(x => x.Id == pid);
	}
}
