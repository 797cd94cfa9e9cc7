/*
 * Switches TextManager to the configured langCode when LangChange is invoked.
 */
using UnityEngine;

public class UIButtonListener : MonoBehaviour {

	public LangCode langCode;

	public void LangChange(){
		TextManager.Instance.SwitchLangTo(langCode);
	}
}
