// Stand-in for the mobile-services plug-in's UM_GameServiceManager: sign-in, achievements (through GooglePlayManager) and leaderboards in memory, printed as `[achievement] ...` and `[leaderboard] ...`.
using UnityEngine;
using System.Collections.Generic;

public class UM_GameServiceManager {

	#region Singleton
	private static UM_GameServiceManager instance;
	public static UM_GameServiceManager Instance {
		get {
			if (instance == null) {
				instance = new UM_GameServiceManager();
			}
			return instance;
		}
	}
	#endregion

	public static event System.Action OnPlayerConnected = delegate {};
	public static event System.Action OnPlayerDisconnected = delegate {};

	Dictionary<string, long> bestScores = new Dictionary<string, long>();

	public UM_ConnectionState ConnectionSate { get; private set; }
	public UM_LocalPlayer Player { get; private set; }

	/// <summary>
	/// Connect always succeeds at once here: it sets a fixed "Local Player" and raises
	/// OnPlayerConnected before returning, while the plug-in signs the player in through the
	/// platform's game service.
	/// </summary>
	public void Connect() {
		Player = new UM_LocalPlayer("Local Player");
		ConnectionSate = UM_ConnectionState.CONNECTED;
		OnPlayerConnected();
	}

	/// <summary>
	/// Progress in percent: 100 once unlocked, else the share of steps done.
	/// </summary>
	public float GetAchievementProgress(string pid) {
		GPAchievement _achievement = GetGooglePlayAchievement(pid);
		if (_achievement == null) {
			return 0f;
		}
		if (_achievement.IsUnlocked) {
			return 100f;
		}
		return _achievement.TotalSteps > 0 ? 100f * _achievement.CurrentSteps / _achievement.TotalSteps : 0f;
	}

	public void UnlockAchievement(string pid) {
		GPAchievement _achievement = GetGooglePlayAchievement(pid);
		if (_achievement != null) {
			GooglePlayManager.Instance.Unlock(_achievement);
		}
	}

	public void ShowAchievementsUI() {
		foreach (UM_Achievement _entry in UltimateMobileSettings.Instance.Achievements) {
			Debug.Log("[achievement] " + _entry.Id + ": " + (int)GetAchievementProgress(_entry.Id) + "%");
		}
	}

	public void ShowLeaderBoardsUI() {
		if (bestScores.Count == 0) {
			Debug.Log("[leaderboard] no scores");
		}
		foreach (KeyValuePair<string, long> _score in bestScores) {
			Debug.Log("[leaderboard] " + _score.Key + ": " + _score.Value);
		}
	}

	public void ShowLeaderBoardUI(string pid) {
		long _best;
		Debug.Log("[leaderboard] " + pid + ": " + (bestScores.TryGetValue(pid, out _best) ? _best.ToString() : "no score"));
	}

	public void SubmitScore(string pid, long pscore) {
		long _best;
		if (!bestScores.TryGetValue(pid, out _best) || pscore > _best) {
			bestScores[pid] = pscore;
		}
		Debug.Log("[leaderboard] " + pid + ": submitted " + pscore + ", best " + bestScores[pid]);
	}

	GPAchievement GetGooglePlayAchievement(string pid) {
		UM_Achievement _entry = UltimateMobileSettings.Instance.GetAchievementById(pid);
		return _entry == null ? null : GooglePlayManager.Instance.GetAchievement(_entry.AndroidId);
	}
}
