// Stand-in for NGUI's UICamera: keeps the touches of this frame in activeTouches, with whether each is dragging and how far it moved.
using UnityEngine;
using System.Collections.Generic;

public class UICamera : MonoBehaviour {

	public class ActiveTouch {
		internal int fingerId;
		internal Vector2 position;
		public Vector2 delta;
		public bool dragStarted;
	}

	public static List<ActiveTouch> activeTouches = new List<ActiveTouch>();

	void Update() {
		List<ActiveTouch> _touches = new List<ActiveTouch>();
		foreach (Touch _touch in Input.touches) {
			ActiveTouch _last = activeTouches.Find(x => x.fingerId == _touch.fingerId);
			ActiveTouch _active = new ActiveTouch();
			_active.fingerId = _touch.fingerId;
			_active.position = _touch.position;
			_active.delta = _last != null && _touch.phase != TouchPhase.Began ? _touch.position - _last.position : Vector2.zero;
			_active.dragStarted = _touch.phase != TouchPhase.Began && ((_last != null && _last.dragStarted) || _touch.phase == TouchPhase.Moved);
			_touches.Add(_active);
		}
		activeTouches = _touches;
	}
}
