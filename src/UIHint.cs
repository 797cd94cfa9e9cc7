/*
 * Lazily finds and caches the scene's UIHint through Instance.
 */
using UnityEngine;

public class UIHint : MonoBehaviour {

	static UIHint instance;

	public static UIHint Instance{
		get{
			if(instance == null){
				instance = FindObjectOfType<UIHint>();
			}

			return instance;
		}
	}
}
