// Stand-in for the mobile-services plug-in's GPAchievement: one Google Play achievement and how far the player got.
public class GPAchievement {

	public int TotalSteps { get; private set; }
	public GPAchievementType Type { get; private set; }

	internal string Id;
	internal int CurrentSteps;
	internal bool IsUnlocked;

	internal GPAchievement(string pid, int ptotalSteps) {
		Id = pid;
		TotalSteps = ptotalSteps;
		Type = ptotalSteps > 0 ? GPAchievementType.TYPE_INCREMENTAL : GPAchievementType.TYPE_STANDARD;
	}
}
