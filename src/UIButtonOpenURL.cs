/*
 * Opens the configured url through Application.OpenURL whenever OnClick is received.
 */
using UnityEngine;

public class UIButtonOpenURL : MonoBehaviour {

	public string url;

	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnClick () {
		Application.OpenURL (url);
	}
}
