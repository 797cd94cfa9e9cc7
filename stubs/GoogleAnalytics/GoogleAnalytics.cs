// Stand-in for the Google Analytics client: prints each event hit as `[analytics] category / action / label / value`.
using UnityEngine;

public class GoogleAnalytics {

	public static GoogleAnalytics Client { get; private set; }

	public static void StartTracking() {
		Client = new GoogleAnalytics();
	}

	public void SendEventHit(string pcategory, string paction, string plabel, int pvalue) {
		Debug.Log("[analytics] " + pcategory + " / " + paction + " / " + plabel + " / " + pvalue);
	}
}
