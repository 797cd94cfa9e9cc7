/*
 * Drives the player's car to check the pedals, engine, gearbox, fuel, crashes, pause and swipes.
 * Each test begins with Game.New, and most then use StartAtRest, which puts the on-screen pedal
 * slider at its rest value 0.405 and starts the game. Pedal moves the slider and Frames and Until
 * step the game, while Output returns the text written during its action, where sounds appear as
 * "[sound] name". Above the rest value the slider works as throttle and below it as brake, with a
 * dead zone around it. Handlers on the static events are removed before the asserts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests
{
    [Fact]
    public void ThrottleRevsTheEngineBurnsFuelAndFillsTheDashboard()
    {
        Game.New();
        StartAtRest();
        PlayerVehicle car = Game.Car;
        UIArmature dash = car.GetComponentInChildren<UIArmature>();

        // The throttle takes the span above rest: (0.68 − 0.405) / 0.595 ≈ 0.462. After 90 frames
        // the revs must be optimal and the speed above 3, with exhaust puffs of size 1 and the
        // dashboard fully shown in gear "1".
        Game.Pedal(0.68f);
        Game.Frames(90);
        Assert.Equal((0.68f - 0.405f) / 0.595f, car.ThrottlePosition, 3);
        Assert.True(car.Engine.HasOptimalRpm() && car.Speed > 3f);
        Assert.Equal(1f, car.particleExhaust.startSize);
        Assert.True(car.particleExhaust.emission.rate.constantMax >= 1f);
        Assert.Equal(1f, dash.panel.alpha);
        Assert.Equal("1", dash.labelGear.text);
        // The labels must match the values the car and profile hold, the distance with an "m"
        // after it.
        Assert.Equal(car.FuelConsumption.ToString(), dash.labelFuelcons.text);
        Assert.Equal(PlayerProfile.Instance.DistanceCurrent + "m", dash.labelDistance.text);

        // off the optimal revs the gear's multiplier burns more and the puffs grow
        Game.Pedal(1f);
        Game.Frames(60);
        VehicleGearboxGear gear = car.Gearbox.CurrentGear;
        Assert.False(car.Engine.HasOptimalRpm());
        Assert.Equal(gear.FuelConsMax * gear.FuelConsMultiplier, car.FuelConsumption);
        Assert.Equal(1.3f, car.particleExhaust.startSize);
        // 60 more frames must lower the tank by exactly FuelConsumption × 0.2, to two decimals.
        float fuel = car.Fuel;
        Game.Frames(60);
        Assert.Equal(fuel - car.FuelConsumption * 0.2f, car.Fuel, 2);

        // below the rest value is the brake; released, the slider springs back
        Game.Pedal(0.1f);
        // At 0.1 the throttle is 0 and the brake takes the span below rest: (0.405 − 0.1) / 0.405
        // ≈ 0.753.
        Game.Frames(1);
        Assert.Equal(0f, car.ThrottlePosition);
        Assert.Equal((0.405f - 0.1f) / 0.405f, car.BrakePosition, 3);
        Game.ReleasePedal();
        // Within 40 frames the slider must be between 0.40 and 0.41, with neither pedal down and
        // no exhaust emitted.
        Game.Frames(40);
        Assert.InRange(Object.FindObjectOfType<UISlider>().value, 0.4f, 0.41f);
        Assert.False(car.ThrottleDown || car.BrakeDown);
        Assert.Equal(0f, car.particleExhaust.emission.rate.constantMax);
    }

    [Fact]
    public void ThePedalsDeadZoneAppliesNeitherPedal()
    {
        Game.New();
        StartAtRest();
        // 0.45 lies above the rest value yet must apply no throttle and leave the revs at 0, and
        // 0.35 below it must not brake, so the dead zone spans at least 0.35 to 0.45.
        Game.Pedal(0.45f);
        Game.Frames(30);
        Assert.False(Game.Car.ThrottleDown || Game.Car.BrakeDown);
        Assert.Equal(0f, Game.Car.Engine.Rpm);
        Game.Pedal(0.35f);
        Game.Frames(1);
        Assert.False(Game.Car.BrakeDown);

        // back into the dead zone from either pedal, the finger still down
        Game.Pedal(0.6f);
        Game.Frames(30);
        Assert.True(Game.Car.ThrottleDown);
        // Each pedal must let go within one frame once the finger slides back to 0.45 or 0.35,
        // while 0.2 must brake.
        Game.Pedal(0.45f);
        Game.Frames(1);
        Assert.False(Game.Car.ThrottleDown);
        Game.Pedal(0.2f);
        Game.Frames(1);
        Assert.True(Game.Car.BrakeDown);
        Game.Pedal(0.35f);
        Game.Frames(1);
        Assert.False(Game.Car.BrakeDown);
        Game.ReleasePedal();
    }

    /// <summary>
    /// On a raised road far from the origin, as after a long climb.
    /// </summary>
    [Fact]
    public void ThePitchReadsNoseUpAsUphillAndNoseDownAsDownhill()
    {
        Game.New();
        VehiclePhysics physics = Game.Car.VehiclePhysics;
        // Euler −5 about x tilts the forward axis up in Unity's axes, and UpdatePhysics, called
        // directly with no frame, must read that as a ForwardAngle of 4 to 5. Euler +5 must read
        // as −5 to −4.
        Game.Car.transform.position = new Vector3(1f, 10f, 60f);
        Game.Car.transform.rotation = Quaternion.Euler(-5f, 0f, 0f);
        physics.UpdatePhysics();
        Assert.InRange(physics.ForwardAngle, 4f, 5f);
        Game.Car.transform.rotation = Quaternion.Euler(5f, 0f, 0f);
        physics.UpdatePhysics();
        Assert.InRange(physics.ForwardAngle, -5f, -4f);
        GameController.Instance._OnButtonResetGame();
    }

    [Fact]
    public void ShiftButtonsShiftPerfectlyFailOnThrottleAndIdleShiftsDown()
    {
        Game.New();
        StartAtRest();
        PlayerVehicle car = Game.Car;
        UIThrottleBrake pedals = Object.FindObjectOfType<UIThrottleBrake>();
        // After 90 frames at 0.68 the up-shift hint must be shown in green.
        Game.Pedal(0.68f);
        Game.Frames(90);
        Assert.True(pedals.spriteShiftUpHint.gameObject.activeSelf);
        Assert.Equal(Tools.COLOR_GREEN, pedals.spriteShiftUpHint.color);

        // Shifting at those revs must move from gear 0 to 1 with the perfect-shift sound, the
        // shift audio and the hint.
        string output = Game.Output(() => { Game.ShiftUp(0.68f); Game.Frames(5); });
        Assert.Equal(1, car.Gearbox.CurrentGearId);
        Assert.Contains("[sound] shift_perfect", output);
        Assert.True(car.audioShiftUp.isPlaying);
        Assert.True(HintShown(TextManager.Get("hint_shift_perfect")));

        // _ShiftUp pressed while the throttle is still held must fail: the gear stays 1, the short
        // engine-dies sound plays and the failed hint shows.
        output = Game.Output(() => { pedals._ShiftUp(); Game.Frames(1); });
        Assert.Equal(1, car.Gearbox.CurrentGearId);
        Assert.Contains("[sound] engine_dies_short", output);
        Assert.True(HintShown(TextManager.Get("hint_shift_failed")));

        Game.ReleasePedal();
        // With the pedal let go, the down-shift hint must appear and the gearbox drop back to gear
        // 0 by itself, each within 120 frames, with the engine still running.
        Assert.True(Game.Until(() => pedals.spriteShiftDownHint.gameObject.activeSelf, 120));
        Assert.True(Game.Until(() => car.Gearbox.CurrentGearId == 0, 120));
        Assert.Equal(VehicleEngineState.Running, car.Engine.State);
    }

    [Fact]
    public void APerfectShiftNeedsOptimalRevsOnBothSides()
    {
        Game.New();
        StartAtRest();
        int perfect = 0;
        EventManager.Ehdl count = () => perfect++;
        EventManager.EventGearShiftPerfect += count;
        // 5600 rpm shifted into the band is no perfect shift
        Game.Pedal(0.88f);
        Game.Frames(60);
        Game.ShiftUp(0.88f);
        EventManager.EventGearShiftPerfect -= count;
        Game.ReleasePedal();

        // ShiftDown(false) succeeds once, from gear 1 to 0, and is refused in gear 0.
        Assert.Equal(1, Game.Car.Gearbox.CurrentGearId);
        Assert.Equal(0, perfect);
        Assert.True(Game.Car.Gearbox.ShiftDown(false));
        Assert.False(Game.Car.Gearbox.ShiftDown(false));
    }

    [Fact]
    public void ShiftingUpAtAStandstillStallsAndKillsTheEngine()
    {
        Game.New();
        StartAtRest();
        List<VehicleEngineState> states = new List<VehicleEngineState>();
        VehicleEngine.EhdlVehicleEngineState record = s => states.Add(s);
        Game.Car.Engine.EventSetVehicleEngineState += record;
        // A shift up while the car stands must take the engine through Stalling to Dead within two
        // frames and end the game with EngineDamage.
        string output = Game.Output(() => { Object.FindObjectOfType<UIThrottleBrake>()._ShiftUp(); Game.Frames(2); });
        Game.Car.Engine.EventSetVehicleEngineState -= record;

        Assert.Equal(new[] { VehicleEngineState.Stalling, VehicleEngineState.Dead }, states);
        Assert.Equal(GameOverState.EngineDamage, GameController.Instance.GameOverState);
        Assert.Equal(GameState.GameOver, GameController.Instance.State);
        Assert.Contains("[sound] engine_dies", output);
    }

    [Fact]
    public void AStallingEngineRunsAgainWhenTheRevsRecover()
    {
        Game.New();
        StartAtRest();
        List<VehicleEngineState> states = new List<VehicleEngineState>();
        VehicleEngine.EhdlVehicleEngineState record = s => states.Add(s);
        Game.Car.Engine.EventSetVehicleEngineState += record;
        Game.Pedal(0.68f);
        Game.Frames(90);
        Game.ReleasePedal();
        // Four quick upshifts after the pedal is let go send the engine into Stalling, but within
        // three frames it must be Running again and the game still going.
        for (int i = 0; i < 4; i++)
            Object.FindObjectOfType<UIThrottleBrake>()._ShiftUp();
        Game.Frames(3);
        Game.Car.Engine.EventSetVehicleEngineState -= record;

        Assert.Equal(new[] { VehicleEngineState.Stalling, VehicleEngineState.Running }, states);
        Assert.Equal(GameState.Running, GameController.Instance.State);
    }

    [Fact]
    public void AnEmptyTankEndsTheGameOnceTheCarStands()
    {
        Game.New();
        StartAtRest();
        Game.Pedal(0.68f);
        Game.Frames(60);
        // With 0.01 fuel left, 5 frames empty the tank: the engine dies and the over-state becomes
        // NoFuel. The game must keep running with no menu until the car has rolled to a standstill
        // within 300 frames.
        string output = Game.Output(() => { Game.Car.Fuel = 0.01f; Game.Frames(5); });
        Assert.Contains("[sound] engine_dies", output);
        Assert.Equal(GameOverState.NoFuel, GameController.Instance.GameOverState);
        Assert.Equal(GameState.Running, GameController.Instance.State);
        Assert.Equal(UIType.Undefined, UIController.Instance.uiType);

        Assert.True(Game.Until(() => GameController.Instance.State == GameState.GameOver, 300));
        Assert.Equal(0f, Game.Car.Speed);
        Assert.Equal(UIType.GameOver, UIController.Instance.uiType);
        Game.ReleasePedal();
    }

    [Fact]
    public void FuelBackInTheTankLiftsTheNoFuelState()
    {
        Game.New();
        StartAtRest();
        Game.Pedal(0.68f);
        Game.Frames(60);
        // One frame on an empty tank sets NoFuel, and adding 10 fuel must clear it and bring back
        // the game UI.
        Game.Car.Fuel = 0f;
        Game.Frames(1);
        Game.Car.AddFuel(10f);
        Game.Frames(1);
        Game.ReleasePedal();

        Assert.Equal(GameOverState.Undefined, GameController.Instance.GameOverState);
        Assert.Equal(UIType.Game, UIController.Instance.uiType);
        Assert.Equal(GameState.Running, GameController.Instance.State);
    }

    [Fact]
    public void DrivingFastIntoTrafficCrashesAndRestartBringsTheCarBack()
    {
        Game.New();
        StartAtRest();
        PlayerVehicle car = Game.Car;
        // With a van placed by PlaceTraffic, full throttle must end in a crash without any
        // emergency stop. The car breaks apart: its crash parts are shown and under physics, and
        // its body renderers are off.
        TrafficVehicle van = Game.PlaceTraffic(FastPoolTools.ID_TRAFFIC_VEHICLE_VAN, 1);
        van.SetActive(false);
        int stops = 0;
        EventManager.Ehdl count = () => stops++;
        EventManager.EventEmergencyStop += count;
        Game.Pedal(1f);
        string output = Game.Output(() => Game.Until(() => GameController.Instance.State == GameState.GameOver, 300));
        Game.ReleasePedal();
        EventManager.EventEmergencyStop -= count;

        Assert.Equal(GameOverState.Crash, GameController.Instance.GameOverState);
        Assert.Equal(0, stops);
        Assert.Contains("[sound] crash", output);
        Assert.All(car.crashModel.carParts, p => Assert.True(p.gameObject.activeSelf && !p.GetComponent<Rigidbody>().isKinematic));
        Assert.All(car.vehicleModel.GetComponentsInChildren<Renderer>(), r => Assert.False(r.enabled));
        Assert.Equal(UIType.GameOver, UIController.Instance.uiType);

        // Restart must undo it all at once: the car back at (1, 0, 0) with 100 fuel and 0 rpm,
        // crash parts hidden and body shown, the van inactive, traffic cleared and the distance 0.
        GameController.Instance._OnButtonRestartGame();
        Assert.Equal(GameState.Running, GameController.Instance.State);
        Assert.Equal(new Vector3(1f, 0f, 0f), car.transform.position);
        Assert.True(car.TrackFollower.enabled && car.Fuel == 100f && car.Engine.Rpm == 0f);
        Assert.All(car.crashModel.carParts, p => Assert.False(p.gameObject.activeSelf));
        Assert.All(car.vehicleModel.GetComponentsInChildren<Renderer>(), r => Assert.True(r.enabled));
        Assert.False(van.gameObject.activeSelf);
        Assert.Empty(TrafficController.Instance.trafficVehicles);
        Assert.Equal(0, PlayerProfile.Instance.DistanceCurrent);
    }

    [Fact]
    public void ASlowTouchIsAnEmergencyStopAndAFastOneACrash()
    {
        Game.New();
        StartAtRest();
        int stops = 0;
        EventManager.Ehdl count = () => stops++;
        EventManager.EventEmergencyStop += count;
        // A pooled wagon is put at z 7 on the car's line x = 1. At 0.6 the car must reach it
        // slowly enough for an emergency stop rather than a crash, and end standing with the game
        // running.
        GameObject wagon = ObjectPoolManager.Instance.Get("railroad_wagon", new Vector3(1f, 0f, 7f), Quaternion.identity, null);
        Game.Pedal(0.6f);
        bool touched = Game.Until(() => stops > 0, 200);
        Game.ReleasePedal();
        Game.Frames(20);
        EventManager.EventEmergencyStop -= count;

        Assert.True(touched);
        Assert.Equal(GameState.Running, GameController.Instance.State);
        Assert.Equal(0f, Game.Car.Speed);

        // staying inside the obstacle for a second crashes after all
        Assert.True(Game.Until(() => GameController.Instance.GameOverState == GameOverState.Crash, 60));
        // The wagon is returned so it no longer counts as in use in its pool.
        ObjectPoolManager.Instance.Return(wagon);
    }

    [Fact]
    public void ARestartForgetsAnEmergencyStopThatACrashCutShort()
    {
        Game.New();
        StartAtRest();
        Game.PlaceTraffic(FastPoolTools.ID_TRAFFIC_VEHICLE_VAN, 0).SetActive(false);
        int stops = 0;
        EventManager.Ehdl count = () => stops++;
        EventManager.EventEmergencyStop += count;
        // With a van placed by PlaceTraffic(…, 0), an emergency stop must fire within 10 frames,
        // and the crash raised by hand then cuts that stop short.
        Assert.True(Game.Until(() => stops > 0, 10));
        EventManager.EventEmergencyStop -= count;
        EventManager.Call_EventCrash();

        // After the restart, a full-throttle run into a new van must still end in a crash, with
        // the car more than 2 units short of the van's z.
        GameController.Instance._OnButtonRestartGame();
        TrafficVehicle van = Game.PlaceTraffic(FastPoolTools.ID_TRAFFIC_VEHICLE_VAN, 1);
        van.SetActive(false);
        Game.Pedal(1f);
        Assert.True(Game.Until(() => GameController.Instance.GameOverState == GameOverState.Crash, 300));
        Assert.True(Game.Car.transform.position.z < van.transform.position.z - 2f);
        Game.ReleasePedal();
    }

    [Fact]
    public void TheBackKeyPausesTheGameAndResumeGoesOn()
    {
        Game.New();
        StartAtRest();
        PlayerVehicle car = Game.Car;
        Game.Pedal(0.68f);
        Game.Frames(60);
        // Escape pauses the game: 30 frames must change neither position nor fuel, and after
        // resuming, 10 frames must move the car and burn fuel.
        Engine.PressKey(KeyCode.Escape);
        Game.Frames(1);
        Assert.Equal(GameState.Pause, GameController.Instance.State);
        Assert.Equal(UIType.Pause, UIController.Instance.uiType);

        Vector3 position = car.transform.position;
        float fuel = car.Fuel;
        Game.Frames(30);
        Assert.Equal(position, car.transform.position);
        Assert.Equal(fuel, car.Fuel);

        GameController.Instance._OnButtonResumeGame();
        Game.Frames(10);
        Assert.Equal(UIType.Game, UIController.Instance.uiType);
        Assert.True(car.transform.position.z > position.z && car.Fuel < fuel);

        // After a reset with the pedal let go, Escape must lead to Idle and the main menu, with
        // the first street back at the origin.
        GameController.Instance._OnButtonResetGame();
        Game.ReleasePedal();
        Engine.PressKey(KeyCode.Escape);
        Game.Frames(1);
        Assert.Equal(GameState.Idle, GameController.Instance.State);
        Assert.Equal(UIType.Main, UIController.Instance.uiType);
        Assert.Equal(Vector3.zero, GeneratorStatic.Instance.StreetElements[0].transform.position);
    }

    [Fact]
    public void ASwipeMovesTheCarOneLaneButNotInTheAir()
    {
        Game.New();
        StartAtRest();
        PlayerVehicle car = Game.Car;
        int switched = 0;
        EventManager.Ehdl count = () => switched++;
        EventManager.EventLaneSwitched += count;
        // A 200 px swipe to the left switches one lane: the offset x becomes −1, and after 60
        // frames the car is at x −1.
        Swipe(400f, 200f);
        Game.Frames(60);
        Assert.Equal(1, switched);
        Assert.Equal(-1f, car.TrackFollower.GetLaneOffset().x);
        Assert.Equal(-1f, car.transform.position.x, 1);

        // Swipes of 60 px left and 80 px right must be ignored, while another 200 px left swipe
        // fires the event again yet leaves the offset at −1.
        Swipe(400f, 340f);
        Swipe(620f, 700f);
        Assert.Equal(1, switched);
        Swipe(400f, 200f);
        Assert.Equal(2, switched);
        Assert.Equal(-1f, car.TrackFollower.GetLaneOffset().x);

        // After Call_EventJump(12f) the car must be flying within 30 frames, and swipes of 200 px
        // either way must then fire nothing and keep the lane.
        EventManager.Call_EventJump(12f);
        Assert.True(Game.Until(() => car.VehiclePhysics.IsFlying, 30));
        Swipe(400f, 200f);
        Swipe(300f, 500f);
        EventManager.EventLaneSwitched -= count;
        Assert.Equal(2, switched);
        Assert.Equal(-1f, car.TrackFollower.GetLaneOffset().x);
    }

    private static void StartAtRest()
    {
        // OnRelease lifts any held finger, and the slider then goes to 0.405, the rest value where
        // neither pedal applies, before the game starts.
        Object.FindObjectOfType<UIThrottleBrake>().OnRelease();
        Object.FindObjectOfType<UISlider>().value = 0.405f;
        Game.Start();
    }

    private static bool HintShown(string ptext)
    {
        // A hint counts only while its label shows that exact text with alpha above 0.
        return Object.FindObjectsOfType<UIHintLabel>().Any(h => h.label.text == ptext && h.label.alpha > 0f);
    }

    private static void Swipe(float pfrom, float pto)
    {
        // One finger, id 0, at height 600 goes through Began, Moved and Ended, each in its own
        // frame, so a swipe costs three frames. pto − pfrom gives the distance, negative to the
        // left.
        Engine.AddTouch(new Touch { fingerId = 0, phase = TouchPhase.Began, position = new Vector2(pfrom, 600f) });
        Game.Frames(1);
        Engine.AddTouch(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(pto, 600f) });
        Game.Frames(1);
        Engine.AddTouch(new Touch { fingerId = 0, phase = TouchPhase.Ended, position = new Vector2(pto, 600f) });
        Game.Frames(1);
    }
}
