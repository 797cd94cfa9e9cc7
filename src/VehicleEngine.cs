/*
 * Simulates the player vehicle's engine as a single normalised value, rpmFactor (rpm divided by
 * rpmMax), and derives both displayed rpm and road speed from it. On each Update while the game
 * runs, it reads pedals, gear and ground slope through the Vehicle and moves rpmFactor toward a
 * target. It also steps a Running, Stalling and Dead state machine, may shift the gearbox, and
 * then sets speed. Gear shifts, crashes, emergency stops and speed boosts arrive as EventManager
 * events, and the engine subscribes to them only while its vehicle is the game's player vehicle.
 * Init must supply a Vehicle before Update runs.
 */
using UnityEngine;

public class VehicleEngine : MonoBehaviour {
  private PlayerVehicle playerVehicle;
  private bool autoShiftUp = false;
  public delegate void EhdlVehicleEngineState(VehicleEngineState pstate);
  public event EhdlVehicleEngineState EventSetVehicleEngineState;

  public VehicleEngineState State {
    get {
      return state;
    }
    set {
      SetState(value);
    }
  }
  /// <summary>
  /// Raises EventSetVehicleEngineState only when the state actually changes, so assigning the
  /// current state again raises nothing.
  /// </summary>
  private void SetState(VehicleEngineState pstate) {
    if (state == pstate)
      return;

    state = pstate;
    EventSetVehicleEngineState(state);
  }

  // rpm
  public float rpmMin = 700.0F;
  public float rpmMax = 7000.0F;
  public float rpmMinOptimal = 1500.0F;
  public float rpmMaxOptimal = 3500.0F;

  private float rpmFactorMin;
  private float rpmFactor;
  public float rpmAutoShift = 5700.0F;

  /// <summary>
  /// Rounded to whole rpm; with rpmMax 7000 and rpmFactor 0.45 this gives 3150.
  /// </summary>
  public float Rpm {
    get {
      return Mathf.Round(rpmMax * rpmFactor);
    }
  }
  public float RpmFactor {
    get {
      return rpmFactor;
    }
  }
  public float RpmMin {
    get {
      return rpmMin;
    }
  }
  public float RpmFactorFromRpm(float prpm) {
    return prpm / rpmMax;
  }
  public float RpmFromRpmFactor(float prpmFactor) {
    return rpmMax * prpmFactor;
  }
  public float RpmFactorOptimalMin {
    get {
      return RpmFactorFromRpm(rpmMinOptimal);
    }
  }
  public float RpmFactorOptimalMax {
    get {
      return RpmFactorFromRpm(rpmMaxOptimal);
    }
  }

  /// <summary>
  /// Compares the rounded rpm against both bounds inclusively, so exactly 1500 or 3500 still counts
  /// as optimal.
  /// </summary>
  public bool HasOptimalRpm() {
    if (Rpm >= rpmMinOptimal && Rpm <= rpmMaxOptimal)
      return true;

    return false;
  }
  /// <summary>
  /// Only judges while the throttle is down. In a gear the rpm must lie in the optimal band; in
  /// neutral (gear 0) only rpm above the band fails. With the throttle released it always reports
  /// optimal.
  /// </summary>
  public bool HasOptimalRpmForUI() {
    if (vehicle.ThrottleDown) {
      if (gearbox.CurrentGearId != 0 && !HasOptimalRpm()) {
        return false;
      }
      if (gearbox.CurrentGearId == 0 && rpmFactor > RpmFactorOptimalMax) {
        return false;
      }
    }
    return true;
  }

  // speed
  private float speed;
  /// <summary>
  /// Set at the end of Update as speedMax × current ratio / top gear ratio × rpmFactor; with
  /// speedMax 80, ratio 2, top ratio 3 and rpmFactor 0.45 that is 24.
  /// </summary>
  public float Speed {
    get {
      return speed;
    }
  }

  public float speedMax = 80.0F;
  public float SpeedMax {
    get {
      return speedMax;
    }
  }

  /// <summary>
  /// Scales acceleration in Update; because it is divided by the gear ratio, higher gears rev up
  /// more slowly.
  /// </summary>
  private float torqueMultiplier = 1.5F;

  // references
  private Vehicle vehicle;
  private VehicleGearbox gearbox;
  private VehicleGearboxGear currentGear;
  /// <summary>
  /// Gear whose ratio a speed boost replaced, plus the ratio to give back once Update sees a
  /// different current gear.
  /// </summary>
  private VehicleGearboxGear boostedGear;
  private float boostedGearRatio;
  private bool emergencyStop = false;

  private VehicleEngineState state = VehicleEngineState.Running;

  // methods
  // init
  void Awake() {
    EventManager.EventVehicleSwitched += HandleEventVehicleSwitched;
  }
  void Start() {
    playerVehicle = transform.root.GetComponent<PlayerVehicle>();

    // With the defaults, 700 / 7000 makes the stall threshold 0.1.
    rpmFactorMin = RpmFactorFromRpm(rpmMin);
    // The auto shift-up point is set to the rev limit here, replacing any value set in the
    // inspector.
    rpmAutoShift = rpmMax;

    HandleEventVehicleSwitched();
  }

  void OnDestroy() {
    EventManager.EventVehicleSwitched -= HandleEventVehicleSwitched;
    EventManager.EventEcoZoneFailure -= HandleEventEcoZoneFailure;
    EventManager.EventEmergencyStop  -= HandleEventEmergencyStop;
    EventManager.EventCrash          -= HandleEventCrash;
    EventManager.EventGearShiftUp    -= HandleEventGearShiftUp;
    EventManager.EventGearShiftDown  -= HandleEventGearShiftDown;
    EventManager.EventGearShiftFailed -= HandleEventGearShiftFailed;
    EventManager.EventSpeedBoost     -= HandleEventSpeedBoost;
  }

  public void Reset() {
    this.emergencyStop = false;
    this.rpmFactor       = 0.0f;
    SetState(VehicleEngineState.Running);
  }

  /// <summary>
  /// Subscribes the gameplay handlers when this engine's vehicle is the current player vehicle and
  /// unsubscribes them otherwise, so only the driven vehicle reacts to shifts, crashes and boosts;
  /// OnDestroy removes them all.
  /// </summary>
  void HandleEventVehicleSwitched() {
    if (GameController.Instance.playerVehicle == playerVehicle) {
      EventManager.EventEcoZoneFailure += HandleEventEcoZoneFailure;
      EventManager.EventEmergencyStop  += HandleEventEmergencyStop;
      EventManager.EventCrash          += HandleEventCrash;
      EventManager.EventGearShiftUp    += HandleEventGearShiftUp;
      EventManager.EventGearShiftDown  += HandleEventGearShiftDown;
      EventManager.EventGearShiftFailed += HandleEventGearShiftFailed;
      EventManager.EventSpeedBoost    += HandleEventSpeedBoost;
    }
    else {
      EventManager.EventEcoZoneFailure -= HandleEventEcoZoneFailure;
      EventManager.EventEmergencyStop  -= HandleEventEmergencyStop;
      EventManager.EventCrash          -= HandleEventCrash;
      EventManager.EventGearShiftUp    -= HandleEventGearShiftUp;
      EventManager.EventGearShiftDown  -= HandleEventGearShiftDown;
      EventManager.EventGearShiftFailed -= HandleEventGearShiftFailed;
      EventManager.EventSpeedBoost     -= HandleEventSpeedBoost;
    }
  }

  /// <summary>
  /// Multiplies rpm by the old ratio over the new one, so speed, which is proportional to ratio ×
  /// rpmFactor, is unchanged by the shift. With ratios 2 and 3, rpmFactor 0.45 becomes 0.3. Both
  /// values lie in the optimal band of about 0.214 to 0.5, so a perfect shift is announced.
  /// </summary>
  private void HandleEventGearShiftUp(VehicleGearboxGear pgear) {
    float tmpPrevRpmFactor = rpmFactor;
    rpmFactor *= gearbox.Gears[pgear.Id - 1].GearRatio / pgear.GearRatio;

    if (rpmFactor >= RpmFactorOptimalMin && rpmFactor <= RpmFactorOptimalMax &&
        tmpPrevRpmFactor >= RpmFactorOptimalMin && tmpPrevRpmFactor <= RpmFactorOptimalMax) { 
      EventManager.Call_EventGearShiftPerfect();
    }
  }

  /// <summary>
  /// Mirror of the up-shift: the next higher gear's ratio over the new gear's ratio raises
  /// rpmFactor, so 0.3 at ratio 3 becomes 0.45 at ratio 2.
  /// </summary>
  private void HandleEventGearShiftDown(VehicleGearboxGear pgear) {
    rpmFactor *= gearbox.Gears[pgear.Id + 1].GearRatio / pgear.GearRatio;
  }

  private void HandleEventGearShiftFailed() {
  }

  public void Init(Vehicle pvehicle) {
    vehicle = pvehicle;
    gearbox = vehicle.Gearbox;
    gearbox.InitGears();
  }

	// events
  private void HandleEventEcoZoneFailure() {
	}
  private void HandleEventEmergencyStop() {
    EmergencyStop();
	}
  /// <summary>
  /// A crash drops the revs to zero at once, before the emergency stop starts braking.
  /// </summary>
  private void HandleEventCrash() {
    rpmFactor = 0.0f;

    EmergencyStop();
	}
  private void HandleEventSpeedBoost(float power) {
    // The gear driven takes the top ratio until it is left; Update then gives its own back.
    if (boostedGear == null) {
      boostedGear = currentGear;
      boostedGearRatio = currentGear.GearRatio;
    }
    currentGear.GearRatio = gearbox.Gears[gearbox.Gears.Count - 1].GearRatio;

    // The boost power becomes the new rpmFactor directly.
    rpmFactor = power;
  }
  // stuff
  private void EmergencyStop() {
    emergencyStop = true;
  }
  /// <summary>
  /// Called from Update once the engine is below stall revs in neutral; EventManager is told the
  /// stop has finished.
  /// </summary>
  private void EmergencyStopReset() {
    emergencyStop = false;
    EventManager.Call_EventEmergencyStopDone();
  }
  
  // update
  void Update() {
    if (GameController.Instance.State != GameState.Running)
      return;
    
    currentGear  = playerVehicle.Gearbox.CurrentGear;
    if (boostedGear != null && boostedGear != currentGear) {
      boostedGear.GearRatio = boostedGearRatio;
      boostedGear = null;
    }
    
    // Below this rpmFactor an engine in gear starts stalling; gear 1 lowers the threshold from 0.1
    // to 0.03 with the defaults.
    float tmpRpmFactorStall = rpmFactorMin;
    // inflate stallability for gear 1
    if (gearbox.CurrentGear.Id == 1) {
      tmpRpmFactorStall *= 0.3f;
    }

    float tmpThrottle = vehicle.ThrottlePosition;
		// adjust torque and further calculate/influence the considered accel
    float tmpOptimalTorqueMultiplier = vehicle.ThrottlePosition * (1 / currentGear.GearRatio) *
                                       torqueMultiplier;
		// Acceleration per second; with full throttle, ratio 2 and rpmFactor 0.1 it is 1 × 0.5 ×
		// 1.5 × 0.2 = 0.15, the 0.2 floor keeping low revs from climbing too slowly.
		float tmpRpmFactorAccel = tmpOptimalTorqueMultiplier *
                              Mathf.Max(0.2f, rpmFactor);

    // On the ground a slope lowers the throttle target by more in higher gears: 30 degrees in gear
    // 2 subtracts 30/90 × 2 × 0.17 ≈ 0.113. The acceleration also shrinks by the same angle
    // fraction.
    if (vehicle.VehiclePhysics != null && vehicle.VehiclePhysics.OnGround) {
      tmpThrottle -= (vehicle.VehiclePhysics.ForwardAngle / 90.0f) * //(+1 or -1 * 0..1)
                        (gearbox.CurrentGear.Id) * 0.17f;
      
      tmpRpmFactorAccel -= tmpRpmFactorAccel * (vehicle.VehiclePhysics.ForwardAngle / 90.0f);
    }

    // state
    //   stalling
    if (state == VehicleEngineState.Running && !emergencyStop &&
       rpmFactor < tmpRpmFactorStall && currentGear.Id > 0) {
      SetState(VehicleEngineState.Stalling);
    }
    // revert
    if (state == VehicleEngineState.Stalling) {
      // Recovers once revs climb back to the stall threshold. Below 200 rpm (factor about 0.029)
      // the engine dies, and Update has no path out of Dead, only Reset or the State setter.
      if (rpmFactor >= tmpRpmFactorStall) {
        SetState(VehicleEngineState.Running);
      }
      if (rpmFactor < RpmFactorFromRpm(200.0f)) { // set to 200
        SetState(VehicleEngineState.Dead);
      }
    }

    // emergency stop
    if (emergencyStop) {
      // auto-brake
      vehicle.Brake(1.0f);
      // reset emergency stop
      if (rpmFactor < tmpRpmFactorStall && currentGear.Id == 0) {
        // Ends the stop once revs are below stall level in neutral; until then vehicle.Brake(1.0f)
        // is called every frame.
        EmergencyStopReset();
      }
    }

    // revving up
    if (state == VehicleEngineState.Running || state == VehicleEngineState.Stalling) {
      // Revs climb toward the slope-adjusted throttle target only while at or below it. A stalling
      // engine with throttle applied instead loses revs at rpmFactor divided by the gear ratio per
      // second.
      if (vehicle.HasFuel() && vehicle.ThrottleDown && !vehicle.ClutchDown &&
          rpmFactor <= tmpThrottle && !emergencyStop) {
        if (state == VehicleEngineState.Running) {
          rpmFactor = Mathf.MoveTowards(rpmFactor, tmpThrottle,
                                       tmpRpmFactorAccel * Time.deltaTime);
        }
        if (state == VehicleEngineState.Stalling) {
          float tmpStallDecel = rpmFactor * (1 / currentGear.GearRatio);
          rpmFactor = Mathf.MoveTowards(rpmFactor, 0.0f,
                                       tmpStallDecel * Time.deltaTime);
        }
      }
      // disengaged
		  else if (vehicle.ClutchDown) {
        // With the clutch down, revs fall slowly, 0.05 per second.
        rpmFactor = Mathf.MoveTowards(rpmFactor, 0.0f, 0.05f * Time.deltaTime);
      }
      // gas output empty
      else if (!vehicle.HasFuel()) {
        rpmFactor = Mathf.MoveTowards(rpmFactor, 0.0f, 0.25f * Time.deltaTime);
      }
      // engine deceleration
      else {
        // The engine-braking rate per second sums three terms: a speed term of up to 0.06 at
        // SpeedMax, a rev term using the same 0.2 floor divided by the gear ratio, and, on the
        // ground, a slope term of angle/90 × 0.7.
        float tmpSpeedFactor      = (Speed / SpeedMax) * 0.06f;
			  float tmpDecelFactor      = Mathf.Max(0.2f, rpmFactor) *
                                    (1 / currentGear.GearRatio) * 0.6f;
        float tmpForwardAngleFactor = 0.0f;
        if (vehicle.VehiclePhysics != null && vehicle.VehiclePhysics.OnGround) {
			    tmpForwardAngleFactor = (vehicle.VehiclePhysics.ForwardAngle /
                                   90 /*90 angle*/) * 0.7f;
        }
        rpmFactor = Mathf.MoveTowards(rpmFactor, 0.0F,
                                     (tmpDecelFactor +
                                      tmpForwardAngleFactor +
                                      tmpSpeedFactor) *
                                     Time.deltaTime);
      }
    }

    // engine off
    if (state == VehicleEngineState.Dead) {
      // A dead engine winds down at 0.5 per second regardless of the pedals.
      rpmFactor = Mathf.MoveTowards(rpmFactor, 0.0F, 0.5f * Time.deltaTime);  
    }

    // braking
    if (vehicle.BrakeDown) {
		  // Removes the fraction force × pedal position × deltaTime of the remaining revs, ten
		  // times that during an emergency stop; Mathf.Lerp clamps the fraction at 1, so a large
		  // product zeroes rpmFactor in one frame.
		  float tmpFactor = vehicle.BrakeForce * vehicle.BrakePosition;
      if (emergencyStop)
        tmpFactor *= 10.0f;
      rpmFactor = Mathf.Lerp(rpmFactor, 0.0F, tmpFactor * Time.deltaTime);    
    }

    if (autoShiftUp && rpmFactor >= RpmFactorFromRpm(rpmAutoShift)) {
      // A successful shift ends this frame before speed is recomputed, so speed keeps its previous
      // value for that frame.
      if (gearbox.ShiftUp(true))
        return;
    }
    // shift down automatically when throttle released and idling
    if (vehicle.ThrottleDown == false && currentGear.Id > 0 &&
        rpmFactor < tmpRpmFactorStall
        ) {
      // Downshifts without the clutch, one gear per frame while the condition holds, returning
      // before the speed update.
      gearbox.ShiftDown(true);
      return;
    }

    // speed is calculated by rpm and gear
    speed = speedMax * 
            (currentGear.GearRatio / 
             gearbox.Gears[gearbox.Gears.Count-1].GearRatio) *
            rpmFactor;
  }
}
