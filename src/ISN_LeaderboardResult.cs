/*
 * Parses a JSON leaderboard reply. If the reply has an "error" field, that field fills Error and
 * isSucceeded becomes false. Otherwise each list entry becomes a GK_Score added to Leaderboard.
 * Init sets progress to 1, so Progress reads 0 before Init and 100 after it.
 */
using UnityEngine;
using SimpleJSON;

public class ISN_LeaderboardResult {

	private GK_Leaderboard _leaderboard = new GK_Leaderboard();
	protected string _error = null;

	float progress  = 0;
	
	public void Init (JSONObject rootObj) {
		if(rootObj.HasField("error")) {
			_error = rootObj ["error"].Str;
		} else {
			foreach(JSONObject json in rootObj.list) {
				_leaderboard.addScore(new GK_Score(json));
			}
		}
		progress = 1f;
	}

	public GK_Leaderboard Leaderboard {
		get {
			return _leaderboard;
		}
	} 

	public bool isSucceeded {
		get {
			return _error == null;
		}
	}
	
	public int Progress {
		get {
			return (int) (progress * 100);
		}
	}
	

	public string Error {
		get {
			return _error;
		}
	}
}
