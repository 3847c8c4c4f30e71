/*
 * Editor helpers for a track's flying items. One command reorders the listed instances and renames
 * them so that hierarchy order and names follow the list order. Another spreads
 * flyItemLengthPosition values across 0 to 1, one random value in each equal slot, in the same way
 * as the hoop maker.
 */
using System.Collections.Generic;
using UnityEngine;
public class FlyItemMaker : MonoBehaviour {
    public BuoyMaker buoyMaker;
    public List<float> flyItemLengthPosition = new List<float>();
    public bool averageInterverAndRandomRange = false;
    public List<float> flyItemLengthPositionOffsetStrength = new List<float>();
    public float noiseStrength = .1f;
    public float maxNoise = 3;
    public GameObject flyItemControlPrefab;
    public float minflyItemLengthPositionInterval = .2f;
    public float minflyItemLengthPositionRandomRange = .2f;

    public List<GameObject> flyItemInstance = new List<GameObject>();

    void Start () {

    }
    void Update()
    {
    }

    [ContextMenu("FreshFlyItemName")]
    public void FreshFlyItemName() {
        string targetName = string.Empty;
        for (int i = 0; i < flyItemInstance.Count; i++)
        {
            targetName = "FlyItem" + (i + 1).ToString();
            // Each item is moved to sibling index i, so list order becomes hierarchy order. The
            // name "FlyItem" plus i+1 is written only when it differs.
            if (flyItemInstance[i].transform.GetSiblingIndex() != i)
            {
                flyItemInstance[i].transform.SetSiblingIndex(i); 
            }
            if (flyItemInstance[i].name != targetName)
            {
                flyItemInstance[i].name = targetName;
            }
        }
    }

    [ContextMenu("RangeLengthPosition")]
    public void RangeLengthPosition() {
        if (averageInterverAndRandomRange)
        {
            // Average mode cuts the span into 2n+1 equal parts. With 2 items each part is 0.2, so
            // item 0 lands in [0.2, 0.4] and item 1 in [0.6, 0.8].
            minflyItemLengthPositionInterval = 1f / (flyItemLengthPosition.Count * 2 + 1);
            minflyItemLengthPositionRandomRange = 1f / (flyItemLengthPosition.Count * 2 + 1);
        }
        else
        {
            // The kept interval leaves the remaining length to be shared between the ranges: with
            // interval 0.2 and 2 items, each range is (1 - 0.6) / 2 = 0.2.
            minflyItemLengthPositionRandomRange = (1 - minflyItemLengthPositionInterval * (flyItemLengthPosition.Count + 1) )/ flyItemLengthPosition.Count;
        }
        float beginLerp = 0;
        for (int i = 0; i < flyItemLengthPosition.Count; i++)
        {
            // Slot i begins after i interval-plus-range steps and one more interval.
            beginLerp = i * (minflyItemLengthPositionInterval + minflyItemLengthPositionRandomRange) + minflyItemLengthPositionInterval;

            flyItemLengthPosition[i] =
                UnityEngine.Random.Range(beginLerp, beginLerp + minflyItemLengthPositionRandomRange);
        }
    }
}
