// Stand-in for the mobile-services plug-in's signed-in player: the local player's name.
public class UM_LocalPlayer {

	public string Name { get; private set; }

	public UM_LocalPlayer(string pname) {
		Name = pname;
	}
}
