/*
 * Keeps a vehicle on the ground found by a raycast from 100 units above downReference, tracking
 * whether it is grounded or flying and the slope angles. UpdatePhysics lifts the body up to the
 * ground or pulls it down with a force that builds over time. It also tilts the body toward the
 * ground normal and measures the side street angle and the pitch. It runs either from a caller
 * such as TrackFollower or from its own Update when selfUpdate is set; EventTouchDown fires on
 * landing.
 */
using UnityEngine;

public class VehiclePhysics : MonoBehaviour {

		public delegate void Ehdl();
		public event Ehdl EventTouchDown;
		public float downForce;
		public float downForceMax = 80;
		public float downForceAcceleration = 30;

		bool onGround = true;
		
		public bool OnGround {
				get {return onGround;}
				set {onGround = value;}
		}
		
		const float timeBeforeFlying = 0.12f;
		float timerBeforeFlying;
		bool isFlying;


		public bool IsFlying {
				get {return isFlying;}
				set {isFlying = value;}
		}

		float forwardAngle;
		public float ForwardAngle {
				get {return forwardAngle;}
		}
		
		float streetAngle;
		public float StreetAngle {
				get {return streetAngle;}
		}

		public Transform posModel;
		Transform downReference;

		bool selfUpdate = false;

		void Awake()
		{
				downReference = posModel;
				if(downReference == null)
						downReference = transform;
		}


		public void Update()
		{
				if(selfUpdate == false)
						return;

				UpdatePhysics();
		}
		
		public Vector3 UpdatePhysics()
		{
				RaycastHit hit;
				if(Tools.GetGroundHit(downReference.position + new Vector3(0,100,0), out hit) == false)
				{
						// With no ground hit, the vehicle counts as grounded with no pull.
						onGround = true;
						downForce = 0;
				}
				else
				{
						/// put on ground
						Vector3 pos = transform.position;
						pos.y = hit.point.y;
						
						if(transform.position.y < pos.y)
						{
								transform.position = pos;
						}
						else if(transform.position.y > pos.y)
						{
								// Above the ground, the body falls at downForce per second, which
								// grows by downForceAcceleration per second up to downForceMax;
								// with the defaults it takes 80 / 30, about 2.7 s, to reach full
								// pull.
								transform.position = Vector3.MoveTowards(transform.position, pos, downForce * Time.deltaTime);
								downForce = Mathf.Min(downForce + downForceAcceleration * Time.deltaTime, downForceMax);
						}
						
						if(transform.position.y == pos.y)
						{
								if(onGround == false)
								{
										if(EventTouchDown != null)
												EventTouchDown();
								}

								onGround = true;
								downForce = 0;
						}
						else
						{
								onGround = false;
								
						}
				
						// Being within 0.1 above the ground still counts as grounded, so small
						// bumps do not start the flying timer.
						if(transform.position.y - pos.y < 0.1f)
						{
								onGround = true;
						}
						
						float orientSpeed = 20;
						// In the air, the body turns toward the ground normal only slowly.
						if(onGround == false)
								orientSpeed = 0.8f;
						
						Quaternion newRot = Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation;						
						transform.rotation = Quaternion.Lerp(	transform.rotation, newRot, orientSpeed * Time.deltaTime);
				
						

						///calculate Street Angle
						/// 0 = no angle
						/// -n = right
						/// +n = left

						Vector3 zup = Vector3.up;
						Vector3 hitup = hit.normal;

						zup = transform.InverseTransformDirection(zup);
						hitup = transform.InverseTransformDirection(hitup);

						streetAngle = Vector3.Angle(zup, hitup);
						
						Vector3 crossLocalUps = Vector3.Cross(zup, hitup);
						// Vector3.Angle is unsigned, so the side comes from the sign of the local
						// x of the cross product.
						int sign = (crossLocalUps.x < 0) ? -1 : 1;
						streetAngle *= sign;
				}


				


				// This is the pitch in degrees, the angle between forward and its flattened copy,
				// made negative when the nose points down.
				forwardAngle = Vector3.Angle(transform.forward, new Vector3(transform.forward.x, 0f, transform.forward.z));
				if(transform.forward.y < 0f)
						forwardAngle *= -1f;
				
				forwardAngle = Tools.Round(forwardAngle, 1);
		
					
				if(OnGround == true)
				{
						// IsFlying turns on only after 0.12 s off the ground without a break, so
						// short hops do not count.
						timerBeforeFlying = timeBeforeFlying;
						IsFlying = false;
				}
				else if(timerBeforeFlying > 0)
				{
						timerBeforeFlying -= Time.deltaTime;
				}
				else
				{
						IsFlying = true;
				}

				return transform.position;
		}
}
