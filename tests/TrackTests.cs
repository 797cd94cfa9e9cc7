/*
 * Drives the game through the Game test helper and checks the street generator from outside. It
 * checks that the car keeps to the curve of its current piece and that the seven-piece window
 * slides forward, handing old pieces back to the object pool. It also checks that stages change at
 * transition terrains with matching scenery, terrain and content, and that a pooled power-up keeps
 * its new owner. Every test begins with Game.New before reading GeneratorStatic.Instance, and
 * InUse counts checked-out pool objects by key prefix.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests
{
    [Fact]
    public void TheCarFollowsTheStreetWhilePiecesAreLaidAheadAndGivenBackBehind()
    {
        Game.New();
        // The first piece sits at the origin and its curve leaves heading along +z, which the
        // later z checks rely on.
        GeneratorStatic generator = GeneratorStatic.Instance;
        StreetElement first = generator.StreetElements[0];
        Assert.Equal(Vector3.zero, first.transform.position);
        Assert.Equal(Vector3.forward, first.Bezier.GetDirection(0f));

        Game.Start();
        Assert.Same(first, Game.Car.TrackFollower.CurrentStreetElement);
        Game.Pedal(1f);
        // Pedal, then two up-shifts 60 frames apart, so the car is moving well before the eight
        // sampled checks.
        Game.Frames(60);
        Game.ShiftUp(1f);
        Game.Frames(60);
        Game.ShiftUp(1f);
        for (int i = 0; i < 8; i++)
        {
            Game.Frames(30);
            TrackFollower follower = Game.Car.TrackFollower;
            Vector3 curve = follower.CurrentStreetElement.GetBezierPoint(follower.BezierTime);
            Vector3 car = Game.Car.transform.position;
            // Only the horizontal distance to the curve point at the follower's BezierTime is
            // measured, so height differences do not count; about one unit means the car holds a
            // lane beside the centre line.
            Assert.InRange(new Vector2(car.x - curve.x, car.z - curve.z).magnitude, 0.95f, 1.05f);
        }
        Game.ReleasePedal();

        Assert.InRange(PlayerProfile.Instance.DistanceCurrent, 80, 200);
        List<StreetElement> streets = generator.StreetElements;
        // After the drive the car is on index 1 of seven pieces, so one piece trails it and five
        // lie ahead.
        Assert.Equal(1, streets.IndexOf(Game.Car.TrackFollower.CurrentStreetElement));
        Assert.Equal(7, streets.Count);
        // The original first piece has been given back, so index 0 now lies at least 60 units
        // forward.
        Assert.True(streets[0].transform.position.z >= 60f);
        for (int i = 1; i < streets.Count; i++)
            Assert.Equal(streets[i - 1].GetBezierPoint(1f), streets[i].transform.position);

        // a reset gives every piece back and lays a fresh track from the origin
        GameController.Instance._OnButtonResetGame();
        Assert.Equal(Vector3.zero, generator.StreetElements[0].transform.position);
        Assert.Equal(6, InUse("street_"));
        Assert.Equal(6, InUse("terrain_"));
        Assert.Equal(0, generator.Stage);
        Game.Start();
        Assert.Same(generator.StreetElements[0], Game.Car.TrackFollower.CurrentStreetElement);
    }

    /// <summary>
    /// Walks the player piece by piece along 600 pieces, as TrackFollowerPlayer does at the end of
    /// each curve.
    /// </summary>
    [Fact]
    public void StagesOpenAndCloseWithTransitionsAndCarryTheirTerrainsAndContent()
    {
        Game.New();
        GeneratorStatic generator = GeneratorStatic.Instance;
        TrackFollower follower = Game.Car.TrackFollower;
        StreetElement street = generator.StreetElements[0];
        TrackElementStatic last = street.TrackElement;
        HashSet<SceneryType> sceneries = new HashSet<SceneryType>();
        HashSet<System.Type> zones = new HashSet<System.Type>();
        int stage = 0, coins = 0, powerUps = 0;
        // The follower is walked by hand; clearing initialized before each Init lets it move onto
        // the next piece.
        follower.Init(street);
        for (int i = 0; i < 600; i++)
        {
            street = generator.GetNextStreetElement(street);
            follower.initialized = false;
            follower.Init(street);
            // Extending after every step keeps the current piece at index 1 and the count at
            // seven, as asserted below.
            generator.ExtendTrack(true, true);
            TrackElementStatic track = street.TrackElement;

            Assert.Equal(1, generator.StreetElements.IndexOf(street));
            Assert.Equal(7, generator.StreetElements.Count);
            // No piece may head backward; the small tolerance allows a curve that turns exactly
            // sideways.
            Assert.True(street.Bezier.GetDirection(0f).z > -0.01f);
            // A stage change must step the stage by exactly one, from a Transition_Out piece to a
            // Transition_In piece, and never join two bridges.
            if (generator.Stage != stage)
            {
                Assert.False(last.scenery == SceneryType.Bridge && track.scenery == SceneryType.Bridge);
                Assert.Equal(++stage, generator.Stage);
                Assert.Equal(TerrainType.Transition_Out, last.terrainType);
                Assert.Equal(TerrainType.Transition_In, track.terrainType);
            }
            else
            {
                Assert.Equal(last.scenery, track.scenery);
            }
            // Gas stations appear in stages 3, 7, 11 and so on, and in no other stage.
            Assert.Equal(stage % 4 == 3, track.scenery == SceneryType.GasStation);
            // The terrain name is lowercased with underscores and spaces stripped, then must
            // contain the scenery name and the street name with its first seven characters and
            // everything from the parenthesis cut off.
            string terrain = track.terrainElementStatic.name.ToLower().Replace("_", "").Replace(" ", "");
            Assert.Contains(track.scenery.ToString().ToLower(), terrain);
            Assert.Contains(street.name.Substring(7, street.name.IndexOf('(') - 7).Replace("_", ""), terrain);
            bool ownRoad = track.scenery == SceneryType.GasStation || track.scenery == SceneryType.Bridge;
            // Gas stations and bridges hide the street's own Model renderer.
            Assert.Equal(!ownRoad, street.transform.Find("Model").GetComponent<Renderer>().enabled);
            Assert.Equal(track.terrainType == TerrainType.Intersection ? typeof(ChallengeIntersection) : track.terrainType == TerrainType.Railway ? typeof(ChallengeRailroadCrossing) : null,
                track.challenge == null ? null : track.challenge.GetType());
            // Challenge pieces carry a plain EcoZoneStatic, and gas-station pieces without a
            // terrain type carry the gas-station variant.
            if (track.challenge != null || (track.scenery == SceneryType.GasStation && track.terrainType == TerrainType.Undefined))
                Assert.IsType(track.challenge != null ? typeof(EcoZoneStatic) : typeof(EcoZoneStaticGasStation), track.ecoZoneStatic);
            if (track.streetType == StreetType._10_Slope_Up)
                Assert.IsType<EcoZoneDriveThroughSlope>(track.ecoZone);
            if (track.ecoZone != null)
                zones.Add(track.ecoZone.GetType());
            sceneries.Add(track.scenery);
            // No two held pieces may share an eco zone, and every held zone must be active.
            List<EcoZoneStatic> held = generator.StreetElements.Select(s => s.TrackElement.ecoZoneStatic).Where(z => z != null).ToList();
            Assert.Equal(held.Count, held.Distinct().Count());
            Assert.All(held, z => Assert.True(z.gameObject.activeSelf));
            // The prefix "pickup_coin" also matches "pickup_coin_model", so models are subtracted
            // to count only coins.
            coins = Mathf.Max(coins, InUse("pickup_coin") - InUse("pickup_coin_model"));
            powerUps = Mathf.Max(powerUps, InUse("power_up"));
            last = track;
        }
        Assert.True(stage >= 8);
        Assert.Contains(SceneryType.GasStation, sceneries);
        Assert.True(sceneries.Count >= 3);
        Assert.Contains(typeof(EcoZoneDriveThroughGeneric), zones);
        Assert.True(coins >= 5 && powerUps > 0);
    }

    /// <summary>
    /// The power-up hangs under its street piece, which gives it back
    /// only while it is still its own.
    /// </summary>
    [Fact]
    public void APickedUpPowerUpIsNotTakenFromTheLaterPieceThatReusesIt()
    {
        Game.New();
        List<StreetElement> streets = GeneratorStatic.Instance.StreetElements;
        TrackElementStatic track = streets[1].TrackElement;
        // Taken from the pool under piece 1 and registered with its track element.
        GameObject powerUp = ObjectPoolManager.Instance.Get("power_up", new Vector3(1f, 0f, 30f), Quaternion.identity, streets[1].transform);
        track.AddPowerUp(powerUp);

        Game.Start();
        Game.Pedal(1f);
        Game.Frames(60);
        Game.ShiftUp(1f);
        Assert.True(Game.Until(() => !powerUp.activeSelf, 200));
        // With the pool holding one free power-up, the same object comes back, now under piece 5.
        GameObject again = ObjectPoolManager.Instance.Get("power_up", new Vector3(1f, 0f, 150f), Quaternion.identity, streets[5].transform);
        Assert.Same(powerUp, again);
        // Drive until piece 0 has moved at least 60 units ahead, meaning the power-up's first
        // piece was given back.
        Assert.True(Game.Until(() => streets[0].transform.position.z >= 60f, 300));
        Game.ReleasePedal();

        // That give-back left the reused power-up active at its new place.
        Assert.True(again.activeSelf);
        Assert.Equal(new Vector3(1f, 0f, 150f), again.transform.position);
        ObjectPoolManager.Instance.Return(again);
    }

    private static int InUse(string pprefix)
    {
        // Sums in-use objects across every pool whose key starts with the prefix.
        return ObjectPoolManager.Instance.objectPools.Where(p => p.Key.StartsWith(pprefix)).Sum(p => p.Value.objects.Count(o => o.inUse));
    }
}
