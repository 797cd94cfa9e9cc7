// Stand-in for LeanTween's updater: the object that advances the running tweens every frame.
using UnityEngine;
using System.Collections.Generic;

public class LeanTweenRunner : MonoBehaviour {

	internal List<LeanTweenDescriptor> tweens = new List<LeanTweenDescriptor>();

	void Update() {
		foreach (LeanTweenDescriptor _tween in tweens.ToArray()) {
			if (_tween.Step(Time.deltaTime)) {
				tweens.Remove(_tween);
			}
		}
	}
}
