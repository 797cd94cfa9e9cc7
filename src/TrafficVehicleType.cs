/// <summary>
/// Traffic vehicle kinds, from Smart to Wagon.
/// </summary>
public enum TrafficVehicleType
{
    Undefined,
    Smart,
    Sportscar,
    Tractor,
    Van,
    Wagon
}
