// Stand-in for the mobile-services plug-in's AN_ProxyController: shows an Android dialog as the native dialog on screen.
public static class AN_ProxyController {

	public static void showDialog(string ptitle, string pmessage, string pyes, string pno, string pneutral, int pinstanceId) {
		NativeDialog.Show(ptitle, pmessage, new string[] { pyes, pno, pneutral }, x => AN_PoupsProxy.instance.OnDialogPressed(pinstanceId, x));
	}

	public static void showDialog(string ptitle, string pmessage, string pyes, string pno, string pneutral, int pstyle, int pinstanceId) {
		showDialog(ptitle, pmessage, pyes, pno, pneutral, pinstanceId);
	}
}
