// Stand-in for the Curvy spline asset's CurvySpline and CurvySplineSegment (a Unity asset on no
// registry): a spline is its control points, each a child object with a CurvySplineSegment.
using System.Collections.Generic;
using UnityEngine;

public class CurvySpline : MonoBehaviour
{
    readonly List<CurvySplineSegment> points = new List<CurvySplineSegment>();

    /// <summary>The length of the line through the control points, as of the last Refresh.</summary>
    public float Length { get; private set; }

    /// <summary>Adds a control point at the end of the spline.</summary>
    public CurvySplineSegment Add()
    {
        var go = new GameObject("CP" + points.Count.ToString("D4"));
        go.transform.SetParent(transform, false);
        var segment = go.AddComponent<CurvySplineSegment>();
        points.Add(segment);
        return segment;
    }

    public void Refresh()
    {
        Length = 0;
        for (int i = 1; i < points.Count; i++)
        {
            Vector3 d = points[i].transform.position - points[i - 1].transform.position;
            Length += (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }
}

public class CurvySplineSegment : MonoBehaviour
{
}
