/*
 * Trigger sensor on a traffic vehicle, typed Front, Left or Right, that reports contacts to the
 * parent TrafficVehicle. The Front sensor reacts to TrafficObstacle components. It stops the
 * vehicle behind challenge obstacles and makes it follow moving obstacles at a slightly lower
 * speed. Side sensors keep a list of the colliders inside them and clear or set the vehicle's
 * laneIsFree flag, depending on its lane offset. Every exit is forwarded to the vehicle.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class TrafficVehicleCollider : MonoBehaviour {

	public TrafficVehicleColliderType type;

	public TrafficVehicle trafficVehicle;

	public int priority;

	public bool hitSomething;
	public string objectHitting;

	/// <summary>
	/// Colliders currently inside the trigger; colliderListCount mirrors its size for the
	/// inspector.
	/// </summary>
	private List<Collider> colliderList = new List<Collider>();
	public int colliderListCount;

	private bool _isChallengeObstacle = false;


	/// <summary>
	/// Editor Reset sets up a kinematic, gravity-free rigidbody with a trigger box on the Traffic
	/// layer, so trigger callbacks fire without physics pushing the car.
	/// </summary>
	public void Reset(){
		gameObject.layer = LayerMask.NameToLayer("Traffic");
		BoxCollider _boxCollider = GetComponent<BoxCollider>();
		_boxCollider.isTrigger = true;
		Rigidbody _rigidbody = GetComponent<Rigidbody>();
		_rigidbody.useGravity = false;
		_rigidbody.isKinematic = true;
		_rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;
		trafficVehicle = GetComponentInParent<TrafficVehicle>();
	}

	void OnDrawGizmos(){
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = new Color(0,1,0,0.5f);
		Gizmos.DrawCube(Vector3.zero, Vector3.one);
	}

	void Awake(){
		if(trafficVehicle == null){
			trafficVehicle = GetComponentInParent<TrafficVehicle>();
		}
	}

	public void ResetColliderList(){
		colliderList.Clear();
	}

	void OnTriggerEnter(Collider pother){
		hitSomething = true;
		objectHitting = pother.name;
		colliderList.Add(pother);
		colliderListCount = colliderList.Count;
		_isChallengeObstacle = false;
		// Only TrafficObstacle contacts reach the vehicle on enter; other colliders are only
		// recorded.
		if(type==TrafficVehicleColliderType.Front){
			TrafficObstacle _trafficObstacle = pother.GetComponent<TrafficObstacle>();
			if(_trafficObstacle != null){
				_isChallengeObstacle = _trafficObstacle.isChallengeObstacle;
				trafficVehicle._OnTriggerEnter(type, _isChallengeObstacle);
			}

		}else{
			if(type == TrafficVehicleColliderType.Right){
				// A right-side contact blocks the lane only while the vehicle's lane offset x is
				// -1 or less; the left side uses 1 or more.
				if(trafficVehicle.trackFollower.GetLaneOffset().x <= -1){
					trafficVehicle.laneIsFree = false;
				}
			}else if(type == TrafficVehicleColliderType.Left){
				if(trafficVehicle.trackFollower.GetLaneOffset().x >= 1){
					trafficVehicle.laneIsFree = false;
				}
			}
		}
	}

	void OnTriggerStay(Collider pother){
		if(type==TrafficVehicleColliderType.Front){
			TrafficObstacle _trafficObstacle = pother.GetComponent<TrafficObstacle>();
			// A challenge obstacle ahead calls SetActive(false) on the vehicle every frame it
			// stays inside.
			if(_trafficObstacle != null && _trafficObstacle.isChallengeObstacle){
				trafficVehicle.SetActive(false);
			}
			if(_trafficObstacle != null && !_trafficObstacle.isChallengeObstacle && _trafficObstacle.GetComponentInParent<TrackFollower>() != null){
				float _leadSpeed = _trafficObstacle.GetComponentInParent<TrackFollower>().Speed;
				// Follows a moving leader at 2 below its speed, e.g. a leader at 12 sets this car
				// to 10. A leader at 2 or less, or faster than this car's TopSpeed, calls
				// SetActive(false) instead.
				if(trafficVehicle.trackFollower.TopSpeed >= _leadSpeed && _leadSpeed > 2){
					trafficVehicle.SetActive(true);
					trafficVehicle.trackFollower.Speed = _leadSpeed - 2;
				}else{
					trafficVehicle.SetActive(false);
				}
			}
		}
	}

	void OnTriggerExit(Collider pother){
		hitSomething = false;
		objectHitting = "None";
		colliderList.Remove(pother);
		colliderListCount = colliderList.Count;
		_isChallengeObstacle = false;
		// The lane is marked free only when the last overlapping collider has left.
		if(type == TrafficVehicleColliderType.Right && colliderList.Count <= 0){
			if(trafficVehicle.trackFollower.GetLaneOffset().x <= -1){
				trafficVehicle.laneIsFree = true;
			}
		}else if(type == TrafficVehicleColliderType.Left && colliderList.Count <= 0){
			if(trafficVehicle.trackFollower.GetLaneOffset().x >= 1){
				trafficVehicle.laneIsFree = true;
			}
		}

		TrafficObstacle _trafficObstacle = pother.GetComponent<TrafficObstacle>();
		if(_trafficObstacle != null){
			_isChallengeObstacle = _trafficObstacle.isChallengeObstacle;
		}
		// Sent for every exit, with the challenge flag false unless the leaving collider has a
		// TrafficObstacle.
		trafficVehicle._OnTriggerExit(type, _isChallengeObstacle);
	}
}
