// Stand-in for the mobile-services plug-in's GP_Quest: one Google Play quest by id.
public class GP_Quest {

	public string Id;
}
