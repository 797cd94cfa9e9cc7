// Stand-in for LeanTween's tween descriptor: one running tween and what to call when it ends.
using UnityEngine;

public class LeanTweenDescriptor {

	GameObject target;
	float time;
	float elapsed;
	System.Action<float> apply;
	System.Action onComplete;

	internal LeanTweenDescriptor(GameObject ptarget, float ptime, System.Action<float> papply) {
		target = ptarget;
		time = ptime;
		apply = papply;
	}

	public LeanTweenDescriptor setOnComplete(System.Action ponComplete) {
		onComplete = ponComplete;
		return this;
	}

	/// <summary>
	/// Advances the tween by one frame; true when it has ended or its object is gone.
	/// </summary>
	internal bool Step(float pdeltaTime) {
		if (target == null) {
			return true;
		}
		elapsed += pdeltaTime;
		float _factor = time > 0f ? Mathf.Min(elapsed / time, 1f) : 1f;
		apply(_factor);
		if (_factor < 1f) {
			return false;
		}
		if (onComplete != null) {
			onComplete();
		}
		return true;
	}
}
