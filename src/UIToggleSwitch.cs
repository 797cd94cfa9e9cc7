/*
 * Toggle whose value flips on each press-down, never on release. Each frame the knob sprite slides
 * along local x toward toggleOffsetOn or toggleOffsetOff.
 */
using UnityEngine;

public class UIToggleSwitch : MonoBehaviour {

	public UISprite spriteBackground;
	public UISprite spriteToggle;

	public float toggleOffsetOn;
	public float toggleOffsetOff;
	public bool value = false;

	float toggleOffset;
	float toggleTargetOffset;


	void OnPress (bool pressed) {
		if(pressed){
			value = !value;
		}
	}

	void Update () {
		if(value){
			toggleTargetOffset = toggleOffsetOn;
		}else{
			toggleTargetOffset = toggleOffsetOff;
		}
		// Smoothed approach at 10×Time.deltaTime; toggleOffset starts at 0, so the knob slides in
		// from x 0 on the first frames.
		toggleOffset = Mathf.Lerp(toggleOffset, toggleTargetOffset, 10.0f*Time.deltaTime);
		Vector3 _localPos = spriteToggle.transform.localPosition;
		_localPos.x = toggleOffset;
		spriteToggle.transform.localPosition = _localPos;
	}
}
