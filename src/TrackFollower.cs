/*
 * Moves an object along a chain of Bezier curves, one per street element. Init places it at a
 * curve start. Each unpaused frame, OnUpdate eases speed toward topSpeed, turns it into curve
 * time, takes x and z from the curve plus a smoothed lane offset, lets VehiclePhysics set the
 * height, and turns the object along the path. When curve time reaches 1, the next street element
 * is requested; subclasses react to having no curve through OnBezierNull. The reset event and pool
 * release clear initialized so Init can run again.
 */
using UnityEngine;

public class TrackFollower : MonoBehaviour, IFastPoolItemExt {

		Transform t;
		VehiclePhysics physics;

		protected float speed;
		[HideInInspector] public float topSpeed;
		/// <summary>
		/// Captured in Awake from the inspector value, so subclasses can scale or restore topSpeed
		/// from it.
		/// </summary>
		protected float topSpeedDefault;

		public int FastPoolID {get;set;}
		public float Speed {
				get {return speed;}
				set {speed = value;}
		}
		public float TopSpeed {
				get {return topSpeed;}
				set {topSpeed = value;}
		}

		Vector3 bezierPosition;
		Vector3 bezierPositionLast;

		public bool initialized = false;
		[HideInInspector] public StreetElement streetElement;
		[HideInInspector] public BezierCurve bezier;
		float bezierTime = 0.0f;
		float bezierTimeLast = 0.0f;

		public bool isOnIntersection;
		protected bool isActive = true;

		public bool IsActive {
				get {return isActive;}
				set {SetActive(value);}
		}

		public void SetActive(bool pactive) 
		{
				isActive = pactive;
		}

		protected Vector3 laneTargetOffset = Vector3.zero;
		protected Vector3 laneOffset = Vector3.zero;

		public virtual void Awake()
		{
				t = transform;
				physics = GetComponent<VehiclePhysics>();
				topSpeedDefault = topSpeed;
				
		}

		public virtual void Start()
		{
				GameController.EventResetGame += HandleEventResetGame;
		}
		
		public virtual void Init(StreetElement pstreet)
		{
				// Repeated calls are ignored until HandleEventResetGame or OnFastDestroy clears
				// initialized.
				if(initialized == true)
						return;

				SetStreetElement(pstreet, true);
				initialized = true;
		}
		
		public virtual void HandleEventResetGame ()
		{
				initialized = false;
		}

		public virtual void Init(BezierCurve pbezier)
		{
				if(initialized == true)
				{
						Debug.Log("already init");
						return;
				}

				SetBezierCurve(pbezier, true);
				initialized = true;
		}
		
		public StreetElement CurrentStreetElement {
				get {return streetElement;}
		}

		public float BezierTime {
				get {return bezierTime;}
		}

		void SetStreetElement (StreetElement pstreet, bool presetPosition = false)
		{
				if(pstreet == null)
						return;

				streetElement = pstreet;
				SetBezierCurve(streetElement.Bezier, presetPosition);
		}

		void SetBezierCurve (BezierCurve pbezier, bool presetPosition = false)
		{
				if(pbezier == null)
				{
						return;
				}


				bezier = pbezier;
				// Curve time restarts at 0, so travel begins at the start point of the new curve.
				bezierTime = 0.0f;
				bezierTimeLast = 0.0f;

				bezierPositionLast = Vector3.zero;
				bezierPosition = Vector3.zero;

				if(presetPosition == true)
				{
						t.position = bezier.GetPoint(0);
						t.rotation = Quaternion.LookRotation(bezier.GetDirection(0));
				}
		}

		protected virtual void OnBezierComplete()
		{
				StreetElement nextStreet = GeneratorStatic.Instance.GetNextStreetElement(streetElement);
				
				// The next element is taken only when one exists and the follower is not on an
				// intersection; otherwise the subclass hook runs.
				if(nextStreet != null && isOnIntersection == false)
						SetStreetElement(nextStreet, false);
				else
						OnBezierNull();
		
				if(bezier == null)
				{
						OnBezierNull();
				}
		}
		
		protected virtual void OnBezierNull()
		{
		}

		public virtual void SetLaneLeft () 
		{
				laneTargetOffset.x = -1f;
		}

		public virtual void SetLaneRight () 
		{
				laneTargetOffset.x = 1f;
		}

		public virtual void SwitchLane()
		{
				laneTargetOffset.x = laneTargetOffset.x * -1;
		}
		
		public Vector3 GetLaneOffset()
		{
				return laneTargetOffset;
		}
		
		public void ResetLaneOffset()
		{
				laneTargetOffset.x = 0;
		}

		protected virtual float NormalizeSpeed(float pspeed, float pbezierLength)
		{
				// Turns world speed into curve time per second, treating time as spread evenly
				// over length: speed 20 on a curve 100 long advances 0.2 per second.
				float factor = pspeed*(1/pbezierLength);
				return factor;
		}

		public virtual void Update () 
		{
				if(initialized == false)
						return;

				/// Don't update if game is paused -> resume tracks at the last position after pause
				if (GameController.Instance.State == GameState.Pause)
						return;

				OnUpdate();
		}
		
		protected virtual void OnUpdate()
		{
				// An exact comparison holds here because MoveTowards below lands exactly on 1 once
				// a step would overshoot.
				if(bezierTime == 1.0f)
				{
						OnBezierComplete();
				}

				if(bezier == null)
				{
						OnBezierNull();
						return;
				}

				// Active followers accelerate linearly by topSpeed per second; inactive ones decay
				// toward zero with a Lerp whose step depends on frame time.
				if(isActive == true)
						speed = Mathf.MoveTowards(speed, topSpeed, topSpeed*Time.deltaTime);
				else
						speed = Mathf.Lerp(speed, 0, topSpeed*Time.deltaTime);

				float bezierSpeed = NormalizeSpeed(speed, bezier.length);

				bezierTimeLast = bezierTime;
				bezierTime = Mathf.MoveTowards(bezierTime, 1.0f, bezierSpeed*Time.deltaTime);
				bezierPosition = bezier.GetPoint(bezierTime);
				bezierPositionLast = bezier.GetPoint(bezierTimeLast);
	
				Vector3 newPosition = bezierPosition;

				// Height comes from moving the current position forward, while x and z snap to the
				// curve; VehiclePhysics then corrects the height to the ground.
				newPosition = t.position + t.forward*speed*Time.deltaTime;
				newPosition.x = bezierPosition.x;
				newPosition.z = bezierPosition.z;
			

					// At 60 fps each frame closes about a sixth of the remaining gap, so lane
					// changes slide rather than jump.
					laneOffset = Vector3.Lerp(laneOffset, laneTargetOffset, 10 * Time.deltaTime);
					
					newPosition += t.right * laneOffset.x;
				
		
				t.position = newPosition;

				// Runs after the new position is written, so the ground raycast uses the new x and
				// z.
				physics.UpdatePhysics();

				// Rotation is left alone when curve time did not advance, as when stopped or
				// already at the end.
				if(bezierTime == bezierTimeLast)
						return;

				Vector3 look = bezierPosition - bezierPositionLast;
				Vector3 trot = t.rotation.eulerAngles;
				
				// Steps of 0.1 or less are ignored so small moves cannot swing the heading; only
				// yaw comes from the curve, and pitch and roll stay as VehiclePhysics set them.
				if(look.magnitude > 0.1f)
						trot.y = Quaternion.LookRotation(look).eulerAngles.y;
				
				t.rotation = Quaternion.Euler(trot);
				
		}

		public float GetDistance()
		{
				// The distance covered along the curve in the last update.
				return Vector3.Distance(bezierPosition, bezierPositionLast);
		}

		public void OnFastInstantiate() {
				// Pool reuse clears the route, speed and lane only when the follower is not
				// already initialized.
				if(initialized == true)
						return;

				streetElement = null;
				bezier = null;
				bezierTime = 0;
				bezierTimeLast = 0;
				speed = 0;
				isOnIntersection = false;
				ResetLaneOffset();
		}

		public void OnFastDestroy()
		{
				initialized = false;
		}
		
		public void OnDestroy()
		{
				GameController.EventResetGame -= HandleEventResetGame;
		}

		public void OnDisable()
		{

		}


}
