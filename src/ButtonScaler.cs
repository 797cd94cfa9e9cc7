/*
 * Enlarges every listed button to 1.1 scale on screens under 3.8 inches diagonal.
 */
using UnityEngine;

public class ButtonScaler : MonoBehaviour {

	public Transform[] lstButtons;

	void Awake() {
		// Diagonal in inches is the pixel diagonal divided by Screen.dpi.
		float screenInches = Mathf.Sqrt(  (Screen.width * Screen.width) + (Screen.height * Screen.height) )/Screen.dpi;
		if (screenInches < 3.8f) {
			foreach(Transform item in lstButtons){
				item.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
			}
		}
	}

	void Update() {
	}
}
