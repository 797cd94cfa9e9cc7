/*
 * On click, shows the last UI if showLast is set. Otherwise it shares text when isSharing is set,
 * or else shows the configured type.
 */
using UnityEngine;

public class UIButtonShowUI : MonoBehaviour {

	public UIType type;
	public bool showLast;
	public bool isSharing;

	void OnClick () {
		if (showLast) {
			UIController.Instance.ShowUI(UIController.Instance.uiTypeLast, 0.0f);
		} else if(isSharing) {
			UM_ShareUtility.ShareMedia("Eco Driver", TextManager.Get("share_text"));
		}
		else {
			UIController.Instance.ShowUI(type, 0.0f);
		}
	}
}
