// Stand-in's own: the native dialog on screen, one at a time, printed as `[dialog] ...` and pressed by the start program's `dialog N`.
using UnityEngine;
using System.Collections.Generic;

public static class NativeDialog {

	class Dialog {
		public string text;
		public string[] buttons;
		public System.Action<int> onPress;
		public bool shown;
	}

	static List<Dialog> dialogs = new List<Dialog>();

	internal static void Show(string ptitle, string pmessage, string[] pbuttons, System.Action<int> ponPress) {
		Dialog _dialog = new Dialog();
		_dialog.text = "[dialog] " + ptitle + ": " + pmessage;
		for (int i = 0; i < pbuttons.Length; i++) {
			if (!string.IsNullOrEmpty(pbuttons[i])) {
				_dialog.text += " [" + (i + 1) + " " + pbuttons[i] + "]";
			}
		}
		_dialog.buttons = pbuttons;
		_dialog.onPress = ponPress;
		dialogs.Add(_dialog);
		ShowNext();
	}

	/// <summary>
	/// Presses button pbutton (1 to 3) of the dialog on screen; false when there is no dialog or no such button.
	/// </summary>
	public static bool Press(int pbutton) {
		if (dialogs.Count == 0 || pbutton < 1 || pbutton > dialogs[0].buttons.Length || string.IsNullOrEmpty(dialogs[0].buttons[pbutton - 1])) {
			return false;
		}
		Dialog _dialog = dialogs[0];
		dialogs.RemoveAt(0);
		_dialog.onPress(pbutton);
		ShowNext();
		return true;
	}

	static void ShowNext() {
		if (dialogs.Count > 0 && !dialogs[0].shown) {
			dialogs[0].shown = true;
			Debug.Log(dialogs[0].text);
		}
	}
}
