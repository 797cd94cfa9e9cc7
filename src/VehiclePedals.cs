/*
 * Stores the throttle and brake positions and a clutch flag; a pedal counts as down for any
 * position above zero, and the gearbox presses and releases the clutch flag during shifts.
 */
using UnityEngine;

public class VehiclePedals : MonoBehaviour {
  public float ThrottlePosition {
    get;
    set;
  }
  public bool ThrottleDown {
    get {
      if (ThrottlePosition > 0.0f)
        return true;

      return false;
    }
  }
  public float BrakePosition {
    get;
    set;
  }
  public bool BrakeDown {
    get {
      if (BrakePosition > 0.0f)
        return true;

      return false;
    }
  }
  private bool clutchDown = false;
  public bool ClutchDown {
    get {
      return clutchDown;
    }
    set {
      clutchDown = value;
    }
  }

  public void Reset() {
    ThrottlePosition = 0.0f;
    BrakePosition = 0.0f;
    clutchDown = false;
  }
}
