/*
 * Lays out a spline's control points evenly along a circular arc of radius radiu spanning degree
 * degrees about the local up axis, run from the context menu. A pivot placed at radiu along x
 * carries a child marker at the arc's start. Rotating the pivot swings that marker round the arc,
 * and each control point copies the marker's world pose.
 */
using UnityEngine;

public class BuoyCornerControl : MonoBehaviour {
    public CurvySpline targetCurvySpline;
    public float radiu;
    public float degree;
    public Transform rotationRoot;
    public Transform pointTargetTransform;
	
	// Use this for initialization
	void Start () {
	
	}

    
	// Update is called once per frame
	void Update () {
	
	}

    [ContextMenu("ResetBuoyCorner")]
    public void ResetBuoyCorner() 
    {

        rotationRoot.localPosition =Vector3.right * radiu;
        rotationRoot.localRotation = Quaternion.identity;
        // Reparenting is permanent, so the marker stays a child of rotationRoot afterwards.
        pointTargetTransform.parent = rotationRoot;
        pointTargetTransform.localRotation = Quaternion.identity;
        pointTargetTransform.localPosition = -Vector3.right * radiu;
        
        targetCurvySpline.RefreshImmediately();

        for(int i=0;i<targetCurvySpline.ControlPointCount;i++)
        {
            // Angles step by degree/(count-1): 90 degrees with 4 points gives 0, 30, 60 and 90.
            // Max(...,1) avoids dividing by zero when there is one point.
            rotationRoot.localRotation = Quaternion.Euler(Vector3.up * degree/Mathf.Max(targetCurvySpline.ControlPointCount -1, 1) * i);
            targetCurvySpline.ControlPoints[i].transform.position = pointTargetTransform.position;
            targetCurvySpline.ControlPoints[i].transform.rotation = pointTargetTransform.rotation;
        }
    }
}
