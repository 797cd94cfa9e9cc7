/*
 * Fills its label with the translated text for key, uppercased unless upper is false. This happens
 * on Start and again whenever TextManager raises a language change.
 */
using UnityEngine;

public class UILabelTranslate : MonoBehaviour {

	public UILabel label;
	public string key = string.Empty;

	public bool upper = true;

	/// <summary>
	/// Editor Reset fills label from the same object.
	/// </summary>
	void Reset(){
		label = GetComponent<UILabel>();
	}

	void Awake() {
		TextManager.EventLangChange += HandleEventLangChange;
	}

	void OnDestroy() {
		TextManager.EventLangChange -= HandleEventLangChange;
	}

	void Start(){
		Refresh();
	}

	void HandleEventLangChange (){
		Refresh();
	}

	void Refresh(){
		label.text = TextManager.Get(key);
		if(upper){
			label.text = label.text.ToUpper();
		}
	}
}
