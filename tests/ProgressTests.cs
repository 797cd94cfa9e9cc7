/*
 * Drives the game's progress rules in process: picked-up coins reach the profile, the dashboard
 * and a stored lifetime total and pay for a refuel, distance and per-car records are kept, the
 * one-lane record raises unlock hints, and a locked car cannot be chosen. Each test starts with
 * Game.New and advances the scene with Game.Frames or Game.Until, so every assertion reads state
 * only after the frames that produce it. UnlockController fields, EventManager handlers and the
 * chosen car are shared between tests, so each test puts back in a finally block what it changed.
 * The private helpers start a run, place coins ahead of the car, swipe, and press UI buttons by
 * name.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void PickedUpCoinsCountOnTheDashboardAndPayForFuel()
    {
        Game.New();
        // Zeroed so that the two coins below give a lifetime total of exactly 2.
        UnlockController.Instance.coinPickedUpTotal = 0;
        Drive();
        // Coins 6 and 9 units ahead of the moving car lie in its path; Game.Until then waits up to
        // 120 frames for the profile to count both.
        Coin(6f);
        Coin(9f);
        Assert.True(Game.Until(() => PlayerProfile.Instance.Coins == 2, 120));
        // One more frame lets the dashboard label catch up with the profile before it is read.
        Game.Frames(1);
        Assert.Equal("2", Game.Car.GetComponentInChildren<UIArmature>().labelCoins.text);
        Assert.Equal(2, UnlockController.Instance.coinPickedUpTotal);
        // The lifetime total is also written to CryptoPlayerPrefs under coins_picked_up_total, so
        // it persists beyond the run.
        Assert.Equal(2, CryptoPlayerPrefs.GetInt("coins_picked_up_total", 0));

        // Counts EventRefuelDone calls; the handler is removed in finally so a failing assertion
        // does not leave it subscribed for later tests.
        int done = 0;
        EventManager.Ehdl handler = () => done++;
        EventManager.EventRefuelDone += handler;
        try
        {
            Game.ReleasePedal();
            Game.Frames(30);
            // Fuel is set just below full, so the refuel has something to do: it costs one coin (2
            // becomes 1) and leaves the tank full.
            Game.Car.Fuel = 97f;
            EventManager.Call_EventRefuel();
            Game.Frames(20);
        }
        finally
        {
            EventManager.EventRefuelDone -= handler;
        }
        Assert.Equal(1, done);
        Assert.Equal(1, PlayerProfile.Instance.Coins);
        Assert.True(Game.Car.FuelFull());

        // Resetting the game clears the coins of the run but not the lifetime total, which stays 2
        // until the test zeroes it.
        GameController.Instance._OnButtonResetGame();
        Assert.Equal(0, PlayerProfile.Instance.Coins);
        Assert.Equal(2, UnlockController.Instance.coinPickedUpTotal);
        UnlockController.Instance.coinPickedUpTotal = 0;
    }

    [Fact]
    public void DistanceCountsWhileRunningAndRecordsAreKeptPerCar()
    {
        Game.New();
        Drive();
        Game.Frames(60);
        GameController.Instance._OnButtonPauseGame();
        int distance = PlayerProfile.Instance.DistanceCurrent;
        // The int distance must lie between z − 1.5 and z + 0.5 of the car, so it tracks the car's
        // forward position within that margin.
        Assert.InRange((float)distance, Game.Car.transform.position.z - 1.5f, Game.Car.transform.position.z + 0.5f);
        // Thirty paused frames must leave both the distance and its dashboard label, the number
        // with an m suffix, unchanged.
        Game.Frames(30);
        Assert.Equal(distance, PlayerProfile.Instance.DistanceCurrent);
        Assert.Equal(distance + "m", Game.Car.GetComponentInChildren<UIArmature>().labelDistance.text);

        // The first check stores the distance under distance_record and returns true; the same
        // distance again returns false, so only a larger distance is a new record.
        Assert.True(PlayerProfile.Instance.CheckNewRecord());
        Assert.Equal(distance, CryptoPlayerPrefs.GetInt("distance_record", 0));
        Assert.False(PlayerProfile.Instance.CheckNewRecord());
        GameController game = GameController.Instance;
        // Records are kept under a key per car: vehicle 1 reports its stored distance + 100 and is
        // not beaten, while vehicle 2 has none yet, so the same distance becomes its first record.
        CryptoPlayerPrefs.SetInt("distance_record_porsche", distance + 100);
        try
        {
            game.playerVehicle = game.aryVehicles[1].GetComponent<PlayerVehicle>();
            Assert.Equal(distance + 100, PlayerProfile.Instance.DistanceRecord);
            Assert.False(PlayerProfile.Instance.CheckNewRecord());
            game.playerVehicle = game.aryVehicles[2].GetComponent<PlayerVehicle>();
            Assert.True(PlayerProfile.Instance.CheckNewRecord());
            Assert.Equal(distance, CryptoPlayerPrefs.GetInt("distance_record_truck", 0));
        }
        finally
        {
            // The first car is put back in finally so later tests drive it even if an assertion
            // above fails.
            game.playerVehicle = game.aryVehicles[0].GetComponent<PlayerVehicle>();
        }
        // Vehicle 1's larger record was not overwritten by the smaller distance.
        Assert.Equal(distance + 100, CryptoPlayerPrefs.GetInt("distance_record_porsche", 0));

        game._OnButtonResetGame();
        UIController.Instance.ShowUI(UIType.CarSelection);
        // The selection screen writes the record with a space before m, unlike the dashboard
        // label.
        Assert.Equal(distance + " m", Object.FindObjectOfType<UICarSelection>().labelRecord.text);
    }

    [Fact]
    public void TheOneLaneRecordEndsAtALaneSwitchAndUnlockHintsShowOnce()
    {
        Game.New();
        UnlockController unlock = UnlockController.Instance;
        int required = unlock.requiredDistance;
        // Lowering the required distance to 12 and leaving the coin total one short of
        // requiredCoins lets both unlock thresholds be crossed in a short run; the original values
        // are put back in finally.
        unlock.requiredDistance = 12;
        unlock.distanceOneLaneRecord = 0;
        unlock.coinPickedUpTotal = unlock.requiredCoins - 1;
        List<string> hints = new List<string>();
        // Only the two unlock hints are recorded, in the order they are raised.
        EventManager.EhdlHint handler = k => { if (k == "hint_truck" || k == "hint_porsche") hints.Add(k); };
        EventManager.EventShowHint += handler;
        try
        {
            Drive();
            // After at least 8 units in one lane, a swipe changes lane, and the distance driven so
            // far, within one unit, becomes the one-lane record, also saved under
            // distance_one_lane_record.
            Assert.True(Game.Until(() => PlayerProfile.Instance.DistanceCurrent >= 8, 120));
            int switched = PlayerProfile.Instance.DistanceCurrent;
            Swipe();
            Assert.InRange(unlock.distanceOneLaneRecord, switched - 1, switched + 1);
            Assert.Equal(unlock.distanceOneLaneRecord, CryptoPlayerPrefs.GetInt("distance_one_lane_record", 0));
            int record = unlock.distanceOneLaneRecord;
            // The record grows only once a run in the new lane beats it: driving another record −
            // 1 units leaves it unchanged, and no hint has been raised yet.
            Assert.True(Game.Until(() => PlayerProfile.Instance.DistanceCurrent >= switched + record - 1, 120));
            Assert.Equal(record, unlock.distanceOneLaneRecord);
            Assert.Empty(hints);

            // Once the one-lane run reaches 12 the truck hint is shown; the two coins then take
            // the total from requiredCoins − 1 to requiredCoins + 1, crossing the coin threshold.
            Assert.True(Game.Until(() => unlock.distanceOneLaneRecord >= 12, 120));
            Assert.Equal(TextManager.Get("hint_truck"), HintController.Instance.labelHintText.text);
            Coin(6f);
            Coin(9f);
            Assert.True(Game.Until(() => unlock.coinPickedUpTotal == unlock.requiredCoins + 1, 120));
            // The extra frames give a repeated hint time to appear; the list must still hold each
            // hint once, truck first.
            Game.Frames(30);
            Assert.Equal(new[] { "hint_truck", "hint_porsche" }, hints);
        }
        finally
        {
            EventManager.EventShowHint -= handler;
            unlock.requiredDistance = required;
            unlock.distanceOneLaneRecord = 0;
            unlock.coinPickedUpTotal = 0;
        }
    }

    [Fact]
    public void ALockedCarCannotBeSelectedAnUnlockedOneDrivesTheNextGame()
    {
        Game.New();
        GameController game = GameController.Instance;
        UICarSelection selection = Object.FindObjectOfType<UICarSelection>();
        // Exactly requiredCoins makes vehicle 1 selectable, and a zero one-lane record keeps
        // vehicle 2 locked.
        UnlockController.Instance.coinPickedUpTotal = UnlockController.Instance.requiredCoins;
        UnlockController.Instance.distanceOneLaneRecord = 0;
        int switches = 0;
        EventManager.Ehdl handler = () => switches++;
        EventManager.EventVehicleSwitched += handler;
        try
        {
            Send("CarSelectionButton");
            Next();
            Assert.Equal("Porsche", game.aryVehicles[game.curVehicle].name);
            Assert.True(selection.buttonSelect.isEnabled);
            Send("SelectButton");
            Assert.Equal("Porsche", Game.Car.name);
            Assert.Equal(1, CryptoPlayerPrefs.GetInt("current_car", 0));
            Assert.Equal(UIType.Main, UIController.Instance.uiType);
            // The chosen car then drives: it gains speed and moves forward, the first car is
            // inactive, and the camera follows it.
            Game.Start();
            Game.Pedal(0.68f);
            Game.Frames(60);
            Assert.True(Game.Car.Speed > 1f);
            Assert.True(Game.Car.transform.position.z > 1f);
            Assert.False(game.aryVehicles[0].activeSelf);
            Transform car = Game.Car.transform;
            // Expected camera position: the car's position plus offset turned about the y axis by
            // the car's yaw alone, so the car's pitch and roll do not move it.
            Vector3 behind = car.position + Quaternion.Euler(0f, car.eulerAngles.y, 0f) * CameraController.Instance.offset;
            Assert.True(Vector3.Distance(behind, CameraController.Instance.cam.transform.position) < 0.01f);

            game._OnButtonResetGame();
            Send("CarSelectionButton");
            Next();
            Assert.Equal("Truck", game.aryVehicles[game.curVehicle].name);
            // A locked car disables Select, shows the lock image and the 500m instruction, and
            // dims the background to alpha 0.7; pressing Select anyway keeps the current car and
            // stays on the selection screen.
            Assert.False(selection.buttonSelect.isEnabled);
            Assert.True(selection.imgLock.enabled);
            Assert.Contains("500m", selection.labelIUnlockInstruction.text);
            Assert.Equal(0.7f, UIController.Instance.backgroundTargetColor.a);
            Send("SelectButton");
            Assert.Equal("Porsche", Game.Car.name);
            Assert.Equal(UIType.CarSelection, UIController.Instance.uiType);

            // From the truck, Next reaches Combi, which is selectable; choosing it raises
            // EventVehicleSwitched a second time and clears the background.
            Next();
            Send("SelectButton");
            Assert.Equal("Combi", Game.Car.name);
            Assert.Equal(2, switches);
            Assert.Equal(Color.clear, UIController.Instance.backgroundTargetColor);
        }
        finally
        {
            EventManager.EventVehicleSwitched -= handler;
            UnlockController.Instance.coinPickedUpTotal = 0;
            // If the test stopped before switching back, the first car is restored by hand: only
            // Combi active, the switch event raised and the camera's ReverseSelection called, all
            // before the reset.
            if (Game.Car.name != "Combi")
            {
                game.curVehicle = 0;
                foreach (GameObject car in game.aryVehicles)
                    car.SetActive(car.name == "Combi");
                game.playerVehicle = game.aryVehicles[0].GetComponent<PlayerVehicle>();
                EventManager.Call_EventVehicleSwitched();
                CameraController.Instance.ReverseSelection();
            }
            game._OnButtonResetGame();
        }
    }

    [Fact]
    public void TheChosenCarIsDrivenAfterARestart()
    {
        Game.New();
        // Both Game.Host runs share this prefs file, so the second sees only what the first saved;
        // it starts with 30 picked-up coins.
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "{\"coins_picked_up_total\":\"i:30\"}");
        try
        {
            // First run: with the stored coins the next car can be selected, and the game returns
            // to Main with it chosen.
            string first = Game.Host(prefs, "frames 2", "send CarSelectionButton OnClick", "frames 2", "send NextButton OnClick", "frames 65",
                "send SelectButton OnClick", "frames 1");
            Assert.Contains("ui=Main car=Porsche", first);
            // Second run: the game starts idle on Main with that car already chosen, and after 60
            // frames at pedal 0.68 it runs at a speed whose first digit is 1 to 9.
            string second = Game.Host(prefs, "frames 2", "call GameController._OnButtonStartGame", "call UIThrottleBrake.OnPress",
                "call UISlider.set_value 0.68", "frames 60");
            Assert.Contains("state=Idle over=Undefined ui=Main car=Porsche", second);
            Assert.Matches("state=Running .* car=Porsche .* speed=[1-9]", second);
        }
        finally
        {
            File.Delete(prefs);
        }
    }

    private static void Drive()
    {
        // Starts a run at pedal 0.68, waits 90 frames and shifts up at the same pedal, leaving the
        // car moving in a higher gear.
        Game.Start();
        Game.Pedal(0.68f);
        Game.Frames(90);
        Game.ShiftUp(0.68f);
    }

    private static void Coin(float pahead)
    {
        Transform car = Game.Car.transform;
        // The coin is taken from the object pool pahead units along the car's forward direction
        // and put in the Idle state.
        PickupCoin coin = ObjectPoolManager.Instance.Get("pickup_coin", car.position + car.forward * pahead, Quaternion.identity, null).GetComponent<PickupCoin>();
        coin.SetState(CoinState.Idle);
    }

    private static void Swipe()
    {
        // A touch that begins at x 400 and moves to x 200 on the same y, one frame apart, is a
        // 200-pixel swipe to the left.
        Engine.AddTouch(new Touch { fingerId = 0, phase = TouchPhase.Began, position = new Vector2(400f, 600f) });
        Game.Frames(1);
        Engine.AddTouch(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(200f, 600f) });
        Game.Frames(1);
    }

    private static void Send(string pname)
    {
        GameObject.Find(pname).SendMessage("OnClick");
    }

    private static void Next()
    {
        // 65 frames give the selection time to settle before the caller reads curVehicle or the
        // select button.
        Send("NextButton");
        Game.Frames(65);
    }
}
