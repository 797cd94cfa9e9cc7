// Stand-in for the mobile-services plug-in's GK_Leaderboard: a Game Center leaderboard collecting its scores.
using System.Collections.Generic;

public class GK_Leaderboard {

	public List<GK_Score> scores = new List<GK_Score>();

	public void addScore(GK_Score pscore) {
		scores.Add(pscore);
	}
}
