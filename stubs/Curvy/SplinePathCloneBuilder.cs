// Stand-in for Curvy's SplinePathCloneBuilder: copies of Source laid along Spline every Gap, as this object's children, written from the scripts' calls.
using System.Collections.Generic;
using UnityEngine;

public class SplinePathCloneBuilder : MonoBehaviour
{
    public CurvySpline Spline;
    public GameObject Source;
    public float Gap = 1;

    // Resets this object's local position and rotation; the clones are placed in world space.
    public void CheckTransform()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    // Clears the earlier clones and lays floor(Length / Gap) + 1 new ones, starting at distance 0.
    public void Refresh(bool force)
    {
        List<GameObject> old = new List<GameObject>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform clone = transform.GetChild(i);
            if (clone && clone.gameObject != Source)
            {
                old.Add(clone.gameObject);
            }
        }
        foreach (GameObject clone in old)
        {
            DestroyImmediate(clone);
        }
        if (!Spline || !Source || Gap <= 0)
        {
            return;
        }
        int count = Mathf.FloorToInt(Spline.Length / Gap + 0.0001f) + 1;
        for (int i = 0; i < count; i++)
        {
            GameObject clone = Instantiate(Source);
            clone.transform.SetParent(transform, true);
        }
        refreshPosition();
    }

    // Puts the existing clones back on their places along the spline: the i-th clone at distance i * Gap.
    public void refreshPosition()
    {
        if (!Spline)
        {
            return;
        }
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform clone = transform.GetChild(i);
            if (!clone || clone.gameObject == Source)
            {
                continue;
            }
            float distance = index * Gap;
            clone.position = Spline.InterpolateByDistance(distance);
            clone.rotation = Spline.GetOrientationFast(Spline.DistanceToTF(distance));
            index++;
        }
    }
}
