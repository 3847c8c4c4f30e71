// Stand-in for Curvy splines: a polyline through the control points, written from the scripts' calls.
using System.Collections.Generic;
using UnityEngine;

public class CurvySpline : MonoBehaviour
{
    /// <summary>
    /// AutoRefresh and the two flags after it are read nowhere in this stub. Nothing refreshes by
    /// itself, and Length changes only on RefreshImmediately or on an Add or Delete that asks for a
    /// refresh. In Curvy, AutoRefresh makes the spline refresh itself when its control points
    /// change.
    /// </summary>
    public bool AutoRefresh = true;
    public bool AutoRefreshLength = true;
    public bool AutoRefreshOrientation = true;
    [SerializeField] float length;

    // As of the last RefreshImmediately; the geometry itself always follows the control points' current positions.
    public float Length
    {
        get { return length; }
    }

    // The children that carry a CurvySplineSegment, in sibling order.
    public List<CurvySplineSegment> ControlPoints
    {
        get
        {
            List<CurvySplineSegment> points = new List<CurvySplineSegment>();
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                CurvySplineSegment point = child ? child.GetComponent<CurvySplineSegment>() : null;
                if (point)
                {
                    points.Add(point);
                }
            }
            return points;
        }
    }

    public int ControlPointCount
    {
        get { return ControlPoints.Count; }
    }

    public CurvySplineSegment FirstVisibleControlPoint
    {
        get
        {
            List<CurvySplineSegment> points = ControlPoints;
            return points.Count > 0 ? points[0] : null;
        }
    }

    public CurvySplineSegment LastVisibleControlPoint
    {
        get
        {
            List<CurvySplineSegment> points = ControlPoints;
            return points.Count > 0 ? points[points.Count - 1] : null;
        }
    }

    public void RefreshImmediately()
    {
        length = Measure(Points());
    }

    // A new control point right after insertAfter (at the end when it is null), at its position and rotation.
    public CurvySplineSegment Add(CurvySplineSegment insertAfter, bool refresh)
    {
        GameObject go = new GameObject("ControlPoint");
        go.transform.SetParent(transform, false);
        CurvySplineSegment point = go.AddComponent<CurvySplineSegment>();
        if (insertAfter)
        {
            go.transform.position = insertAfter.transform.position;
            go.transform.rotation = insertAfter.transform.rotation;
            go.transform.SetSiblingIndex(insertAfter.transform.GetSiblingIndex() + 1);
        }
        if (refresh)
        {
            RefreshImmediately();
        }
        return point;
    }

    public void Delete(CurvySplineSegment controlPoint, bool refresh)
    {
        if (controlPoint)
        {
            DestroyImmediate(controlPoint.gameObject);
        }
        if (refresh)
        {
            RefreshImmediately();
        }
    }

    public Vector3 InterpolateByDistance(float distance)
    {
        List<Vector3> points = Points();
        if (points.Count == 0)
        {
            return transform.position;
        }
        int segment = FindSegment(points, ref distance);
        if (segment < 0)
        {
            return points[0];
        }
        Vector3 a = points[segment];
        Vector3 b = points[segment + 1];
        return Vector3.Lerp(a, b, distance / Vector3.Distance(a, b));
    }

    // TF = distance / Length, clamped to [0, 1].
    public float DistanceToTF(float distance)
    {
        return length > 0 ? Mathf.Clamp01(distance / length) : 0;
    }

    public Quaternion GetOrientationFast(float tf)
    {
        List<Vector3> points = Points();
        float distance = Mathf.Clamp01(tf) * length;
        int segment = FindSegment(points, ref distance);
        if (segment < 0)
        {
            return Quaternion.identity;
        }
        return Quaternion.LookRotation(points[segment + 1] - points[segment], Vector3.up);
    }

    List<Vector3> Points()
    {
        List<Vector3> points = new List<Vector3>();
        foreach (CurvySplineSegment point in ControlPoints)
        {
            points.Add(point.transform.position);
        }
        return points;
    }

    static float Measure(List<Vector3> points)
    {
        float total = 0;
        for (int i = 0; i + 1 < points.Count; i++)
        {
            total += Vector3.Distance(points[i], points[i + 1]);
        }
        return total;
    }

    // The index of the non-empty segment holding distance (clamped to the ends), with distance made relative to its start; -1 if there is none.
    static int FindSegment(List<Vector3> points, ref float distance)
    {
        int last = -1;
        float start = 0;
        distance = Mathf.Max(distance, 0);
        for (int i = 0; i + 1 < points.Count; i++)
        {
            float segmentLength = Vector3.Distance(points[i], points[i + 1]);
            if (segmentLength <= 0)
            {
                continue;
            }
            if (distance <= start + segmentLength)
            {
                distance -= start;
                return i;
            }
            last = i;
            start += segmentLength;
        }
        if (last >= 0)
        {
            distance = Vector3.Distance(points[last], points[last + 1]);
        }
        return last;
    }
}
