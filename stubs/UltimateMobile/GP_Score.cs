// Stand-in for the mobile-services plug-in's GP_Score: one Google Play leaderboard score and its rank.
public class GP_Score {

	public int rank;
}
