/*
 * Builds the two buoy lines of one race section from its middle spline. The left and right splines
 * get one control point per middle point, offset sideways by buoyGroupRadiu, and clone builders
 * space buoy elements evenly along them. RefreshImmediately caches the three spline lengths, and
 * BuoyMaker adds up middleCurvySplineLength for the whole course. UpdateTwoSideCurvySpline runs
 * the full chain of count matching, offsets, end cube placement and clone spacing. Child box
 * colliders named BuoyLine can be switched between a normal and a racing size preset.
 */
using UnityEngine;
using System.Collections.Generic;


public class BuoyPathMaker : MonoBehaviour
{
    //左右浮标产生的元素数量
    public int leftCurvySplineElementCount;
    //左半边的路线图
    public CurvySpline leftCurvySpline;
    //左半边据动产生ICON
    public SplinePathCloneBuilder leftCurvySplineCloneBuilder;

    //中间路线图
    public CurvySpline middleCurvySpline;

    //右浮标产生的元素数量
    public int rightCurvySplineElementCount;
    //右半边路线图
    public CurvySpline rightCurvySpline;
    //右半边据动产生ICON
    public SplinePathCloneBuilder rightCurvySplineCloneBuilder;

    /// <summary>
    /// Target spacing between buoy elements; UpdateCloneBuilder adjusts it so an even number of
    /// elements fills each side.
    /// </summary>
    public float gap = 0.5f;//间距

    public float leftCurvySplineLength = 0.5f;
    /// <summary>
    /// Cached by RefreshImmediately; BuoyMaker and BuoySection read this value rather than querying
    /// the spline.
    /// </summary>
    public float middleCurvySplineLength = 0.5f;
    public float rightCurvySplineLength = 0.5f;

    public float buoyGroupRadiu = 5f;

    public BuoyGroupControl buoyGroup;

    //浮标碰撞线
    public List<BoxCollider> buoyLineBoxCollider = new List<BoxCollider>();
    public Vector3 normalBuoyLineBoxColliderCenter, normalBuoyLineBoxColliderSize;
    public Vector3 racingBuoyLineBoxColliderCenter, racingBuoyLineBoxColliderSize;

    #region Unity

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, filling buoyGroup from
    /// the same object.
    /// </summary>
    public void Reset()
    {
        buoyGroup = gameObject.GetComponent<BuoyGroupControl>();
    }

    /// <summary>
    /// At runtime all three splines are disabled and stop auto-refreshing, so the cached lengths
    /// and point layout stay fixed.
    /// </summary>
    void Start()
    {
        DisableCurvySpline(leftCurvySpline);
        DisableCurvySpline(rightCurvySpline);
        DisableCurvySpline(middleCurvySpline);
    }
    void DisableCurvySpline(CurvySpline targetCurvySpline)
    {
        targetCurvySpline.enabled = false;
        targetCurvySpline.AutoRefresh = false;
        targetCurvySpline.AutoRefreshLength = false;
        targetCurvySpline.AutoRefreshOrientation = false;

    }
    #endregion

    [ContextMenu("UpdateTwoSideCurvySpline")]
    public void UpdateTwoSideCurvySpline()
    {
        CheckPointCount();
        leftCurvySpline.transform.localPosition = Vector3.right * buoyGroupRadiu;
        rightCurvySpline.transform.localPosition = Vector3.right * buoyGroupRadiu;


        // CheckPointCount is meant to have matched the counts; if a side still has fewer points,
        // the loop below would index past its list, so the method stops.
        if (middleCurvySpline.ControlPointCount < leftCurvySpline.ControlPointCount || middleCurvySpline.ControlPointCount < rightCurvySpline.ControlPointCount)
        {
            Debug.LogError("Control Point Count Not Equile");
            return;
        }


        for (int i = 0; i < middleCurvySpline.ControlPointCount; i++)
        {
            // Each side point sits buoyGroupRadiu along the middle point's right axis; e.g. radius
            // 5 at the origin facing +Z gives left (-5,0,0) and right (5,0,0).
            leftCurvySpline.ControlPoints[i].transform.position = middleCurvySpline.ControlPoints[i].Transform.position - middleCurvySpline.ControlPoints[i].Transform.right * buoyGroupRadiu;
            rightCurvySpline.ControlPoints[i].transform.position = middleCurvySpline.ControlPoints[i].Transform.position + middleCurvySpline.ControlPoints[i].Transform.right * buoyGroupRadiu;
        }
        // The end cube follows the path's last point, so the next section's painter can snap to
        // it.
        buoyGroup.endCubeTransform.position = middleCurvySpline.LastVisibleControlPoint.Position;
        buoyGroup.endCubeTransform.rotation = middleCurvySpline.LastVisibleControlPoint.transform.rotation;
        UpdateCloneBuilder();
    }

    [ContextMenu("RefreshImmediately")]
    public void RefreshImmediately()
    {
        leftCurvySplineLength = RefreshCurvySpline(leftCurvySpline);
        middleCurvySplineLength = RefreshCurvySpline(middleCurvySpline);
        rightCurvySplineLength = RefreshCurvySpline(rightCurvySpline);
    }

    /// <summary>
    /// Turns the auto-refresh flags on just long enough for one forced refresh, then off again, and
    /// returns the new length.
    /// </summary>
    public float RefreshCurvySpline(CurvySpline targetCurvySpline)
    {
        targetCurvySpline.AutoRefresh = true;
        targetCurvySpline.AutoRefreshLength = true;
        targetCurvySpline.AutoRefreshOrientation = true;
        targetCurvySpline.RefreshImmediately();
        targetCurvySpline.AutoRefresh = false;
        targetCurvySpline.AutoRefreshLength = false;
        targetCurvySpline.AutoRefreshOrientation = false;
        return targetCurvySpline.Length;
    }

    [ContextMenu("CheckPointCount")]
    public void CheckPointCount()
    {
        RefreshImmediately();


        // Missing points are appended as copies at the last visible point's position, and extra
        // points are deleted from the front; the right side below is handled the same way.
        int diffCount = middleCurvySpline.ControlPointCount - leftCurvySpline.ControlPointCount;
        if (diffCount > 0)
        {
            for (int i = 0; i < diffCount; i++)
            {
                CurvySplineSegment nSeg = leftCurvySpline.Add(leftCurvySpline.LastVisibleControlPoint, true);
                nSeg.Position = leftCurvySpline.LastVisibleControlPoint.Position;
            }
        }
        else if (diffCount < 0)
        {
            diffCount = Mathf.Abs(diffCount);
            for (int i = 0; i < diffCount; i++)
            {
                leftCurvySpline.Delete(leftCurvySpline.FirstVisibleControlPoint, true);
            }
        }




        diffCount = middleCurvySpline.ControlPointCount - rightCurvySpline.ControlPointCount;
        if (diffCount > 0)
        {
            for (int i = 0; i < diffCount; i++)
            {
                CurvySplineSegment nSeg = rightCurvySpline.Add(rightCurvySpline.LastVisibleControlPoint, true);
                nSeg.Position = rightCurvySpline.LastVisibleControlPoint.Position;
            }
        }
        else if (diffCount < 0)
        {
            diffCount = Mathf.Abs(diffCount);
            for (int i = 0; i < diffCount; i++)
            {
                rightCurvySpline.Delete(rightCurvySpline.FirstVisibleControlPoint, true);
            }
        }
    }

    [ContextMenu("UpdateCloneBuilder")]
    public void UpdateCloneBuilder()
    {
        RefreshImmediately();

        // Count is floor((length - 0.01) / gap), raised to even, and the builder gap is then
        // stretched to fill the length: length 10.51 and gap 0.5 give 21, then 22 elements, and a
        // gap of 10.5/22 ≈ 0.477.
        leftCurvySplineElementCount = (int)((leftCurvySpline.Length - 0.01f) / gap);

        if (leftCurvySplineElementCount % 2 != 0) leftCurvySplineElementCount += 1;

        leftCurvySplineCloneBuilder.Gap = (leftCurvySpline.Length - 0.01f) / leftCurvySplineElementCount;

        rightCurvySplineElementCount = (int)((rightCurvySpline.Length - 0.01f) / gap);

        if (rightCurvySplineElementCount % 2 != 0) rightCurvySplineElementCount += 1;

        rightCurvySplineCloneBuilder.Gap = (rightCurvySpline.Length - 0.01f) / rightCurvySplineElementCount;


        leftCurvySplineCloneBuilder.CheckTransform();
        leftCurvySplineCloneBuilder.Refresh(true);
        leftCurvySplineCloneBuilder.refreshPosition();

        rightCurvySplineCloneBuilder.CheckTransform();
        rightCurvySplineCloneBuilder.Refresh(true);
        rightCurvySplineCloneBuilder.refreshPosition();
    }

    #region Unity
    void Update()
    {

    }
    #endregion

    #region BuoyLineColliderHelp
    [ContextMenu("SetNormalBuoyPoint")]
    public void SetNormalBuoyPoint()
    {
        for (int i = 0; i < buoyLineBoxCollider.Count; i++)
        {
            buoyLineBoxCollider[i].center = normalBuoyLineBoxColliderCenter;
            buoyLineBoxCollider[i].size = normalBuoyLineBoxColliderSize;
        }
    }
    [ContextMenu("SetRacingBuoyPoint")]
    public void SetRacingBuoyPoint()
    {
        for (int i = 0; i < buoyLineBoxCollider.Count; i++)
        {
            buoyLineBoxCollider[i].center = racingBuoyLineBoxColliderCenter;
            buoyLineBoxCollider[i].size = racingBuoyLineBoxColliderSize;
        }
    }
    [ContextMenu("GetBuoyLineCollider")]
    public void GetBuoyLineCollider()
    {
        buoyLineBoxCollider.Clear();
        // Keeps only child box colliders whose name contains BuoyLine; i-- stops the element
        // shifted into the removed slot from being skipped.
        buoyLineBoxCollider.AddRange(gameObject.GetComponentsInChildren<BoxCollider>());
        for (int i = 0; i < buoyLineBoxCollider.Count; i++)
        {
            if (!buoyLineBoxCollider[i].name.Contains("BuoyLine"))
            {
                buoyLineBoxCollider.RemoveAt(i);
                i--;
            }
        }
    }
    #endregion
}
