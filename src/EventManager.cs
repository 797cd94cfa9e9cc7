/*
 * Static event hub for the game. Each happening has a static event plus a raise method that
 * invokes it only when a handler is attached, so senders never check for listeners. Subscribers
 * attach with += and detach with -=; a static event holds its handlers, and so their objects,
 * until they are removed. The events cover eco zones, hints, gear shifts, crashes, rating,
 * emergency stops, refuelling, coins, power-ups, pedals and vehicle switching. The throttle raise
 * method also records the pedal state in a static flag.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {

    /// <summary>
    /// Holds the last value passed to Call_EventThrottleDown, so code can poll the throttle instead
    /// of subscribing; it is false until the first call.
    /// </summary>
    public static bool isThrottleDown;

    /// <summary>
    /// Shared signature for events that carry no data.
    /// </summary>
    public delegate void Ehdl();
    public delegate void EhdlEcoZone(EcoZoneDriveThroughGeneric pecoZone);
    public static event EhdlEcoZone EventActivateEcoZone;
    /// <summary>
    /// Passes the drive-through eco zone being activated to every handler.
    /// </summary>
    public static void CallEventActivateEcoZone(EcoZoneDriveThroughGeneric pecoZone) {
        // The null check matters because invoking an event with no subscribers throws a
        // NullReferenceException; every raise method below repeats it.
        if (EventActivateEcoZone != null) {
            EventActivateEcoZone(pecoZone);
        }
    }

    #region Eco Zone

    /// <summary>
    /// Begin, success and failure carry no zone argument, unlike EventActivateEcoZone above.
    /// </summary>
    public static event Ehdl EventEcoZoneBegin;
    public static void Call_EventEcoZoneBegin() {
        if (EventEcoZoneBegin != null) {
            EventEcoZoneBegin();
        }
    }

    public static event Ehdl EventEcoZoneSuccess;
    public static void Call_EventEcoZoneSuccess() {
        if (EventEcoZoneSuccess != null) {
            EventEcoZoneSuccess();
        }
    }

    public static event Ehdl EventEcoZoneFailure;
    public static void Call_EventEcoZoneFailure() {
        if (EventEcoZoneFailure != null) {
            EventEcoZoneFailure();
        }
    }

    /// <summary>
    /// Signals only that a lane change happened, not which lane.
    /// </summary>
    public static event Ehdl EventLaneSwitched;
    public static void Call_EventLaneSwitched() {
        if (EventLaneSwitched != null) {
            EventLaneSwitched();
        }
    }

    /// <summary>
    /// The hint key is forwarded unchanged; handlers decide what it shows.
    /// </summary>
    public delegate void EhdlHint(string hintKey);
    public static event EhdlHint EventShowHint;
    public static void Call_EventShowHint(string hintKey) {
        if (EventShowHint != null) {
            EventShowHint(hintKey);
        }
    }

    #endregion

    #region Gear Shift
    /// <summary>
    /// Shift events pass the VehicleGearboxGear involved, while perfect and failed shifts carry
    /// nothing.
    /// </summary>
    public delegate void EhdlGear(VehicleGearboxGear pgear);

    public static event EhdlGear EventGearShift;
    public static event EhdlGear EventGearShiftUp;
    public static event EhdlGear EventGearShiftDown;
    public static event Ehdl EventGearShiftPerfect;
    public static event Ehdl EventGearShiftFailed;

    /// <summary>
    /// Each raise method fires only its own event, so a sender that wants both EventGearShift and
    /// EventGearShiftUp must call both methods.
    /// </summary>
    public static void Call_EventGearShift(VehicleGearboxGear pgear) {
        if (EventGearShift != null) {
            EventGearShift(pgear);
        }
    }

    public static void Call_EventGearShiftUp(VehicleGearboxGear pgear) {
        if (EventGearShiftUp != null) {
            EventGearShiftUp(pgear);
        }
    }

    public static void Call_EventGearShiftDown(VehicleGearboxGear pgear) {
        if (EventGearShiftDown != null) {
            EventGearShiftDown(pgear);
        }
    }

    public static void Call_EventGearShiftPerfect() {
        if (EventGearShiftPerfect != null) {
            EventGearShiftPerfect();
        }
    }

    public static void Call_EventGearShiftFailed() {
        if (EventGearShiftFailed != null) {
            EventGearShiftFailed();
        }
    }
    #endregion

    #region Crash
    /// <summary>
    /// GameController subscribes here, and a crash ends the game.
    /// </summary>
    public static event Ehdl EventCrash;
    public static void Call_EventCrash() {
        if (EventCrash != null) {
            EventCrash();
        }
    }
    #endregion

    #region Rate
    /// <summary>
    /// GameController raises this when the state changes to GameOver.
    /// </summary>
    public static event Ehdl EventShowRateUI;
    public static void Call_EventShowRateUI() {
        if (EventShowRateUI != null) {
            EventShowRateUI();
        }
    }
    #endregion

    #region EmergencyStop
    /// <summary>
    /// Start and completion are separate events, so listeners can bracket the stop between them.
    /// </summary>
    public static event Ehdl EventEmergencyStop;
    public static event Ehdl EventEmergencyStopDone;
    public static void Call_EventEmergencyStop() {
        if (EventEmergencyStop != null) {
            EventEmergencyStop();
        }
    }
    public static void Call_EventEmergencyStopDone() {
        if (EventEmergencyStopDone != null) {
            EventEmergencyStopDone();
        }
    }
    #endregion

    #region Refuel

    /// <summary>
    /// Like the emergency stop, refuelling has a start event and a done event.
    /// </summary>
    public static event Ehdl EventRefuel;
    public static event Ehdl EventRefuelDone;
    public static void Call_EventRefuel() {
        if (EventRefuel != null) {
            EventRefuel();
        }
    }
    public static void Call_EventRefuelDone() {
        if (EventRefuelDone != null) {
            EventRefuelDone();
        }
    }

    #endregion

    #region Pickup Coin
    // The player has picked up a pickup coin
    public delegate void EhdlPickupCoin(PickupCoin pcoin);
    public static event EhdlPickupCoin EventPickupCoin;
    /// <summary>
    /// Handlers receive the PickupCoin instance that was collected.
    /// </summary>
    public static void Call_EventPickupCoin(PickupCoin pcoin) {
        if (EventPickupCoin != null) {
            EventPickupCoin(pcoin);
        }
    }

    // An Eco Coin got lost, e.g. if the player has driven over it without picking it up
    public static event Ehdl EventCoinLost;
    public static void Call_EventCoinLost() {
        if (EventCoinLost != null) {
            EventCoinLost();
        }
    }

    #endregion

    #region PowerUps

    /// <summary>
    /// Carries no power-up type; EventPickupPowerUp below reports which type was collected.
    /// </summary>
    public static event Ehdl EventUsePowerUp;
    public static void Call_EventUsePowerUp() {
        if (EventUsePowerUp != null) {
            EventUsePowerUp();
        }
    }

    public delegate void EhdlPickupPowerUp(PowerUpController.PowerUpType powerUpType);
    public static event EhdlPickupPowerUp EventPickupPowerUp;
    public static void Call_EventPickupPowerUp(PowerUpController.PowerUpType powerUpType) {
        if (EventPickupPowerUp != null) {
            EventPickupPowerUp(powerUpType);
        }
    }

    /// <summary>
    /// The boost power, fuel amount, jump force and coin multiplier are forwarded exactly as given;
    /// no range checks happen here.
    /// </summary>
    public delegate void EhdlSpeedBoost(float power);
    public static event EhdlSpeedBoost EventSpeedBoost;
    public static void Call_EventSpeedBoost(float power) {
        if (EventSpeedBoost != null) {
            EventSpeedBoost(power);
        }
    }

    public delegate void EhdlFillFuel(float amount);
    public static event EhdlFillFuel EventFillFuel;
    public static void Call_EventFillFuel(float amount) {
        if (EventFillFuel != null) {
            EventFillFuel(amount);
        }
    }

    public delegate void EhdlJump(float force);
    public static event EhdlJump EventJump;
    public static void Call_EventJump(float force) {
        if (EventJump != null) {
            EventJump(force);
        }
    }

    public delegate void EhdlMultiplyCoins(int multiplier);
    public static event EhdlMultiplyCoins EventMultiplyCoins;
    public static void Call_EventMultiplyCoins(int multiplier) {
        if (EventMultiplyCoins != null) {
            EventMultiplyCoins(multiplier);
        }
    }
    #endregion

    #region  Pedals

    #region Throttle

    public delegate void EhdlPedalDown(bool pdown);
    public static event EhdlPedalDown EventThrottleDown;
    /// <summary>
    /// The flag is stored before handlers run, so a handler that reads isThrottleDown already sees
    /// the new value.
    /// </summary>
    public static void Call_EventThrottleDown(bool pdown) {
        isThrottleDown = pdown;
        
        if (EventThrottleDown != null)
        {
            EventThrottleDown(pdown);
        }
    }

    #endregion

    #region Brake

    /// <summary>
    /// The brake reuses the throttle's bool signature, but no static flag is kept for it.
    /// </summary>
    public static event EhdlPedalDown EventBrakeDown;
    public static void Call_EventBrakeDown(bool pdown) {
        if (EventBrakeDown != null) {
            EventBrakeDown(pdown);
        }
    }

    #endregion

    #endregion

    #region Vehicle
    /// <summary>
    /// Carries no vehicle argument; listeners read the current vehicle themselves.
    /// </summary>
    public static event Ehdl EventVehicleSwitched;
    public static void Call_EventVehicleSwitched() {
        if (EventVehicleSwitched != null) {
            EventVehicleSwitched();
        }
    }
    #endregion
}
