/*
 * Checks traffic, coins and scene lighting by stepping the game frame by frame through the Game
 * helper. It covers vehicles spawning from FastPool in a listed colour, lane speeds, overtaking,
 * stopping at a closed railroad crossing, and return to the pool at the road's end or on reset. It
 * also covers coins and coin models moving between pooled parents. Some tests reach controller
 * internals directly, such as the non-public SpawnVehicle through reflection in Spawns. Objects
 * borrowed from pools are handed back, often in finally, so later tests find the pools as before.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TrafficTests
{
    [Fact]
    public void TrafficSpawnsAheadInAColourDrivesItsLaneAndGoesBackToThePool()
    {
        Game.New(true);
        Game.Start();
        TrafficController traffic = TrafficController.Instance;
        // Waits up to 130 frames for the first spawn.
        Assert.True(Game.Until(() => traffic.trafficVehicles.Count > 0, 130));
        TrafficVehicle vehicle = traffic.trafficVehicles[0];
        List<StreetElement> streets = GeneratorStatic.Instance.StreetElements;
        // New traffic starts on the second-to-last piece, near the front of the laid track.
        Assert.Same(streets[streets.Count - 2], vehicle.trackFollower.CurrentStreetElement);
        Color paint = vehicle.vehicleChassis.materials[0].color;
        // The paint must come from one of the bright or dark colour lists.
        Assert.Contains(paint, traffic.vehicleColorsBright.Concat(traffic.vehicleColorsDark));

        float z = vehicle.transform.position.z;
        Game.Frames(60);
        float lane = vehicle.trackFollower.GetLaneOffset().x;
        Assert.True(vehicle.transform.position.z > z + 3f);
        Vector3 offset = vehicle.transform.position - vehicle.trackFollower.bezier.GetPoint(vehicle.trackFollower.BezierTime);
        // The sideways offset from the curve point, projected on the vehicle's right vector,
        // equals its lane offset to one decimal place.
        Assert.Equal(lane, Vector3.Dot(offset, vehicle.transform.right), 1);

        GameController.Instance._OnButtonResetGame();
        // A reset deactivates the vehicle and empties the controller's list.
        Assert.False(vehicle.gameObject.activeSelf);
        Assert.Empty(traffic.trafficVehicles);

        // taken again from its pool, it shows its new colour, and it drives a bare curve as well
        Assert.Same(vehicle.gameObject, FastPoolManager.FastInstantiate(vehicle.FastPoolID, Vector3.zero, Quaternion.identity, null));
        // Listed again so the reset in finally hands it back to its pool.
        traffic.trafficVehicles.Add(vehicle);
        try
        {
            Assert.Equal(vehicle.vehicleColorMat.color, vehicle.vehicleChassis.materials[0].color);
            // This overload takes a bare Bezier instead of a street piece.
            vehicle.trackFollower.Init(streets[1].Bezier);
            Game.Frames(30);
            Assert.True(vehicle.gameObject.activeSelf);
            Assert.True(vehicle.trackFollower.BezierTime > 0f);
        }
        finally
        {
            GameController.Instance._OnButtonResetGame();
        }
    }

    [Fact]
    public void TheLeftLaneIsFastAndTractorsKeepRight()
    {
        Game.New(true);
        TrafficVehicle smart = Game.PlaceTraffic(FastPoolTools.ID_TRAFFIC_VEHICLE_SMART, 1);
        float top = smart.trackFollower.TopSpeed;
        // The left lane doubles top speed, and switching back restores the stored value.
        smart.trackFollower.SetLaneLeft();
        Assert.Equal(2f * top, smart.trackFollower.TopSpeed);
        smart.trackFollower.SwitchLane();
        Assert.Equal(top, smart.trackFollower.TopSpeed);

        List<string> forest = Spawns(SceneryType.Forest, 25);
        Assert.Contains("Tractor(Clone)", forest);
        // Every spawned tractor drives at lane offset +1.
        Assert.All(TrafficController.Instance.trafficVehicles.Where(v => v.name == "Tractor(Clone)"), v => Assert.Equal(1f, v.trackFollower.GetLaneOffset().x));
        // A village never yields a tractor in 25 spawns.
        Assert.DoesNotContain("Tractor(Clone)", Spawns(SceneryType.Village, 25));
    }

    [Fact]
    public void FasterTrafficFollowsASlowerCarThenOvertakesWithItsBlinker()
    {
        Game.New();
        // The tractor gets 120 frames of head start before the faster car is placed behind it.
        TrafficVehicle tractor = Game.PlaceTraffic(FastPoolTools.ID_TRAFFIC_VEHICLE_TRACTOR, 1);
        Game.Frames(120);
        TrafficVehicle smart = Game.PlaceTraffic(FastPoolTools.ID_TRAFFIC_VEHICLE_SMART, 1);
        Assert.True(Game.Until(() => smart.overTake, 180));
        Game.Frames(1);
        // One frame after overTake is set, the faster car is still slower than the tractor, so it
        // is following.
        Assert.True(smart.trackFollower.Speed < tractor.trackFollower.Speed);
        Assert.True(Game.Until(() => smart.blinkerLeft.activeSelf, 150));
        // Reaching offset -1 puts the car in the left lane, and the blinker is off again by then.
        Assert.True(Game.Until(() => smart.trackFollower.GetLaneOffset().x == -1f, 240));
        Assert.False(smart.blinkerLeft.activeSelf);
        Game.Frames(60);
        Assert.True(smart.transform.position.z > tractor.transform.position.z);
    }

    [Fact]
    public void TrafficStopsAtAClosedCrossingAndGoesOnWhenItOpens()
    {
        Game.New();
        StreetElement street = GeneratorStatic.Instance.StreetElements[1];
        RailroadCrossing crossing = ObjectPoolManager.Instance.Get("railroad_crossing", street.GetBezierPoint(0.25f), Quaternion.identity, null).GetComponent<RailroadCrossing>();
        // An active traffic obstacle makes the crossing closed.
        crossing.trafficObstacle.SetActive(true);
        TrafficVehicle smart = Game.PlaceTraffic(FastPoolTools.ID_TRAFFIC_VEHICLE_SMART, 1);
        Assert.True(Game.Until(() => !smart.isActive, 60));
        Game.Frames(30);
        Assert.True(smart.trackFollower.Speed < 0.1f);
        // The car stops more than three units short of the obstacle.
        Assert.True(smart.transform.position.z < crossing.trafficObstacle.transform.position.z - 3f);

        // the crossing opens its barrier on its own cycle
        Assert.True(Game.Until(() => smart.trackFollower.Speed > 5f, 120));
        ObjectPoolManager.Instance.Return(crossing.gameObject);
    }

    [Fact]
    public void TrafficAtTheRoadsEndGoesBackToItsPool()
    {
        Game.New();
        List<StreetElement> streets = GeneratorStatic.Instance.StreetElements;
        TrafficVehicle car = Game.PlaceTraffic(FastPoolTools.ID_TRAFFIC_VEHICLE_SPORTSCAR, streets.Count - 1);
        // The fast left lane takes it off the last piece quickly, after which it deactivates and
        // its follower is no longer initialized.
        car.trackFollower.SetLaneLeft();
        Assert.True(Game.Until(() => !car.gameObject.activeSelf, 300));
        Assert.False(car.trackFollower.initialized);
    }

    [Fact]
    public void DrivingThroughACoinPicksItUpAndCoinsLeftBehindGoWithTheirPiece()
    {
        Game.New();
        Game.Start();
        StreetElement street = GeneratorStatic.Instance.StreetElements[0];
        // One coin at +1 and one at -1 across the middle of the first piece; only the +1 coin is
        // expected to be hit.
        PickupCoin coin = PlaceCoin(street, 0.5f, 1f);
        PickupCoin left = PlaceCoin(street, 0.5f, -1f);
        PickupCoinModel model = coin.GetComponentInChildren<PickupCoinModel>();
        Assert.Equal("idle", model.animator.currentState);

        int picked = 0;
        // A local handler counts pickup events and is removed once the drive ends.
        EventManager.EhdlPickupCoin count = c => picked++;
        EventManager.EventPickupCoin += count;
        Game.Pedal(1f);
        Assert.True(Game.Until(() => picked > 0, 200));
        Game.Frames(60);
        Game.ReleasePedal();
        EventManager.EventPickupCoin -= count;

        Assert.Equal(1, picked);
        Assert.Equal(1, PlayerProfile.Instance.Coins);
        Assert.Equal("1", Game.Car.GetComponentInChildren<UIArmature>().labelCoins.text);
        Assert.False(coin.gameObject.activeSelf || model.gameObject.activeSelf);
        // A picked-up coin's model goes back under its pool's parent object.
        Assert.Equal("Pool [pickup_coin_model]", model.transform.parent.name);
        Assert.True(left.gameObject.activeSelf);

        GameController.Instance._OnButtonResetGame();
        // A reset hands the missed coin back with its piece.
        Assert.False(left.gameObject.activeSelf);
        Assert.Equal("Pool [pickup_coin]", left.transform.parent.name);
    }

    [Fact]
    public void ASpentCoinPlaysAndReturnsToItsPoolAfterASecond()
    {
        Game.New();
        Game.Car.coinFlipper.SpawnCoin();
        // SpawnCoin leaves exactly one model in the spend state, with no parent.
        PickupCoinModel spent = Object.FindObjectsOfType<PickupCoinModel>().Single(m => m.animator.currentState == "spend");
        Assert.Null(spent.transform.parent);
        // Still active after 55 frames and gone by 65, bracketing the one-second return.
        Game.Frames(55);
        Assert.True(spent.gameObject.activeSelf);
        Game.Frames(10);
        Assert.False(spent.gameObject.activeSelf);
    }

    [Fact]
    public void WhileEveryCoinModelIsOutNoCoinShowsOneOrCanBePickedUp()
    {
        Game.New();
        List<GameObject> models = new List<GameObject>();
        GameObject model;
        // Get with out returns false once the pool is empty, so this loop drains every coin model.
        while (ObjectPoolManager.Instance.Get("pickup_coin_model", out model))
            models.Add(model);
        PickupCoin coin = ObjectPoolManager.Instance.Get("pickup_coin").GetComponent<PickupCoin>();
        string output;
        try
        {
            // Captures log output while a coin goes idle and a coin is spawned with no model
            // available.
            output = Game.Output(() =>
            {
                coin.SetState(CoinState.Idle);
                Game.Car.coinFlipper.SpawnCoin();
                ObjectPoolManager.Instance.Return(coin.gameObject);
            });
        }
        finally
        {
            foreach (GameObject m in models)
                ObjectPoolManager.Instance.Return(m);
        }

        Assert.DoesNotContain("[error]", output);
        // Without a model, the coin's collider stays off and the coin ends inactive.
        Assert.False(coin.col.enabled);
        Assert.False(coin.gameObject.activeSelf);
    }

    [Fact]
    public void TheAmbientLightBlendsTowardTheSceneryAndHoldsInAPause()
    {
        Game.New();
        SceneController scene = SceneController.Instance;
        SceneSettings village = scene.sceneSettingsList.First(s => s.scenery == SceneryType.Village);
        RenderSettings.ambientSkyColor = Color.black;
        RenderSettings.ambientIntensity = 0f;
        // From black and zero, 60 frames of blending reach only 55 to 70 percent of the village
        // targets.
        scene.SetColorsForScenery(SceneryType.Village);
        Game.Frames(60);
        Color sky = RenderSettings.ambientSkyColor;
        Assert.InRange(sky.r / village.ambientSkyColor.r, 0.55f, 0.7f);
        Assert.InRange(RenderSettings.ambientIntensity / village.ambientIntensity, 0.55f, 0.7f);

        Game.Start();
        GameController.Instance._OnButtonPauseGame();
        sky = RenderSettings.ambientSkyColor;
        Game.Frames(30);
        // While paused, the ambient colour does not move at all.
        Assert.Equal(sky, RenderSettings.ambientSkyColor);
        GameController.Instance._OnButtonResumeGame();
        Game.Frames(1);
        Assert.NotEqual(sky, RenderSettings.ambientSkyColor);
    }

    [Fact]
    public void TheFirstTwoStagesAreForest()
    {
        Game.New();
        HashSet<SceneryType> early = new HashSet<SceneryType>();
        HashSet<SceneryType> later = new HashSet<SceneryType>();
        for (int i = 0; i < 30; i++)
        {
            // Stages 0 and 1 always give Forest, while stage 2 yields three different sceneries
            // over 30 tries.
            SceneController.Instance.SetRandomScenery(i % 2);
            early.Add(SceneController.Instance.Scenery);
            SceneController.Instance.SetRandomScenery(2);
            later.Add(SceneController.Instance.Scenery);
        }
        Assert.Equal(new[] { SceneryType.Forest }, early);
        Assert.Equal(3, later.Count);
    }

    private static List<string> Spawns(SceneryType pscenery, int pcount)
    {
        // Rerolls stage-2 scenery until it matches the requested one.
        while (SceneController.Instance.Scenery != pscenery)
            SceneController.Instance.SetRandomScenery(2);
        MethodInfo spawn = typeof(TrafficController).GetMethod("SpawnVehicle", BindingFlags.NonPublic | BindingFlags.Instance);
        List<TrafficVehicle> vehicles = TrafficController.Instance.trafficVehicles;
        List<string> names = new List<string>();
        for (int i = 0; i < pcount; i++)
        {
            spawn.Invoke(TrafficController.Instance, null);
            TrafficVehicle vehicle = vehicles[vehicles.Count - 1];
            names.Add(vehicle.name);
            // Each new vehicle is pushed 100 units ahead before the next spawn.
            vehicle.transform.position += Vector3.forward * 100f;
        }
        return names;
    }

    private static PickupCoin PlaceCoin(StreetElement pstreet, float pt, float plane)
    {
        // Placed at the given curve time, offset sideways by the lane value, and parented to the
        // piece.
        PickupCoin coin = ObjectPoolManager.Instance.Get("pickup_coin", pstreet.GetBezierPoint(pt) + Vector3.right * plane, Quaternion.identity, pstreet.transform).GetComponent<PickupCoin>();
        coin.SetState(CoinState.Idle);
        // Registering the coin with the piece's track element makes it leave with that piece.
        pstreet.TrackElement.AddCoin(coin);
        return coin;
    }
}
