/*
 * Builds the hoops for a track. Awake turns each configured entry into an instance parented here,
 * stores its CircleControl, and then empties the configuration so this happens once. A separate
 * editor command spreads circleLengthPosition values across 0 to 1, one random value per
 * equal-width slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class CircleMaker : MonoBehaviour {

    public BuoyMaker buoyMaker;
    public List<float> circleLengthPosition = new List<float>();
    public bool averageInterverAndRandomRange = false;
    public List<float> circleLengthPositionOffsetStrength = new List<float>();
    public float noiseStrength = .1f;
    public float maxNoise = 3;
    public GameObject circleControlPrefab;
    public float minCircleLengthPositionInterval = .2f;
    public float minCircleLengthPositionRandomRange = .2f;

    public List<CircleControl> circleControlInstance = new List<CircleControl>();
    public List<IslandConfigure> circleList = new List<IslandConfigure>();

    void Awake () {
        if (circleList.Count > 0)
        {
            SwitchToCircleSceneObject();
        }
    }

    void Start () {

    }
    void Update()
    {
    }

    [ContextMenu("RangeLengthPosition")]
    public void RangeLengthPosition() {
        if (averageInterverAndRandomRange)
        {
            // In average mode the span is cut into 2n+1 equal parts. With 4 hoops each part is
            // 1/9, so hoop 0 falls in [0.111, 0.222] and hoop 3 in [0.778, 0.889].
            minCircleLengthPositionInterval = 1f / (circleLengthPosition.Count * 2 + 1);
            minCircleLengthPositionRandomRange = 1f / (circleLengthPosition.Count * 2 + 1);
        }
        else
        {
            // Otherwise the fixed interval is kept and the remaining length is shared between the
            // ranges: with interval 0.2 and 3 hoops, each range is (1 - 0.8) / 3 = 0.067.
            minCircleLengthPositionRandomRange = (1 - minCircleLengthPositionInterval * (circleLengthPosition.Count + 1) )/ circleLengthPosition.Count;
        }
        float beginLerp = 0;
        for (int i = 0; i < circleLengthPosition.Count; i++)
        {
            // Slot i starts after i interval-plus-range steps and one more interval, so gaps of at
            // least the interval separate the values.
            beginLerp = i * (minCircleLengthPositionInterval + minCircleLengthPositionRandomRange) + minCircleLengthPositionInterval;

            circleLengthPosition[i] =
                UnityEngine.Random.Range(beginLerp, beginLerp + minCircleLengthPositionRandomRange);
        }
    }


    [ContextMenu("SwitchToCircleSceneObject")]
    public void SwitchToCircleSceneObject() {
        SwitchToCircleSceneObject(true);
    }
    public void SwitchToCircleSceneObject(bool showProgress) {
        circleControlInstance.Clear();
        for (int i = 0; i < circleList.Count; i++)
        {
            if (circleList[i].islandPrefab != null)
            {
                Transform circleInstance = null;
                if (circleInstance == null)
                {
                    circleInstance = ((GameObject)Instantiate(
                           circleList[i].islandPrefab))
                           .transform;
                }
                this.circleControlInstance.Add(circleInstance.GetComponent<CircleControl>());
                // The instance name must contain "Circle". The name is cut from that word onward
                // and given a 1-based index, so entry 0 becomes "Circle...1".
                circleInstance.name = ((circleInstance.name.Substring(circleInstance.name.IndexOf("Circle"))) + (i + 1).ToString());

                circleInstance.parent = this.transform;
                circleList[i].LoadInfo(ref circleInstance);
            }
        }

        // Clearing the configuration keeps the Awake check from building the hoops again.
        circleList.Clear();
    }
}
