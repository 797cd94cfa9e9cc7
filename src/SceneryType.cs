/// <summary>
/// Scenery kinds, from gas station and city to mountains and bridge.
/// </summary>
public enum SceneryType
{
    Undefined,
    GasStation,
    City,
    Village,
    Country,
    Forest,
    Mountains,
    Bridge
}
