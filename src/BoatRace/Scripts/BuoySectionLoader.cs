/*
 * BuoySection records one course section's type, direction, length and painter, and
 * BuoySectionLoader keeps a list of such records as prefab entries. The loader picks a random type
 * from probability ranges that run parallel to that list and looks up a prefab object or a length
 * by type or painter name. Section lengths come lazily from the painter object's BuoyPathMaker.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class BuoySection
{
    public BuoySectionType sectionType;
    public int direction;
    public float sectionLength;
    public BuoyGroupPainter sectionPainter;
    public float Length
    {
        get
        {
            // A non-positive length is recomputed from the BuoyPathMaker middle spline on each
            // read; a missing painter or path maker yields 0, which is recomputed again next time.
            if (sectionLength <= 0)
            {
                if (sectionPainter != null)
                {
                    BuoyPathMaker tempPathMaker = sectionPainter.gameObject.GetComponent<BuoyPathMaker>();
                    if (tempPathMaker == null)
                    {
                        sectionLength = 0;
                    }
                    else
                    {
                        sectionLength = tempPathMaker.middleCurvySplineLength;
                    }
                }
                else
                {
                    sectionLength = 0;
                }
            }


            return sectionLength;
        }
    }

    /// <summary>
    /// Copy constructor; with no source, the fields keep their defaults, such as direction 0.
    /// </summary>
    public BuoySection(BuoySection source = null)
    {
        if (source != null)
        {
            sectionType = source.sectionType;
            direction = source.direction;
            sectionLength = source.sectionLength;
            sectionPainter = source.sectionPainter;
        }

    }

    [ContextMenu("GetLength")]
    public float GetLength()
    {
        return Length;
    }
    public override string ToString()
    {
        return "Type :" + sectionType + "  Direction :" + direction + "  Length :" + Length + "  Name :" + (sectionPainter != null ? sectionPainter.name : "");
    }
}

public class BuoySectionLoader : MonoBehaviour
{
    public List<BuoySection> sectionPrefab = new List<BuoySection>();
    public List<Vector2> probabilityVactor = new List<Vector2>();
    public BuoySectionType RandomType()
    {
        // Entry i of probabilityVactor is an inclusive [x, y] range for sectionPrefab[i]; the last
        // matching range wins and no match falls back to index 0, e.g. ranges (0,0.3) and (0.3,1)
        // with value 0.3 pick index 1.
        float randomValue = UnityEngine.Random.Range(0.0f, 1.0f);
        int targetIndex = 0;
        for (int i = 0; i < probabilityVactor.Count; i++)
        {
            if (randomValue >= probabilityVactor[i].x && randomValue <= probabilityVactor[i].y)
            {
                targetIndex = i;
            }
        }
        return sectionPrefab[targetIndex].sectionType;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    [ContextMenu("FreshSectionLoader")]
    public void FreshSectionLoader()
    {
        for (int i = 0; i < sectionPrefab.Count; i++)
        {
            // Stores each computed length, so later reads skip the path-maker lookup.
            sectionPrefab[i].sectionLength = sectionPrefab[i].Length;
        }
    }

    public GameObject GetBuoySectionPrefab(BuoySectionType targetType)
    {
        for (int i = 0; i < sectionPrefab.Count; i++)
        {
            // The first entry with this type wins; null is returned when none matches.
            if (targetType == sectionPrefab[i].sectionType)
            {
                return sectionPrefab[i].sectionPainter.gameObject;
            }
        }
        return null;
    }

    public GameObject GetBuoySectionPrefab(string targetName)
    {
        for (int i = 0; i < sectionPrefab.Count; i++)
        {
            if (targetName == sectionPrefab[i].sectionPainter.name)
            {
                return sectionPrefab[i].sectionPainter.gameObject;
            }
        }
        return null;
    }

    public float GetBuoySectionLength(BuoySectionType targetType)
    {
        for (int i = 0; i < sectionPrefab.Count; i++)
        {
            if (targetType == sectionPrefab[i].sectionType)
            {
                return sectionPrefab[i].Length;
            }
        }
        return 0;
    }
}
