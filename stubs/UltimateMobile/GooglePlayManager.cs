// Stand-in for the mobile-services plug-in's GooglePlayManager: the player's achievements in memory, by Android id from UltimateMobileSettings.
using UnityEngine;
using System.Collections.Generic;

public class GooglePlayManager {

	#region Singleton
	private static GooglePlayManager instance;
	public static GooglePlayManager Instance {
		get {
			if (instance == null) {
				instance = new GooglePlayManager();
			}
			return instance;
		}
	}
	#endregion

	Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();

	public GPAchievement GetAchievement(string pid) {
		GPAchievement _achievement;
		if (!achievements.TryGetValue(pid, out _achievement)) {
			UM_Achievement _entry = UltimateMobileSettings.Instance.Achievements.Find(x => x.AndroidId == pid);
			if (_entry == null) {
				return null;
			}
			_achievement = new GPAchievement(pid, _entry.Steps);
			achievements.Add(pid, _achievement);
		}
		return _achievement;
	}

	/// <summary>
	/// Unlike the plug-in, which hands the increment to Google Play, this stub counts the steps in
	/// memory, caps them at TotalSteps and unlocks the achievement when the cap is reached.
	/// </summary>
	public void IncrementAchievementById(string pid, int psteps) {
		GPAchievement _achievement = GetAchievement(pid);
		if (_achievement == null || _achievement.IsUnlocked) {
			return;
		}
		_achievement.CurrentSteps = Mathf.Min(_achievement.CurrentSteps + psteps, _achievement.TotalSteps);
		Debug.Log("[achievement] " + pid + " +" + psteps + " (" + _achievement.CurrentSteps + "/" + _achievement.TotalSteps + ")");
		if (_achievement.CurrentSteps == _achievement.TotalSteps) {
			Unlock(_achievement);
		}
	}

	internal void Unlock(GPAchievement pachievement) {
		if (pachievement.IsUnlocked) {
			return;
		}
		pachievement.IsUnlocked = true;
		pachievement.CurrentSteps = pachievement.TotalSteps;
		Debug.Log("[achievement] " + pachievement.Id + " unlocked");
	}
}
