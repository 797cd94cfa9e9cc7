/*
 * Swaps in a breakable car. Awake records each part's local pose and hides the parts.
 * ShowCrashModel turns the parts into physics bodies blown apart from this object. The game-reset
 * event puts every part back and hides it again. Particle emission is on only after a crash.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerVehicleCrashModel : MonoBehaviour 
{
		public List<Transform> carParts = new List<Transform>();
		List<Vector3> posLocalParts;
		List<Quaternion> rotationLocalParts;
		
		public ParticleSystem particleSystem;

		void Awake()
		{
				GameController.EventResetGame += HandleEventResetGame;
				
				ParticleSystem.EmissionModule emission = particleSystem.emission;
				emission.enabled = false;
				// The lists are pre-sized so the loop can assign by index, so carParts must
				// already be filled when Awake runs.
				posLocalParts = new List<Vector3>(new Vector3[carParts.Count]);
				rotationLocalParts = new List<Quaternion>(new Quaternion[carParts.Count]);

				for(int i = 0; carParts.Count > i; i++)
				{
						carParts[i].gameObject.SetActive(false);
						posLocalParts[i] = carParts[i].localPosition;
						rotationLocalParts[i] = carParts[i].localRotation;
				}
		}

		void OnDestroy()
		{
				GameController.EventResetGame -= HandleEventResetGame;
		}
		
		void HandleEventResetGame ()
		{
				for(int i = 0; carParts.Count > i; i++)
				{
						Rigidbody rb = carParts[i].GetComponent<Rigidbody>();
						rb.isKinematic = true;
						rb.useGravity = false;
						carParts[i].localPosition = posLocalParts[i];
						carParts[i].localRotation = rotationLocalParts[i];
						carParts[i].gameObject.SetActive(false);
				}
				
				ParticleSystem.EmissionModule emission = particleSystem.emission;
				emission.enabled = false;
		}
		
		public void ShowCrashModel(float speed)
		{
				// Force grows with the square of speed: speed 50 gives 2500 / 10 = 250, and any
				// speed above about 89.4 is capped at 800.
				float explosionForceTotal = Mathf.Clamp(speed * speed / 10 , 0f, 800);
				for(int i = 0; carParts.Count > i; i++)
				{
						carParts[i].gameObject.SetActive(true);
						Rigidbody rb = carParts[i].GetComponent<Rigidbody>();
						rb.isKinematic = false;
						rb.useGravity = true;
						rb.AddExplosionForce(explosionForceTotal, this.transform.position, 5f);
				}
				
				ParticleSystem.EmissionModule emission = particleSystem.emission;
				emission.enabled = true;
		}
}
