// Stand-in for the mobile-services plug-in's GP_ResultEventBase: the base of Google Play results, naming their leaderboard.
public class GP_ResultEventBase {

	public string leaderboardId;
}
