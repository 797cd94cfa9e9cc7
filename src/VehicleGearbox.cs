/*
 * Holds the vehicle's list of gears and the engaged one, and performs shifts through the pedals'
 * clutch flag. InitGears numbers the gears by list position and makes each ratio the running
 * product of the multipliers. Every successful shift raises EventManager's general gear-shift
 * event, after which ShiftUp or ShiftDown adds a directional event that the engine uses to rescale
 * rpm.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleGearbox : MonoBehaviour {
  private Vehicle vehicle;
  private VehiclePedals pedals;

  public List<VehicleGearboxGear> gears;
  public List<VehicleGearboxGear> Gears {
    get {
      return gears;
    }
  }

  private int currentGearId;
  public int CurrentGearId {
    get {
      return currentGearId;
    }
  }
  private VehicleGearboxGear currentGear;  
  public VehicleGearboxGear CurrentGear {
    get {
      return currentGear;
    }
  }

  public void Init(Vehicle pvehicle) {
    vehicle = pvehicle;
    pedals = vehicle.Pedals;
  }
  /// <summary>
  /// Multipliers 1, 2 and 1.5 give ratios 1, 2 and 3; gear 0 is engaged afterwards.
  /// </summary>
  public void InitGears() {
    currentGearId = 0;
    currentGear = gears[currentGearId];
    for (int i = 0; i < gears.Count; i++) {
      VehicleGearboxGear tmpGear = gears[i];
      tmpGear.Id = i;
      if (i == 0) {
        tmpGear.GearRatio = tmpGear.GearRatioMultiplier;
      } else {
        tmpGear.GearRatio = tmpGear.GearRatioMultiplier * gears[i - 1].GearRatio;
      }
    }
  }
  
  public bool IsGearMin() {
    return (currentGearId == 0);
  }
  public bool IsGearMax() {
    return (currentGearId + 1 == gears.Count);
  }
  public void Reset() {
    InitGears();
  }

  private bool Shift(int pgearId, bool pignoreClutch = false) {
    if (pgearId == currentGearId)
      return false;

    if (pgearId < 0 || pgearId >= gears.Count)
      return false;

    // A released throttle or pignoreClutch presses the clutch automatically; otherwise the clutch
    // must already be held, or the shift fails and raises an event. The clutch is released after a
    // successful shift.
    if (pedals.ThrottleDown == false || pignoreClutch == true)
      pedals.ClutchDown = true;

    if (pedals.ClutchDown == false) {
      EventManager.Call_EventGearShiftFailed();
      return false;
    }

    pedals.ClutchDown = false;

    currentGearId = Mathf.Clamp(pgearId, 0, gears.Count-1);
    currentGear   = gears[currentGearId];

    EventManager.Call_EventGearShift(currentGear);

    return true;
  }

  public bool ShiftUp(bool pignoreClutch = false) {
		if (Shift(CurrentGearId + 1, pignoreClutch)) {
      EventManager.Call_EventGearShiftUp(currentGear);

			return true;
		}
    return false;
	}
	public bool ShiftDown(bool pignoreClutch = false) {
		if (Shift(CurrentGearId - 1, pignoreClutch)) {
      EventManager.Call_EventGearShiftDown(currentGear);

      return true;
    }
		return false;
	}
}
[System.Serializable]
public class VehicleGearboxGear {
  protected int id;
  public int Id {
    get {
      return id;
    }
    set {
      id = value;
    }
  }
  public float gearRatioMultiplier;
  public float GearRatioMultiplier {
    get {
      return gearRatioMultiplier;
    }
    set {
      gearRatioMultiplier = value;
    }
  }
  public float gearRatio;
  public float GearRatio {
    get {
      return gearRatio;
    }
    set {
      gearRatio = value;
    }
  }
  public float fuelConsMin;
  public float FuelConsMin {
    get {
      return fuelConsMin;
    }
    set {
      fuelConsMin = value;
    }
  }
  public float fuelConsMax;
  public float FuelConsMax {
    get {
      return fuelConsMax;
    }
    set {
      fuelConsMax = value;
    }
  }
  public float fuelConsMultiplier;
  public float FuelConsMultiplier {
    get {
      return fuelConsMultiplier;
    }
    set {
      fuelConsMultiplier = value;
    }
  }
}
