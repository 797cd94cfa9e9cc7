// Stand-in for the mobile-services plug-in's UM_Achievement: one entry of the game's achievement list.
[System.Serializable]
public class UM_Achievement {

	public string Id;
	public string AndroidId;
	public string IOSId;
	/// <summary>
	/// Steps to unlock an incremental achievement; 0 for one unlocked at once.
	/// </summary>
	public int Steps;
}
