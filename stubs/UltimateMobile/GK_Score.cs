// Stand-in for the mobile-services plug-in's GK_Score: one Game Center score, made from its JSON.
using SimpleJSON;

public class GK_Score {

	public GK_Score(JSONObject pjson) {
	}
}
