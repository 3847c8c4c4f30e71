/*
 * An editor tool that lays out the listed objects in a 3D grid. It fills X first, then rows along
 * Z up to verticalEachCount, then stacks whole layers upward in Y. The list can be rebuilt from
 * the children and sorted by name or sibling index, with null entries removed before either sort.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectLayout : MonoBehaviour
{
    public List<GameObject> sortedObjectList = new List<GameObject>();
    public Vector3 startOffset;
    public Vector3 interval;
    public int horizontalEachCount = 5;
    public int verticalEachCount = 5;



    [ContextMenu("SortObjects")]
    void SortObjects()
    {

        for (int i = 0; i < sortedObjectList.Count; i++)
        {

            // With 5 objects per row and 5 rows per layer, i = 27 gives x index 27%5 = 2, z index
            // (27/5)%5 = 0 and y index 27/25 = 1.
            sortedObjectList[i].transform.localPosition = startOffset
                + Vector3.right * interval.x * (i % horizontalEachCount)
                + Vector3.up * interval.y * (i / (horizontalEachCount * verticalEachCount))
                + Vector3.forward * interval.z * ((i / horizontalEachCount) % verticalEachCount);
        }
    }
    [ContextMenu("GetSortedObjectList")]
    public void GetSortedObjectList()
    {
        sortedObjectList.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            sortedObjectList.Add(transform.GetChild(i).gameObject);
        }
    }

    [ContextMenu("CheckListNull")]
    public void CheckListNull()
    {
        for (int i = 0; i < sortedObjectList.Count; i++)
        {
            if (sortedObjectList[i] == null)
            {
                sortedObjectList.RemoveAt(i);
                // Stepping back rechecks the entry that shifted into slot i.
                i--;
            }
        }
    }
    [ContextMenu("SortListByName")]
    public void SortListByName()
    {
        CheckListNull();
        // The ordinal comparison sorts by character codes, so "Item10" comes before "Item2".
        sortedObjectList.Sort(delegate(GameObject a, GameObject b) { return string.CompareOrdinal(a.name, b.name); });
    }
    [ContextMenu("SortListByTransformIndex")]
    public void SortListByTransformIndex()
    {
        CheckListNull();
        sortedObjectList.Sort(delegate(GameObject a, GameObject b) { return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex(); });
    }

}
