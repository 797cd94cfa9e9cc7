// Stand-in for the audio toolkit's AudioController: plays a sound by id, printed as `[sound] id`.
using UnityEngine;

public static class AudioController {

	public static void Play(string pid) {
		if (AudioClipManager.Get(pid) != null) {
			Debug.Log("[sound] " + pid);
		}
	}
}
