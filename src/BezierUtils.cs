/*
 * Returns the point at pt on a BezierCurve by passing the call on.
 */
using UnityEngine;

public static class BezierUtils
{
    public static Vector3 GetPoint(float pt, BezierCurve pcurve)
    {
        return pcurve.GetPoint(pt);
    }
}
