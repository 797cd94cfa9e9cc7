using UnityEngine;

/// <summary>
/// Cubic curve of a street piece. The points are in the piece's local space, so the curve moves
/// with the pooled piece.
/// </summary>
public class BezierCurve : MonoBehaviour
{
    public Vector3[] points = new Vector3[4];

    /// <summary>
    /// World length, summed over 20 straight steps.
    /// </summary>
    public float length
    {
        get
        {
            float _length = 0;
            Vector3 _last = GetPoint(0);
            for (int i = 1; i <= 20; i++)
            {
                Vector3 _point = GetPoint(i / 20f);
                _length += Vector3.Distance(_last, _point);
                _last = _point;
            }
            return _length;
        }
    }

    public Vector3 GetPoint(float pt)
    {
        pt = Mathf.Clamp01(pt);
        float u = 1f - pt;
        Vector3 _point = u * u * u * points[0] + 3f * u * u * pt * points[1] + 3f * u * pt * pt * points[2] + pt * pt * pt * points[3];
        return transform.TransformPoint(_point);
    }

    public Vector3 GetDirection(float pt)
    {
        pt = Mathf.Clamp01(pt);
        float u = 1f - pt;
        Vector3 _tangent = 3f * u * u * (points[1] - points[0]) + 6f * u * pt * (points[2] - points[1]) + 3f * pt * pt * (points[3] - points[2]);
        return transform.TransformDirection(_tangent).normalized;
    }
}
