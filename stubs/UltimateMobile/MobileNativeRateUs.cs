// Stand-in for the mobile-services plug-in's MobileNativeRateUs: the rate dialog; rating opens the app's store address.
using UnityEngine;

public class MobileNativeRateUs {

	string title;
	string message;
	string yes;
	string later;
	string no;
	string url;

	public event System.Action<MNDialogResult> OnComplete = delegate {};

	public MobileNativeRateUs(string ptitle, string pmessage, string pyes, string plater, string pno) {
		title = ptitle;
		message = pmessage;
		yes = pyes;
		later = plater;
		no = pno;
	}

	public void SetAndroidAppUrl(string purl) {
		url = purl;
	}

	/// <summary>
	/// SetAppleId ignores its argument here, so rating always opens the address from
	/// SetAndroidAppUrl, even where the plug-in would use the Apple id.
	/// </summary>
	public void SetAppleId(string pappleId) {
	}

	public void Start() {
		NativeDialog.Show(title, message, new string[] { yes, later, no }, OnPressed);
	}

	void OnPressed(int pbutton) {
		MNDialogResult _result = MNDialogResult.DECLINED;
		if (pbutton == 1) {
			_result = MNDialogResult.RATED;
			Application.OpenURL(url);
		} else if (pbutton == 2) {
			_result = MNDialogResult.REMIND;
		}
		OnComplete(_result);
	}
}
