/// <summary>
/// States an eco zone can be in. Undefined is the default value.
/// </summary>
public enum EcoZoneState
{
    Undefined,
    Idle,
    Active,
    Evaluate,
    Success,
    Failure,
    Inactive
}
