/*
 * Builds challenges on the generated streets and steps the game to check them. An intersection the
 * car rolls through counts one eco-zone success. A railroad crossing runs its open, closed and
 * reopened cycle with a moving train and crashes a car driven into it. A crossing stops for good
 * once it is returned to its pool or its zone succeeds. Slow and Until step frames of 0.1 s, so
 * ten frames make one second of the crossing's cycle.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
    [Fact]
    public void AnIntersectionRolledThroughSucceeds()
    {
        Game.New();
        StreetElement street = GeneratorStatic.Instance.StreetElements[2];
        // The intersection goes on street 2, and its asset must sit at the street's Bezier
        // midpoint, t = 0.5.
        Challenge challenge = ChallengeController.CreateChallenge(ChallengeType.Intersection, street, street, 0.3f, 0.8f);
        street.TrackElement.challenge = challenge;
        ChallengeAsset intersection = challenge.GetComponentInChildren<ChallengeAsset>();
        Assert.StartsWith("Intersection 1L", intersection.name);
        Assert.Equal(street.GetBezierPoint(0.5f), intersection.transform.position);
        Assert.True(intersection.isEnabled);
        int successes = 0;
        // EventEcoZoneSuccess is static, so the handler comes off again before the asserts; if it
        // stayed on, it would count events raised later.
        EventManager.Ehdl onSuccess = () => successes++;
        EventManager.EventEcoZoneSuccess += onSuccess;

        // The car starts from rest at full pedal and shifts up once after 60 frames and again as
        // it passes z 44, 50 and 58. The pedal is then let go, so the car rolls on until the
        // intersection disables.
        Game.Start();
        Game.Pedal(1f);
        Game.Frames(60);
        Game.ShiftUp(1f);
        Game.Until(() => Game.Car.transform.position.z > 44f, 300);
        Game.ShiftUp(1f);
        Game.Until(() => Game.Car.transform.position.z > 50f, 100);
        Game.ShiftUp(1f);
        Game.Until(() => Game.Car.transform.position.z > 58f, 100);
        Game.ReleasePedal();
        Game.Until(() => !intersection.isEnabled, 100);
        EventManager.EventEcoZoneSuccess -= onSuccess;

        Assert.Equal(1, successes);
        Assert.False(intersection.isEnabled);
    }

    /// <summary>
    /// Frames of 0.1 s while the crossing runs its cycle: open 4 s, active 5 s (barrier closed from
    /// 1 s on, a train), then it opens again 1.5 s later.
    /// </summary>
    [Fact]
    public void ARailroadCrossingClosesSendsATrainOpensAgainAndCrashesACarRunningIntoIt()
    {
        Game.New();
        StreetElement street = GeneratorStatic.Instance.StreetElements[1];
        Challenge challenge = ChallengeController.CreateChallenge(ChallengeType.RailroadCrossing, street, street, 0.5f, 0.9f);
        street.TrackElement.challenge = challenge;
        RailroadCrossing crossing = challenge.GetComponentInChildren<RailroadCrossing>();
        Assert.Equal(street.GetBezierPoint(0.5f), crossing.transform.position);

        // 30 frames make 3 s, inside the 4 s open phase: the crossing is inactive, with no
        // obstacle and the barrier above 60°.
        Slow(30);
        Assert.False(crossing.isActive);
        Assert.False(crossing.playerObstacle.IsActive || crossing.trafficObstacle.IsActive);
        Assert.True(Angle(crossing) > 60f);
        Assert.True(Until(() => crossing.isActive, 20));
        // 20 frames of the active phase make 2 s, past its 1 s mark, so the barrier is below 5°,
        // both obstacles are on and exactly one signal is lit.
        Slow(20);
        Assert.True(crossing.playerObstacle.IsActive && crossing.trafficObstacle.IsActive);
        Assert.True(Angle(crossing) < 5f);
        Assert.Single(crossing.signalLights, l => l.activeSelf);
        // ToList fixes the pieces that are out now, locomotives first. If one 0.1 s frame moves
        // the first piece 2 units along x, it travels at 20 units per second.
        List<GameObject> train = InUse("railroad_locomotive").Concat(InUse("railroad_wagon")).Select(o => o.gameObject).ToList();
        Assert.True(train.Count >= 2);
        Vector3 position = train[0].transform.position;
        Slow(1);
        Assert.Equal(2f, (train[0].transform.position - position).x, 2);

        int crashes = 0;
        EventManager.Ehdl onCrash = () => crashes++;
        EventManager.EventCrash += onCrash;
        // The car is driven into the still active crossing: within 200 frames there must be one
        // crash and a game over, with the car stopped between z 32 and 36.
        Game.Start();
        Game.Pedal(1f);
        Game.Frames(60);
        Game.ShiftUp(1f);
        Assert.True(Game.Until(() => GameController.Instance.State == GameState.GameOver, 200));
        EventManager.EventCrash -= onCrash;
        Game.ReleasePedal();
        Assert.Equal(1, crashes);
        Assert.Equal(GameOverState.Crash, GameController.Instance.GameOverState);
        Assert.InRange(Game.Car.transform.position.z, 32f, 36f);

        // Once the crossing is inactive, 21 frames (2.1 s, past the 1.5 s delay) must raise the
        // barrier and clear both obstacles and all lights, and within 10 more frames every train
        // piece must be back in its pool.
        Assert.True(Until(() => !crossing.isActive, 30));
        Slow(21);
        Assert.False(crossing.playerObstacle.IsActive || crossing.trafficObstacle.IsActive);
        Assert.True(Angle(crossing) > 60f);
        Assert.All(crossing.signalLights, l => Assert.False(l.activeSelf));
        Assert.True(Until(() => !InUse("railroad_locomotive").Concat(InUse("railroad_wagon")).Any(), 10));
    }

    /// <summary>
    /// A crossing given back stops its cycle and its train; one that succeeded does not close again.
    /// </summary>
    [Fact]
    public void ACrossingEndsItsCycleWhenGivenBackOrWhenItsZoneSucceeds()
    {
        Game.New();
        List<StreetElement> streets = GeneratorStatic.Instance.StreetElements;
        Challenge given = ChallengeController.CreateChallenge(ChallengeType.RailroadCrossing, streets[1]);
        RailroadCrossing crossing = given.GetComponentInChildren<RailroadCrossing>();
        // 60 frames make 6 s, past the 4 s open phase, so the crossing is active with wagons out.
        Slow(60);
        Assert.True(crossing.isActive && InUse("railroad_wagon").Any());

        // ReturnToPool must end it all at once, with no frame stepped in between.
        given.ReturnToPool();
        Assert.False(crossing.gameObject.activeSelf || crossing.isActive || crossing.isEnabled);
        Assert.Empty(InUse("railroad_locomotive").Concat(InUse("railroad_wagon")));
        Object.Destroy(given.gameObject);

        Challenge succeeded = ChallengeController.CreateChallenge(ChallengeType.RailroadCrossing, streets[2]);
        streets[2].TrackElement.challenge = succeeded;
        RailroadCrossing other = succeeded.GetComponentInChildren<RailroadCrossing>();
        Assert.True(other.isEnabled && !other.isActive);
        EcoZoneStatic zone = streets[2].TrackElement.ecoZoneStatic;
        // Moving the zone from Active to Success disables the crossing at once, and 100 frames (10
        // s, more than twice the open phase) must still neither activate it nor send a train.
        zone.SetState(EcoZoneState.Active);
        zone.SetState(EcoZoneState.Success);
        Assert.False(other.isEnabled);
        Slow(100);
        Assert.False(other.isActive);
        Assert.Empty(InUse("railroad_locomotive"));
        Assert.All(other.signalLights, l => Assert.False(l.activeSelf));
    }

    private static void Slow(int pframes)
    {
        for (int i = 0; i < pframes; i++)
            Engine.Frame(0.1f);
    }

    /// <summary>
    /// The condition is tested before every frame, and the loop stops after pmaxFrames. The
    /// condition's last value is returned, so a condition already true steps no frame and false
    /// means the wait ran out.
    /// </summary>
    private static bool Until(System.Func<bool> pcondition, int pmaxFrames)
    {
        for (int i = 0; i < pmaxFrames && !pcondition(); i++)
            Engine.Frame(0.1f);
        return pcondition();
    }

    /// <summary>
    /// How far the barrier is raised, in degrees.
    /// </summary>
    private static float Angle(RailroadCrossing pcrossing)
    {
        // This is the angle between the barrier's turned local x axis and the plain x axis: 0 when
        // the barrier lies flat, 90 after a quarter turn about z.
        return Vector3.Angle(pcrossing.barrier.localRotation * Vector3.right, Vector3.right);
    }

    private static IEnumerable<ObjectPoolObject> InUse(string pkey)
    {
        // Where is deferred, so each enumeration reads the pool anew, and callers that need a
        // fixed set take ToList.
        return ObjectPoolManager.Instance.objectPools[pkey].objects.Where(o => o.inUse);
    }
}
