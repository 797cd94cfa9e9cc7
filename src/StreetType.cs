/// <summary>
/// Street piece kinds: straights, slope transitions, slopes and ninety-degree turns.
/// </summary>
public enum StreetType
{
    Undefined,
    _10,
    _10_Slope_Up_Transition,
    _10_Slope_Up,
    _10_Slope_Down_Transition,
    _10_Slope_Down,
    _20,
    _20_90_Left,
    _20_90_Right,
    _30_90_Left,
    _30_90_Right,
    _40
}
