/*
 * A persistent singleton calling natively linked functions to start a profile and to post an image
 * with a message. The image goes out as base64 PNG text. The posting result comes back as a
 * '|'-delimited string that ActionResponses parses before passing it to ISN_CallBackManager.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using SimpleJSON;

public class ISN_SoomlaProfile : ISN_Singleton<ISN_SoomlaProfile> {
	
	[DllImport ("__Internal")]
	private static extern void _ISN_InitProfile();

	[DllImport ("__Internal")]
	private static extern void _ISN_UploadImageWithMessage(int provider, string message, string encodedMedia);

	

	private bool _IsInitialized = false;
	

	
	public void Init() {
		// This guard makes every Init call after the first do nothing, so the native init runs
		// once per instance.
		if(_IsInitialized) {
			return;
		}
		_IsInitialized = true;
		
		_ISN_InitProfile();
	}

	
	public void UploadImageWithMessage(int provider, string message, Texture2D image) {
		byte[] val = image.EncodeToPNG();
		_ISN_UploadImageWithMessage(provider, message, System.Convert.ToBase64String(val));
	}
	
	private void Awake() { 
		gameObject.name = this.GetType().ToString();
		DontDestroyOnLoad(gameObject);
	}



	public static class ActionResponses {

		public static void PostingFinished(string responseData) {
			// Splits on '|'. For example, "3|1" gives provider 3 and success. "3|0|msg" gives
			// provider 3, failure and the error "msg". Any second field other than "1" counts as
			// failure.
			string[] data = responseData.Split("|"[0]);
			int provider = int.Parse(data[0]);
			
			ISN_Result res;
			if(data[1] == "1") {
				res = new ISN_Result(true);
			} else {
				res = new ISN_Result(data[2], false);
			}
			
			ISN_CallBackManager.ActionPostingFinished(provider, res);
		}
	}
}
