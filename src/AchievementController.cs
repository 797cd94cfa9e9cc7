/*
 * Tracks per-run gameplay counters from game events and reports achievement unlocks and progress
 * through GameCenterController. Start subscribes to the event sources, loads the persisted
 * lifetime totals and the two optimal-distance flags, then clears the run counters. The coin,
 * perfect-shift and eco-zone handlers unlock a tier at the moment lifetime total plus run count
 * equals it. At game over the run counts are also sent as incremental progress, then added to the
 * totals, saved and reset. While the game is running, Update measures the distance driven in the
 * optimal rpm range and the distance driven in the gear with id 0.
 */
using UnityEngine;

public class AchievementController : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Looked up with FindObjectOfType on first access, or again once the cached object is
    /// destroyed, since Unity's bool check treats a destroyed object as false; yields null when
    /// none is in the scene.
    /// </summary>
    private static AchievementController instance;
    public static AchievementController Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(AchievementController)) as AchievementController;
            }
            return instance;
        }
    }
    #endregion

    // achievements
    public static string ACHIEVEMENT_FAST_SHIFTER = "fast_shifter";
    /// <summary>
    /// Achievement ids passed to GameCenterController; AddAchievementProgress also uses them as
    /// keys for the UltimateMobileSettings lookup.
    /// </summary>
    public static string ACHIEVEMENT_PERFECT_SHIFT_5 = "perfect_shift_5";
    public static string ACHIEVEMENT_PERFECT_SHIFT_50 = "perfect_shift_50";
    public static string ACHIEVEMENT_PERFECT_SHIFT_250 = "perfect_shift_250";
    public static string ACHIEVEMENT_PICKUP_COIN_500 = "pickup_coin_500";
    public static string ACHIEVEMENT_PICKUP_COIN_2500 = "pickup_coin_2500";
    public static string ACHIEVEMENT_PICKUP_COIN_10000 = "pickup_coin_10000";
    public static string ACHIEVEMENT_DISTANCE_DRIVEN_3 = "distance_driven_3";
    public static string ACHIEVEMENT_DISTANCE_DRIVEN_ALL_VEHICLE_3 = "distance_driven_all_vehicle_3";
    public static string ACHIEVEMENT_DISTANCE_DRIVEN_OPTIMAL_1 = "distance_driven_optimal_1";
    public static string ACHIEVEMENT_DISTANCE_DRIVEN_OPTIMAL_2 = "distance_driven_optimal_2";
    public static string ACHIEVEMENT_ECO_ZONE_SUCCESS_25 = "eco_zone_success_25";
    public static string ACHIEVEMENT_ECO_ZONE_SUCCESS_50 = "eco_zone_success_50";

    // stats
    private int DistanceDriven;
    /// <summary>
    /// Length of the current unbroken stretch driven at optimal rpm; startDistance marks where that
    /// stretch began.
    /// </summary>
    private int optimalDistanceDriven;

    private int startDistance;
    /// <summary>
    /// Run counts here (ecoZoneSuccesses, coins, perfectShifts) are zeroed by ResetStats; the
    /// matching total fields are lifetime values stored under CryptoPlayerPrefs keys.
    /// </summary>
    private int ecoZoneSuccesses;
    private int totalEcoZoneSuccesses;
    private int coins;
    private int totalCoins;
    private int perfectShifts;
    private int totalPerfectShifts;
    /// <summary>
    /// Distance covered since the gearbox last entered gear id 0, and the distance at which that
    /// began.
    /// </summary>
    private int distanceOnFirstGear;
    private int startDistanceOnFirstGear;
    /// <summary>
    /// Once set, Update stops requesting that unlock; both flags are saved in OnDestroy.
    /// </summary>
    private bool optimalDistance1Unlocked;
    private bool optimalDistance2Unlocked;

    // Use this for initialization
    void Start()
    {
        // The same handlers are removed in OnDestroy, so any handler added here needs a matching
        // removal there.
        EventManager.EventGearShiftPerfect += HandleEventGearShiftPerfect;
        EventManager.EventPickupCoin += HandleEventPickupCoin;
        EventManager.EventEcoZoneSuccess += HandleEventEcoZoneSuccess;
        EventManager.EventGearShiftUp += HandleEventGearShiftUp;
        GameController.EventSetGameState += HandleEventSetGameState;
        GameController.EventResetGame += HandleEventResetGame;

        // Flags are stored as bool.ToString() text ("True" or "False"); bool.Parse accepts either
        // case, and the default "false" parses on first launch.
        optimalDistance1Unlocked = bool.Parse(CryptoPlayerPrefs.GetString("optimal_distance_1", "false"));
        optimalDistance2Unlocked = bool.Parse(CryptoPlayerPrefs.GetString("optimal_distance_2", "false"));
        totalEcoZoneSuccesses = CryptoPlayerPrefs.GetInt("total_eco_zone_successes", 0);
        totalCoins = CryptoPlayerPrefs.GetInt("total_coins", 0);
        totalPerfectShifts = CryptoPlayerPrefs.GetInt("total_perfect_shifts", 0);

        // Clears the run counters only after the totals are loaded; the totals themselves are
        // kept.
        ResetStats();
    }

    /// <summary>
    /// Clears only the first-gear tracking; the run counters are cleared at game over by
    /// ResetStats.
    /// </summary>
    void HandleEventResetGame()
    {
        distanceOnFirstGear = 0;
        startDistanceOnFirstGear = 0;
    }

    /// <summary>
    /// Unlocks the fast shifter achievement when the event's gear has id 1 and at most 2 units were
    /// covered in gear id 0, as measured by Update; after 1 unit it unlocks, after 3 it does not.
    /// </summary>
    void HandleEventGearShiftUp(VehicleGearboxGear pgear)
    {
        // fast shifter achievement
        if (pgear.Id == 1 && distanceOnFirstGear <= 2)
        {
            GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_FAST_SHIFTER);
        }
    }

    /// <summary>
    /// Unlocks a tier only on the success that makes lifetime plus run count equal 25 or 50; with
    /// 20 stored, the fifth success this run unlocks the 25 tier. A later success that passes the
    /// tier without equalling it does not unlock.
    /// </summary>
    void HandleEventEcoZoneSuccess()
    {
        ecoZoneSuccesses++;
        if (totalEcoZoneSuccesses + ecoZoneSuccesses == 25)
        {
            GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_ECO_ZONE_SUCCESS_25);
        }
        else if (totalEcoZoneSuccesses + ecoZoneSuccesses == 50)
        {
            GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_ECO_ZONE_SUCCESS_50);
        }
    }

    /// <summary>
    /// Acts only on GameOver. The order matters: progress is sent with the run counts before they
    /// are added to the totals, saved and zeroed by ResetStats, otherwise the run would be sent as
    /// zero.
    /// </summary>
    void HandleEventSetGameState(GameState pstate)
    {
        if (pstate == GameState.GameOver)
        {
            // distance achievements
            if (PlayerProfile.Instance.CheckNewRecord() && PlayerProfile.Instance.DistanceRecord >= 3000)
            {
                // Reached only when this run set a new record of at least 3000. The all-vehicle
                // tier also needs the stored records under all three keys to be at least 3000.
                GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_DISTANCE_DRIVEN_3);
                if (CryptoPlayerPrefs.GetInt("distance_record", 0) >= 3000 &&
                    CryptoPlayerPrefs.GetInt("distance_record_truck", 0) >= 3000 &&
                    CryptoPlayerPrefs.GetInt("distance_record_porsche", 0) >= 3000)
                {
                    GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_DISTANCE_DRIVEN_ALL_VEHICLE_3);
                }
            }

            // eco zone achievements
            GameCenterController.Instance.AddAchievementProgress(AchievementController.ACHIEVEMENT_ECO_ZONE_SUCCESS_25, ecoZoneSuccesses);
            GameCenterController.Instance.AddAchievementProgress(AchievementController.ACHIEVEMENT_ECO_ZONE_SUCCESS_50, ecoZoneSuccesses);
            // coin achievements
            GameCenterController.Instance.AddAchievementProgress(AchievementController.ACHIEVEMENT_PICKUP_COIN_500, coins);
            GameCenterController.Instance.AddAchievementProgress(AchievementController.ACHIEVEMENT_PICKUP_COIN_2500, coins);
            GameCenterController.Instance.AddAchievementProgress(AchievementController.ACHIEVEMENT_PICKUP_COIN_10000, coins);
            // perfect shifts achievements
            GameCenterController.Instance.AddAchievementProgress(AchievementController.ACHIEVEMENT_PERFECT_SHIFT_5, perfectShifts);
            GameCenterController.Instance.AddAchievementProgress(AchievementController.ACHIEVEMENT_PERFECT_SHIFT_50, perfectShifts);
            GameCenterController.Instance.AddAchievementProgress(AchievementController.ACHIEVEMENT_PERFECT_SHIFT_250, perfectShifts);

            // save values of totals
            totalCoins += coins;
            // Totals are saved here at the end of each run, as well as in OnDestroy.
            totalEcoZoneSuccesses += ecoZoneSuccesses;
            totalPerfectShifts += perfectShifts;

            CryptoPlayerPrefs.SetInt("total_eco_zone_successes", totalEcoZoneSuccesses);
            CryptoPlayerPrefs.SetInt("total_coins", totalCoins);
            CryptoPlayerPrefs.SetInt("total_perfect_shifts", totalPerfectShifts);

            ResetStats();
        }
    }

    /// <summary>
    /// The coin argument is not read, so every pickup counts as one whatever its CoinValue. Tiers
    /// use the same equality check as eco zones: 498 stored plus a second coin this run unlocks the
    /// 500 tier.
    /// </summary>
    void HandleEventPickupCoin(PickupCoin pcoin)
    {
        coins++;
        if (totalCoins + coins == 500)
        {
            GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_PICKUP_COIN_500);
        }
        else if (totalCoins + coins == 2500)
        {
            GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_PICKUP_COIN_2500);
        }
        else if (totalCoins + coins == 10000)
        {
            GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_PICKUP_COIN_10000);
        }
    }

    /// <summary>
    /// Same exact-threshold scheme, at 5, 50 and 250 perfect shifts.
    /// </summary>
    void HandleEventGearShiftPerfect()
    {
        perfectShifts++;
        if (totalPerfectShifts + perfectShifts == 5)
        {
            GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_PERFECT_SHIFT_5);
        }
        else if (totalPerfectShifts + perfectShifts == 50)
        {
            GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_PERFECT_SHIFT_50);
        }
        else if (totalPerfectShifts + perfectShifts == 250)
        {
            GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_PERFECT_SHIFT_250);
        }
    }

    /// <summary>
    /// Clears the per-run counters and the distance marks; lifetime totals and unlock flags are
    /// kept. Called from Start and at game over.
    /// </summary>
    public void ResetStats()
    {
        optimalDistanceDriven = 0;
        startDistance = 0;
        ecoZoneSuccesses = 0;
        coins = 0;
        perfectShifts = 0;
        distanceOnFirstGear = 0;
        startDistanceOnFirstGear = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Tracking advances only while the state is Running; in any other state both distance
        // marks stay where they were.
        if (GameController.Instance.state == GameState.Running)
        {
            // keep engine rpm in optimal range
            if (GameController.Instance.playerVehicle.Engine.HasOptimalRpm())
            {
                // Example: rpm last left the optimal range at 1200, so startDistance stayed at
                // 1200. At 1700, still optimal, the stretch is 500 and the first tier unlocks; at
                // 2200 the second tier unlocks.
                optimalDistanceDriven = PlayerProfile.Instance.DistanceCurrent - startDistance;
                if (!optimalDistance1Unlocked && optimalDistanceDriven >= 500)
                {
                    GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_DISTANCE_DRIVEN_OPTIMAL_1);
                    optimalDistance1Unlocked = true;
                }
                if (!optimalDistance2Unlocked && optimalDistanceDriven >= 1000)
                {
                    GameCenterController.Instance.UnlockAchievement(AchievementController.ACHIEVEMENT_DISTANCE_DRIVEN_OPTIMAL_2);
                    optimalDistance2Unlocked = true;
                }
            }
            else
            {
                // Outside the optimal range the start mark follows the current distance, so the
                // stretch starts again from zero when the rpm is back in range.
                startDistance = PlayerProfile.Instance.DistanceCurrent;
            }

            // while shifting the distance is set to zero again to only count it once
            if (GameController.Instance.playerVehicle.Gearbox.CurrentGearId == 0)
            {
                // The start mark follows the distance in every other gear, so this value counts
                // only the latest time spent in gear id 0.
                distanceOnFirstGear = PlayerProfile.Instance.DistanceCurrent - startDistanceOnFirstGear;
            }
            else
            {
                startDistanceOnFirstGear = PlayerProfile.Instance.DistanceCurrent;
            }
        }
    }

    void OnDestroy()
    {
        // Removes every handler added in Start, then saves the flags and the lifetime totals.
        EventManager.EventGearShiftPerfect -= HandleEventGearShiftPerfect;
        EventManager.EventPickupCoin -= HandleEventPickupCoin;
        EventManager.EventEcoZoneSuccess -= HandleEventEcoZoneSuccess;
        EventManager.EventGearShiftUp -= HandleEventGearShiftUp;
        GameController.EventSetGameState -= HandleEventSetGameState;
        GameController.EventResetGame -= HandleEventResetGame;

        CryptoPlayerPrefs.SetString("optimal_distance_1", optimalDistance1Unlocked.ToString() );
        CryptoPlayerPrefs.SetString("optimal_distance_2", optimalDistance2Unlocked.ToString() );
        CryptoPlayerPrefs.SetInt("total_eco_zone_successes", totalEcoZoneSuccesses);
        CryptoPlayerPrefs.SetInt("total_coins", totalCoins);
        CryptoPlayerPrefs.SetInt("total_perfect_shifts", totalPerfectShifts);
    }
}
