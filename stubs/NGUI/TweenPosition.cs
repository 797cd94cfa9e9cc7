// Stand-in for NGUI's TweenPosition: moves localPosition from `from` to the target along animationCurve, then runs the finished delegates.
using UnityEngine;
using System.Collections.Generic;

public class TweenPosition : MonoBehaviour {

	public Vector3 from;
	public AnimationCurve animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	Vector3 to;
	float duration;
	float factor;
	List<EventDelegate> onFinished = new List<EventDelegate>();

	public static TweenPosition Begin(GameObject pgo, float pduration, Vector3 ppos) {
		TweenPosition _tween = pgo.GetComponent<TweenPosition>();
		if (_tween == null) {
			_tween = pgo.AddComponent<TweenPosition>();
		}
		_tween.from = pgo.transform.localPosition;
		_tween.to = ppos;
		_tween.duration = pduration;
		// With a duration of zero or less, this stub moves only on the next Update, unlike NGUI's
		// Begin, which jumps to the target at once.
		_tween.factor = 0f;
		_tween.enabled = true;
		return _tween;
	}

	public void AddOnFinished(EventDelegate.Callback pcallback) {
		EventDelegate _delegate = new EventDelegate(pcallback);
		if (!onFinished.Contains(_delegate)) {
			onFinished.Add(_delegate);
		}
	}

	public void RemoveOnFinished(EventDelegate pdelegate) {
		onFinished.Remove(pdelegate);
	}

	void Update() {
		factor = duration > 0f ? Mathf.Min(factor + Time.deltaTime / duration, 1f) : 1f;
		transform.localPosition = from + (to - from) * animationCurve.Evaluate(factor);
		if (factor >= 1f) {
			enabled = false;
			foreach (EventDelegate _delegate in new List<EventDelegate>(onFinished)) {
				_delegate.Execute();
			}
		}
	}
}
