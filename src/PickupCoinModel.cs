/*
 * Plays named states on the coin's animator and sends the coin back to the object pool, either at
 * once or after a delay through Invoke, which calls the parameterless Return.
 */
using UnityEngine;
 
public class PickupCoinModel : MonoBehaviour {

	public Animator animator;

	public void PlayAnimation (string pstateName) {

		animator.Play(pstateName);

	}

	public void Return (float pdelay) {

		Invoke("Return", pdelay);

	}

	public void Return () {

		ObjectPoolManager.Instance.Return(gameObject);
			
	}

	public void OnPoolReturn () {

		transform.parent = null;
		animator.Stop();

	}

	void Update () {

		if (Input.GetKeyDown(KeyCode.V)) {
			
			animator.Play("pickup");

		}

		if (Input.GetKeyDown(KeyCode.C)) {
			
			animator.Play("idle");

		}

		
	}
}
