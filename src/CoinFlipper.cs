/*
 * Spawns a pooled coin model at a random point within one unit of this object on x and z, plays
 * its spend animation and returns it after one second.
 */
using System;
using UnityEngine;

public class CoinFlipper : MonoBehaviour {

		Vector3 startRotation = Vector3.zero;
		
		void Start () 
		{
				startRotation = transform.localRotation.eulerAngles;
		}
		
		public void SpawnCoin() {
			
				Vector3 p = transform.position;
				p.x += UnityEngine.Random.Range(-1f, 1f);
				p.z += UnityEngine.Random.Range(-1f, 1f);

				Vector3 r = startRotation;
				// Only the heading is random; the x and z tilt captured in Start is kept.
				r.y = UnityEngine.Random.Range(0, 360);

				GameObject model = ObjectPoolManager.Instance.Get("pickup_coin_model",
						p, Quaternion.Euler(r), null);
				// While every model is in use no coin is shown.
				if (model == null)
						return;
				PickupCoinModel pc = model.GetComponent<PickupCoinModel>();
				pc.PlayAnimation("spend");
				pc.Return(1.0f);
		}
}
