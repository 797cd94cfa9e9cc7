/// <summary>
/// The trigger moment an eco zone reacts to: enter, stay or exit.
/// </summary>
public enum EcoZoneTriggerType
{
    Undefined,
    OnEnter,
    OnStay,
    OnExit
}
