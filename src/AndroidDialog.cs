/*
 * Shows a dialog by adding an AndroidDialog component to the shared popup proxy object. Create
 * runs Init, which stores the handler and passes the texts, the optional theme and instanceId to
 * AN_ProxyController.showDialog. When OnDialogResult is called, it runs the stored handler with
 * this dialog if one was given, then raises ActionComplete with the result.
 */
using UnityEngine;

public class AndroidDialog : AN_AndroidNativeAbstractAPI {


	public delegate void OnComplete(AndroidDialog dialog); 
	OnComplete onComplete;
	/// <summary>
	/// Starts with an empty delegate, so ActionComplete can be raised without a null check even
	/// when nothing has subscribed.
	/// </summary>
	public event System.Action<AndroidDialogResult> ActionComplete = delegate {};

	public void OnDialogResult(AndroidDialogResult result) {
		if (onComplete != null) {
			onComplete(this);
		}
		ActionComplete(result);
	}


	public static AndroidDialog Create(string title, string message, string yes, string no, string neutral, int theme, OnComplete dialogHandler) {
		GameObject go = AN_PoupsProxy.instance.gameObject;
		AndroidDialog dialog = go.AddComponent<AndroidDialog>();
		dialog.Init (title, message, yes, no, neutral, theme, dialogHandler);
		return dialog;	

	}
	
	
	
	public static AndroidDialog Create(string title, string message, string yes, string no, string neutral, OnComplete dialogHandler) {
		GameObject go = AN_PoupsProxy.instance.gameObject;
		AndroidDialog dialog = go.AddComponent<AndroidDialog>();
		dialog.Init (title, message, yes, no, neutral, dialogHandler);
		return dialog;	
	
	}


	void Init(string title, string message, string yes, string no, string neutral, OnComplete dialogHandler) {

		this.onComplete = dialogHandler;
		AN_ProxyController.showDialog(title, message, yes, no, neutral, instanceId);
	}
	
	
	void Init(string title, string message, string yes, string no, string neutral, int style, OnComplete dialogHandler) {
		
		this.onComplete = dialogHandler;
		AN_ProxyController.showDialog(title, message, yes, no, neutral, style, instanceId);
	}

}
