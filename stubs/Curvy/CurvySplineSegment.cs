// Stand-in for Curvy splines: a control point of a CurvySpline (a child object of the spline), written from the scripts' calls.
using UnityEngine;

public class CurvySplineSegment : MonoBehaviour
{
    public Vector3 Position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public Transform Transform
    {
        get { return transform; }
    }
}
