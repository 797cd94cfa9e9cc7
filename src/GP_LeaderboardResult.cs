/*
 * Holds a leaderboard query result. Init keeps the caller's score list by reference, not a copy,
 * and sets maxScore to the last score whose rank is 1. When no score has rank 1, maxScore stays
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

public class GP_LeaderboardResult :  GP_ResultEventBase {

	public GK_TimeSpan span;

	List<GP_Score> _scores =  new List<GP_Score>();
	private GP_Score _maxScore = null;

	public void Init(string leaderboardId, GK_TimeSpan span, List<GP_Score> scores) {
		this.leaderboardId = leaderboardId;
		this.span = span;

		_scores = scores;
		foreach(GP_Score score in _scores) {
			if(score.rank == 1) {
				_maxScore = score;
			}
		}
	}

	public List<GP_Score> scores {
		get {
			return _scores;
		}
	}

	public GP_Score maxScore {
		get {
			return _maxScore;
		}
	}
}
