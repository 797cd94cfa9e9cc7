/// <summary>
/// Collider sides of a traffic vehicle: front, rear, left, right.
/// </summary>
public enum TrafficVehicleColliderType
{
    Undefined,
    Front,
    Rear,
    Left,
    Right
}
