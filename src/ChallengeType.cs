/// <summary>
/// Kinds of road challenge, with Undefined as the default value.
/// </summary>
public enum ChallengeType
{
    Undefined,
    Intersection,
    RailroadCrossing
}
