/*
 * Tracks the player's coins and distance for the current run, keeps a distance record per car in
 * CryptoPlayerPrefs, and spends coins on fuel. It subscribes to EventManager and GameController
 * events in Awake and removes them in OnDestroy. Update adds distance only while the game is
 * Running and drives refueling. A reset event zeroes the run. Refueling starts on EventRefuel and
 * ends itself, raising EventRefuelDone, when the coins run out or the tank is full.
 */
using UnityEngine;

public class PlayerProfile : MonoBehaviour {

    #region Singleton
    private static PlayerProfile instance;

    /// <summary>
    /// Found with FindObjectOfType on first access and then cached. Returns null when the scene has
    /// no PlayerProfile.
    /// </summary>
    public static PlayerProfile Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<PlayerProfile>();
            }
            return instance;
        }
    }
    #endregion

    #region Coins

    private int coins;
    /// <summary>
    /// Applied to each coin picked up. EventMultiplyCoins sets it, and a reset returns it to 1.
    /// </summary>
    private int coinMultiplier = 1;

    public int Coins {
        get { return coins; }
    }

    #endregion

    #region Distance

    private float distance;

    public int DistanceCurrent {
        // Truncates to whole metres: 12.9 gives 12.
        get { return (int)distance; }
    }

    public int DistanceRecord {
        get { return CryptoPlayerPrefs.GetInt(DistanceRecordKey(), 0); }
    }

    // the record is kept per car, found by the car's name
    private string DistanceRecordKey() {
        switch (GameController.Instance.playerVehicle.name) {
            case "Porsche":
                return PlayerPrefKeys.PPKEY_DISTANCE_RECORD_PORSCHE;
            case "Truck":
                return PlayerPrefKeys.PPKEY_DISTANCE_RECORD_TRUCK;
            default:
                return PlayerPrefKeys.PPKEY_DISTANCE_RECORD;
        }
    }

    // stores this run's distance when it beats the record
    public bool CheckNewRecord() {
        // Compares whole metres, so equalling the record does not replace it.
        if (DistanceCurrent > DistanceRecord) {
            CryptoPlayerPrefs.SetInt(DistanceRecordKey(), DistanceCurrent);
            return true;
        }
        return false;
    }

    #endregion

    #region Refuel

    private bool isRefueling;
    private float t_refuel;
    /// <summary>
    /// Seconds between two coins spent on fuel.
    /// </summary>
    private float refuelTime = 0.1f;
    /// <summary>
    /// Fuel added to the vehicle for each coin spent.
    /// </summary>
    private float fuelPerCoin = 5f;

    #endregion

    #region Unity Event Methods

    void Awake() {
        EventManager.EventPickupCoin += HandleEventPickupCoin;
        EventManager.EventMultiplyCoins += HandleEventMultiplyCoins;
        EventManager.EventRefuel += HandleEventRefuel;
        EventManager.EventRefuelDone += HandleEventRefuelDone;
        GameController.EventResetGame += HandleEventResetGame;
    }

    void OnDestroy() {
        EventManager.EventPickupCoin -= HandleEventPickupCoin;
        EventManager.EventMultiplyCoins -= HandleEventMultiplyCoins;
        EventManager.EventRefuel -= HandleEventRefuel;
        EventManager.EventRefuelDone -= HandleEventRefuelDone;
        GameController.EventResetGame -= HandleEventResetGame;
    }

    void Update() {
        if (GameController.Instance.State != GameState.Running) {
            return;
        }

        // Sums the value TrackFollower.GetDistance returns each frame, and only while Running.
        distance += GameController.Instance.playerVehicle.TrackFollower.GetDistance();

        if (isRefueling) {
            UpdateRefuel();
        }
    }

    #endregion

    #region Event Handlers

    void HandleEventPickupCoin(PickupCoin pcoin) {
        // For example, a coin with CoinValue 2 under a multiplier of 3 adds 6.
        coins += pcoin.CoinValue * coinMultiplier;
    }

    void HandleEventMultiplyCoins(int pmultiplier) {
        coinMultiplier = pmultiplier;
    }

    void HandleEventRefuel() {
        isRefueling = true;
        // Starting at 0 makes the first coin get spent on the next UpdateRefuel call.
        t_refuel = 0;
        AudioController.Play("refuel");
    }

    void HandleEventRefuelDone() {
        isRefueling = false;
    }

    void HandleEventResetGame() {
        coins = 0;
        coinMultiplier = 1;
        distance = 0;
        // Stops refueling without raising EventRefuelDone.
        isRefueling = false;
    }

    #endregion

    // one coin for fuel every refuelTime seconds, until the tank is full or the coins are gone
    private void UpdateRefuel() {
        // Counts down by frame time and never goes below 0. With 0.1 s and 1/60 s frames, one coin
        // is spent about every 6 frames.
        t_refuel = Mathf.MoveTowards(t_refuel, 0, Time.deltaTime);
        if (t_refuel > 0) {
            return;
        }

        PlayerVehicle playerVehicle = GameController.Instance.playerVehicle;

        if (coins > 0 && !playerVehicle.FuelFull()) {
            coins--;
            playerVehicle.AddFuel(fuelPerCoin);
            playerVehicle.coinFlipper.SpawnCoin();
            AudioController.Play("spend_coin");
            t_refuel = refuelTime;
        }

        // Checked after spending, so the done event fires in the same frame the last coin goes or
        // the tank fills. Starting with 0 coins ends refueling on the first call.
        if (coins == 0 || playerVehicle.FuelFull()) {
            isRefueling = false;
            EventManager.Call_EventRefuelDone();
        }
    }
}
