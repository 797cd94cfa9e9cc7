/*
 * Drives a freshly generated game through eco zones and gas stations with scripted pedal, gear and
 * frame steps, then reads zone states, marker looks, pool flags and the EventManager events the
 * zones raise. Static zones come from the public CreateEcoZoneStatic, while mesh zones come from
 * the private CreateEcoZoneMesh through reflection in Mesh. Count and the gas station test attach
 * local handlers and always detach them again, so events from one test are never counted in
 * another. Each test starts with Game.New, so no zone or pool state carries over.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EcoZoneTests
{
    /// <summary>
    /// A static and a mesh zone side by side are driven through on throttle, two more are rolled
    /// through; the first piece's zone goes back to its pool with the piece.
    /// </summary>
    [Fact]
    public void ZonesRolledThroughSucceedAndZonesDrivenThroughOnThrottleFail()
    {
        Game.New();
        // The tests index streets 1 to 3, so Game.New must leave at least four street elements.
        List<StreetElement> streets = GeneratorStatic.Instance.StreetElements;
        // A static zone and a mesh zone share the span 0.5 to 0.9 of street 1, and both are
        // crossed with the pedal down.
        EcoZoneStatic throttled = GeneratorStatic.Instance.CreateEcoZoneStatic(streets[1], 0.5f, 0.9f, "eco_zone_static");
        EcoZone throttledMesh = Mesh(streets[1], 0.5f, 0.9f, false);
        EcoZoneStatic rolled = GeneratorStatic.Instance.CreateEcoZoneStatic(streets[2], 0.3f, 0.8f, "eco_zone_static");
        EcoZone rolledMesh = Mesh(streets[2], 0.3f, 0.8f, false);
        StreetElement fourth = streets[3];
        // Creating a static zone registers it on its street's TrackElement.
        Assert.Same(throttled, streets[1].TrackElement.ecoZoneStatic);
        // The markers are collected now because the zone later goes back to its pool, and the same
        // objects are checked there.
        EcoZoneStaticElement[] markers = throttled.GetComponentsInChildren<EcoZoneStaticElement>();
        Assert.Equal(2, markers.Length);
        // The exit sits on the street's Bezier curve at the zone's end parameter 0.8.
        Assert.Equal(streets[2].GetBezierPoint(0.8f), rolled.GetComponentInChildren<EcoZoneStaticExit>().transform.position);

        int[] counts = Count(() =>
        {
            Game.Start();
            Game.Pedal(1f);
            Game.Frames(30);
            // Thirty frames on the pedal already turn the first marker to the zone's red.
            Assert.Equal(throttled.colorRed, markers[0].mat.color);
            Game.Frames(30);
            Game.ShiftUp(1f);
            // Until gives false when the condition is not met within the frame limit, so a stalled
            // car fails here instead of hanging.
            Assert.True(Game.Until(() => Game.Car.transform.position.z > 44f, 300));
            Assert.Equal(EcoZoneState.Inactive, throttled.State);
            Assert.Equal(EcoZoneState.Inactive, throttledMesh.State);
            // A failed mesh zone aims at red with zero alpha.
            Assert.Equal(new Color(1f, 0f, 0f, 0f), throttledMesh.targetColor);
            Game.ShiftUp(1f);
            Game.Until(() => Game.Car.transform.position.z > 50f, 100);
            Game.ShiftUp(1f);
            Game.Until(() => Game.Car.transform.position.z > 58f, 100);
            // Failure sinks every marker below a local y of -0.2, blackens it and disables its
            // collider.
            Assert.All(markers, m => Assert.True(m.model.transform.localPosition.y < -0.2f && m.mat.color == throttled.colorBlack && !m.col.enabled));
            // The pedal is released before streets 2's zones, so the car rolls through them.
            Game.ReleasePedal();
            Assert.True(Game.Until(() => rolled.State == EcoZoneState.Inactive && rolledMesh.State == EcoZoneState.Inactive, 200));
        });
        // This runs outside Count, so its frames add no events.
        Assert.True(Game.Until(() => Game.Car.TrackFollower.CurrentStreetElement == fourth, 100));

        // There are four begins for four zones, two successes from the rolled pair and two
        // failures from the throttled pair.
        Assert.Equal(new[] { 4, 2, 2 }, counts);
        Assert.Equal(EcoZoneState.Inactive, rolled.State);
        Assert.Equal(new Color(1f, 1f, 1f, 0f), rolledMesh.targetColor);
        Assert.All(rolled.GetComponentsInChildren<EcoZoneStaticElement>(), m => Assert.True(m.model.transform.localPosition.y < -0.2f && m.mat.color == Color.white && !m.col.enabled));
        // the first two pieces went back: the zone is Idle again, its markers are in their pools
        Assert.False(throttled.gameObject.activeSelf);
        Assert.Equal(EcoZoneState.Idle, throttled.State);
        Assert.All(markers, m => Assert.False(m.GetComponent<ObjectPoolObject>().inUse));
        // The mesh zone is destroyed rather than pooled, and Unity's overloaded == reports a
        // destroyed object as null.
        Assert.True(throttledMesh == null);
    }

    [Fact]
    public void ASlopeZoneLetsThrottlePassOnlyAtOptimalRevs()
    {
        Game.New();
        List<StreetElement> streets = GeneratorStatic.Instance.StreetElements;
        // Both zones are slope mesh zones. The first is reached at high revs and the second at
        // optimal revs.
        EcoZone highRevs = Mesh(streets[1], 0.5f, 0.9f, true);
        EcoZone optimal = Mesh(streets[2], 0.15f, 0.5f, true);

        int[] counts = Count(() =>
        {
            Game.Start();
            Game.Pedal(1f);
            Game.Frames(60);
            Game.ShiftUp(1f);
            Assert.True(Game.Until(() => highRevs.State == EcoZoneState.Inactive, 300));
            // The engine is pinned at 7000 rpm when the first zone ends.
            Assert.Equal(7000, Game.Car.Engine.Rpm);
            Game.ShiftUp(0.66f);
            Assert.True(Game.Until(() => optimal.State == EcoZoneState.Inactive, 200));
            Assert.True(Game.Car.ThrottleDown && Game.Car.Engine.HasOptimalRpm());
            Game.ReleasePedal();
        });

        // There are two begins, one success and one failure. The success is the zone passed on
        // throttle at optimal rpm.
        Assert.Equal(new[] { 2, 1, 1 }, counts);
    }

    /// <summary>
    /// Two gas stations on one piece (the piece gives back the second): the first ends when the
    /// tank is full, the second when the coins are gone.
    /// </summary>
    [Fact]
    public void AGasStationTurnsCoinsIntoFuelUntilTheTankIsFullOrTheCoinsAreGone()
    {
        Game.New();
        StreetElement street = GeneratorStatic.Instance.StreetElements[2];
        // Both stations lie on street 2, from 0 to 0.3 and from 0.45 to 1, with a gap between
        // them.
        EcoZoneStatic full = GeneratorStatic.Instance.CreateEcoZoneStatic(street, 0f, 0.3f, "eco_zone_static_gas_station");
        EcoZoneStatic empty = GeneratorStatic.Instance.CreateEcoZoneStatic(street, 0.45f, 1f, "eco_zone_static_gas_station");
        int done = 0;
        // The handler is kept in a variable so it can be detached after the drive.
        EventManager.Ehdl onDone = () => done++;
        EventManager.EventRefuelDone += onDone;

        string output = Game.Output(() =>
        {
            Game.Start();
            // Ten coin pickups give the profile 10 coins to spend at the stations.
            for (int i = 0; i < 10; i++)
                ObjectPoolManager.Instance.Get("pickup_coin").GetComponent<PickupCoin>().OnPickup();
            Game.Pedal(1f);
            Game.Frames(60);
            Game.ShiftUp(1f);
            Game.Frames(60);
            Game.ShiftUp(1f);
            Assert.True(Game.Until(() => Game.Car.transform.position.z > 52f, 200));
            // Fuel is set to 92 just before the first station, so filling it up costs only two
            // coins and leaves 8.
            Game.Car.Fuel = 92f;
            Game.ReleasePedal();
            Assert.True(Game.Until(() => full.State == EcoZoneState.Inactive, 100));
            Assert.True(Game.Car.transform.position.z < 63f && Game.Car.FuelFull());
            Assert.Equal(8, PlayerProfile.Instance.Coins);
            Assert.True(done > 0);
            // With fuel dropped to 50, the eight remaining coins run out before the tank is full,
            // which leaves it at 88 to 90.
            Game.Car.Fuel = 50f;
            Assert.True(Game.Until(() => empty.State == EcoZoneState.Inactive, 200));
        });
        EventManager.EventRefuelDone -= onDone;
        full.ReturnToPool();

        Assert.Equal(0, PlayerProfile.Instance.Coins);
        Assert.InRange(Game.Car.Fuel, 88f, 90f);
        Assert.Contains("[sound] refuel", output);
        // Each spent coin plays spend_coin once. Splitting on the text gives one more piece than
        // there are occurrences, so ten pieces minus one means ten coins were spent over both
        // stations.
        Assert.Equal(10, output.Split("[sound] spend_coin").Length - 1);
    }

    /// <summary>
    /// Returns a mesh zone from the private CreateEcoZoneMesh. The argument order street, start,
    /// end, slope must match that method, and a renamed method makes GetMethod return null so
    /// Invoke throws.
    /// </summary>
    private static EcoZone Mesh(StreetElement pstreet, float pstart, float pend, bool pslope)
    {
        MethodInfo create = typeof(GeneratorStatic).GetMethod("CreateEcoZoneMesh", BindingFlags.NonPublic | BindingFlags.Instance);
        return (EcoZone)create.Invoke(GeneratorStatic.Instance, new object[] { pstreet, pstart, pend, pslope });
    }

    /// <summary>
    /// How often EcoZoneBegin, EcoZoneSuccess and EcoZoneFailure are raised while paction runs.
    /// </summary>
    private static int[] Count(System.Action paction)
    {
        // Index 0 counts begins, 1 successes and 2 failures.
        int[] counts = new int[3];
        EventManager.Ehdl begin = () => counts[0]++, success = () => counts[1]++, failure = () => counts[2]++;
        EventManager.EventEcoZoneBegin += begin;
        EventManager.EventEcoZoneSuccess += success;
        EventManager.EventEcoZoneFailure += failure;
        // The finally detaches the counters even when an assertion inside paction throws.
        try
        {
            paction();
        }
        finally
        {
            EventManager.EventEcoZoneBegin -= begin;
            EventManager.EventEcoZoneSuccess -= success;
            EventManager.EventEcoZoneFailure -= failure;
        }
        return counts;
    }
}
