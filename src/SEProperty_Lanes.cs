/// <summary>
/// Single-member enum; its only value, _2, is numerically zero.
/// </summary>
public enum SEProperty_Lanes
{
    _2
}
