/// <summary>
/// Touch input kinds: pedals or steer.
/// </summary>
public enum TouchType
{
    Undefined,
    Pedals,
    Steer
}
