using UnityEngine;
using System.Collections.Generic;

public class StreetElement : MonoBehaviour
{
    private BezierCurve bezier;
    private TrackElementStatic trackElement;
    private List<EcoZoneMesh> ecoZones = new List<EcoZoneMesh>();

    public BezierCurve Bezier
    {
        get
        {
            if (bezier == null) bezier = GetComponent<BezierCurve>();
            return bezier;
        }
    }

    public TrackElementStatic TrackElement
    {
        get
        {
            if (trackElement == null) trackElement = GetComponent<TrackElementStatic>();
            return trackElement;
        }
    }

    /// <summary>
    /// Eco zone meshes drawn on this street; they go when the street goes back to its pool.
    /// </summary>
    public List<EcoZoneMesh> EcoZones
    {
        get { return ecoZones; }
    }

    public Vector3 GetBezierPoint(float pt)
    {
        return Bezier.GetPoint(pt);
    }

    /// <summary>
    /// The zones are hidden at once, since Destroy only acts at the end of the frame and a pooled
    /// street may be placed again before then.
    /// </summary>
    public void OnPoolReturn()
    {
        foreach (EcoZoneMesh ecoZone in ecoZones)
        {
            ecoZone.gameObject.SetActive(false);
            Destroy(ecoZone.gameObject);
        }
        ecoZones.Clear();
    }
}
