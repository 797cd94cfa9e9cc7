// Stand-in for the mobile-services plug-in's AN_PoupsProxy: the object the dialogs sit on, which hands a pressed button back to its dialog.
using UnityEngine;

public class AN_PoupsProxy : MonoBehaviour {

	#region Singleton
	private static AN_PoupsProxy proxy;
	public static AN_PoupsProxy instance {
		get {
			if (proxy == null) {
				proxy = new GameObject("AN_PoupsProxy").AddComponent<AN_PoupsProxy>();
				DontDestroyOnLoad(proxy.gameObject);
			}
			return proxy;
		}
	}
	#endregion

	internal void OnDialogPressed(int pinstanceId, int pbutton) {
		foreach (AndroidDialog _dialog in GetComponents<AndroidDialog>()) {
			if (_dialog.instanceId == pinstanceId) {
				_dialog.OnDialogResult((AndroidDialogResult)(pbutton - 1));
			}
		}
	}
}
