// Stand-in for LeanTween: scales an object or fades its renderer's material over the frames.
using UnityEngine;

public static class LeanTween {

	static LeanTweenRunner runner;

	public static LeanTweenDescriptor scale(GameObject pgo, Vector3 pto, float ptime) {
		Transform _transform = pgo.transform;
		Vector3 _from = _transform.localScale;
		return Add(pgo, ptime, x => _transform.localScale = Vector3.Lerp(_from, pto, x));
	}

	public static LeanTweenDescriptor alpha(GameObject pgo, float pto, float ptime) {
		Renderer _renderer = pgo.GetComponent<Renderer>();
		float _from = _renderer.material.color.a;
		return Add(pgo, ptime, x => {
			Color _color = _renderer.material.color;
			_color.a = Mathf.Lerp(_from, pto, x);
			_renderer.material.color = _color;
		});
	}

	static LeanTweenDescriptor Add(GameObject pgo, float ptime, System.Action<float> papply) {
		if (runner == null) {
			runner = new GameObject("LeanTween").AddComponent<LeanTweenRunner>();
		}
		LeanTweenDescriptor _descriptor = new LeanTweenDescriptor(pgo, ptime, papply);
		if (ptime <= 0f) {
			papply(1f);
		}
		runner.tweens.Add(_descriptor);
		return _descriptor;
	}
}
