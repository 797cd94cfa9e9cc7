// Stand-in for NGUI's UIButton: a click runs its onClick delegates while it is enabled.
using UnityEngine;
using System.Collections.Generic;

public class UIButton : MonoBehaviour {

	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() {
		if (isEnabled) {
			foreach (EventDelegate _delegate in new List<EventDelegate>(onClick)) {
				_delegate.Execute();
			}
		}
	}
}
