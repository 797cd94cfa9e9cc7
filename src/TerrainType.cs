/// <summary>
/// Terrain kinds: transitions in and out, intersection and railway.
/// </summary>
public enum TerrainType
{
    Undefined,
    Transition_In,
    Transition_Out,
    Intersection,
    Railway
}
