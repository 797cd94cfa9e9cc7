// Stand-in for NGUI's UISlider: its value from 0 to 1, set by dragging its thumb (`call UISlider.set_value` here).
using UnityEngine;

public class UISlider : MonoBehaviour {

	[SerializeField] float mValue;

	public float value {
		get {
			return mValue;
		}
		set {
			mValue = Mathf.Clamp01(value);
		}
	}
}
