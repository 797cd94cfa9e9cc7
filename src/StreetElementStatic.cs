/// <summary>
/// The pooled street piece; its root also holds BezierCurve and TrackElementStatic.
/// </summary>
public class StreetElementStatic : StreetElement
{
}
