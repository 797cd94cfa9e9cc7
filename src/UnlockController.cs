/*
 * Tracks two unlock conditions kept across runs: total coins picked up and the longest distance
 * driven without changing lane. Both are loaded from CryptoPlayerPrefs in Awake. When the coin
 * total reaches requiredCoins, or the one-lane record first passes requiredDistance, it raises a
 * hint event. The one-lane stretch starts over on each lane switch. The record is saved on a lane
 * switch, at game over and on reset, while the coin total is saved on every pickup.
 */
using UnityEngine;

public class UnlockController : MonoBehaviour {

    #region Singleton
    private static UnlockController instance;

    public static UnlockController Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<UnlockController>();
            }
            return instance;
        }
    }
    #endregion

    public int coinPickedUpTotal;
    public int distanceOneLaneRecord;
    public int requiredCoins;
    public int requiredDistance;

    /// <summary>
    /// Run distance at the last lane switch or reset, where the current stretch began.
    /// </summary>
    private int distanceOneLaneStart;

    #region Unity Event Methods

    void Awake() {
        coinPickedUpTotal = CryptoPlayerPrefs.GetInt(PlayerPrefKeys.PPKEY_COINS_PICKED_UP_TOTAL, 0);
        distanceOneLaneRecord = CryptoPlayerPrefs.GetInt(PlayerPrefKeys.PPKEY_DISTANCE_ONE_LANE_RECORD, 0);

        EventManager.EventPickupCoin += HandleEventPickupCoin;
        EventManager.EventLaneSwitched += HandleEventLaneSwitched;
        GameController.EventSetGameState += HandleEventSetGameState;
        GameController.EventResetGame += HandleEventResetGame;
    }

    void OnDestroy() {
        EventManager.EventPickupCoin -= HandleEventPickupCoin;
        EventManager.EventLaneSwitched -= HandleEventLaneSwitched;
        GameController.EventSetGameState -= HandleEventSetGameState;
        GameController.EventResetGame -= HandleEventResetGame;
    }

    void Update() {
        if (GameController.Instance.State != GameState.Running) {
            return;
        }

        // For example, 450 m into the run with the last switch at 300 m gives a stretch of 150.
        int distanceOneLane = PlayerProfile.Instance.DistanceCurrent - distanceOneLaneStart;
        if (distanceOneLane > distanceOneLaneRecord) {
            // The hint fires only on the crossing. With requiredDistance 500, record 480 and
            // stretch 510, it fires; after that the record is at least 500, so it never fires
            // again.
            if (distanceOneLaneRecord < requiredDistance && distanceOneLane >= requiredDistance) {
                EventManager.Call_EventShowHint("hint_truck");
            }
            distanceOneLaneRecord = distanceOneLane;
        }
    }

    #endregion

    #region Event Handlers

    void HandleEventPickupCoin(PickupCoin pcoin) {
        coinPickedUpTotal++;
        CryptoPlayerPrefs.SetInt(PlayerPrefKeys.PPKEY_COINS_PICKED_UP_TOTAL, coinPickedUpTotal);

        // Equality means the hint fires only at the exact pickup that reaches the total. A total
        // loaded already above requiredCoins never triggers it.
        if (coinPickedUpTotal == requiredCoins) {
            EventManager.Call_EventShowHint("hint_porsche");
        }
    }

    // a lane switch ends the one-lane stretch
    void HandleEventLaneSwitched() {
        // The new stretch starts at the current run distance.
        distanceOneLaneStart = PlayerProfile.Instance.DistanceCurrent;
        SaveDistanceOneLaneRecord();
    }

    void HandleEventSetGameState(GameState pstate) {
        if (pstate == GameState.GameOver) {
            SaveDistanceOneLaneRecord();
        }
    }

    void HandleEventResetGame() {
        distanceOneLaneStart = 0;
        SaveDistanceOneLaneRecord();
    }

    #endregion

    private void SaveDistanceOneLaneRecord() {
        CryptoPlayerPrefs.SetInt(PlayerPrefKeys.PPKEY_DISTANCE_ONE_LANE_RECORD, distanceOneLaneRecord);
    }
}
