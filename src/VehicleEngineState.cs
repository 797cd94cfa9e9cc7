/// <summary>
/// Engine states: undefined, running, stalling or dead.
/// </summary>
public enum VehicleEngineState
{
    Undefined,
    Running,
    Stalling,
    Dead
}
