/*
 * Holds at most one picked-up power-up. When the player uses it, turns it into an EventManager
 * event with a fixed strength and plays a sound. Pickup and use both arrive as EventManager
 * events, and the button method only raises the use event. The coin multiplier lasts
 * coinMultiplierTime seconds and is undone by a delayed call that raises the multiply event again
 * with 1. A game reset drops the held power-up and cancels that pending call.
 */
using UnityEngine;

public class PowerUpController : MonoBehaviour {

    #region Singleton
    private static PowerUpController instance;

    /// <summary>
    /// Found in the scene on first access and then cached.
    /// </summary>
    public static PowerUpController Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<PowerUpController>();
            }
            return instance;
        }
    }
    #endregion

    public enum PowerUpType {
        None,
        SpeedBoost,
        CoinMultiplier,
        Jump,
        FillFuel
    }

    // the power-up held, a newer one replaces it
    public PowerUpType powerUpType = PowerUpType.None;

    /// <summary>
    /// Strength values sent with each event: boost power, coin multiplier with its duration in
    /// seconds, jump force, and fuel added.
    /// </summary>
    private float speedBoostPower = 0.8f;
    private int coinMultiplier = 3;
    private float coinMultiplierTime = 10f;
    private float jumpForce = 12f;
    private float fillFuelAmount = 50f;

    #region Unity Event Methods

    void Awake() {
        EventManager.EventPickupPowerUp += HandleEventPickupPowerUp;
        EventManager.EventUsePowerUp += HandleEventUsePowerUp;
        GameController.EventResetGame += HandleEventResetGame;
    }

    void OnDestroy() {
        EventManager.EventPickupPowerUp -= HandleEventPickupPowerUp;
        EventManager.EventUsePowerUp -= HandleEventUsePowerUp;
        GameController.EventResetGame -= HandleEventResetGame;
    }

    #endregion

    #region Event Handlers

    void HandleEventPickupPowerUp(PowerUpType ptype) {
        powerUpType = ptype;
        AudioController.Play("power_up");
    }

    void HandleEventUsePowerUp() {
        switch (powerUpType) {
            case PowerUpType.SpeedBoost:
                EventManager.Call_EventSpeedBoost(speedBoostPower);
                AudioController.Play("speed_boost");
                break;
            case PowerUpType.CoinMultiplier:
                // Cancelling first restarts the timer on a second use. Used at t=0 and again at
                // t=6, the multiplier lasts until t=16.
                CancelInvoke("ResetCoinMultiplier");
                EventManager.Call_EventMultiplyCoins(coinMultiplier);
                AudioController.Play("coin_multiplier");
                Invoke("ResetCoinMultiplier", coinMultiplierTime);
                break;
            case PowerUpType.Jump:
                EventManager.Call_EventJump(jumpForce);
                AudioController.Play("jump");
                break;
            case PowerUpType.FillFuel:
                EventManager.Call_EventFillFuel(fillFuelAmount);
                AudioController.Play("refill_fuel");
                break;
            default:
                // With nothing held, using does nothing: no event, no sound.
                return;
        }

        // Cleared after use, so each power-up works once.
        powerUpType = PowerUpType.None;
    }

    // PlayerProfile and the coins go back to a multiplier of 1 on their own
    void HandleEventResetGame() {
        CancelInvoke("ResetCoinMultiplier");
        powerUpType = PowerUpType.None;
    }

    #endregion

    /// <summary>
    /// Called only through Invoke by its name string, so renaming it breaks the timed reset without
    /// a compile error.
    /// </summary>
    void ResetCoinMultiplier() {
        EventManager.Call_EventMultiplyCoins(1);
    }

    #region Button Events

    /// <summary>
    /// Goes through the event, so a button press and any other use source take the same path.
    /// </summary>
    public void _OnButtonUsePowerUp() {
        EventManager.Call_EventUsePowerUp();
    }

    #endregion
}
