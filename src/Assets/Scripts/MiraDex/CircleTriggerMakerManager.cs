/*
 * Central spawner for free-roaming hoops and flying items. Child spawn points call CreateCircle or
 * CreateFlyItem when the boat's area trigger reaches them and call the matching Remove when it
 * leaves. The manager tracks the live objects in two lists, which the spawn points compare against
 * the level's target counts. Start loads both spawn probabilities for the current boat from
 * LevelTimeManager, so those inspector values are overwritten at runtime. Editor commands gather
 * child spawn points in sibling order, number them, and link them back to this manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircleTriggerMakerManager : MonoBehaviour
{

    private static CircleTriggerMakerManager _instance = null;
    public static CircleTriggerMakerManager GetInstance() {
        return _instance;
    }

    public DW_BoatController targetBoat;
    public float minPositionDistance;
    public GameObject circlePrefab;
    public List<GameObject> circleList = new List<GameObject>();

    //#Circle生成参数
    //#boat车前方向
    public bool circleTowardShipDirection = true;
    public float createCirclrProbability = 0.5f;

    public List<CircleTriggerMaker> triggerMakerList = new List<CircleTriggerMaker>();

    [ContextMenu("GetCircleTriggerMakerList")]
    public void GetCircleTriggerMakerList(){
        triggerMakerList.Clear();
        triggerMakerList.AddRange(
            gameObject.GetComponentsInChildren<CircleTriggerMaker>());
        triggerMakerList.Sort(
            delegate(CircleTriggerMaker a, CircleTriggerMaker b)
            {
                // Sorting by sibling index keeps the list in hierarchy order, so the numbering
                // follows the scene layout.
                return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
            });

        for (int i = 0; i < triggerMakerList.Count; i++)
        {
            // The names are 1-based, such as "CircleTriggerMaker1", and each maker is pointed back
            // at this manager.
            triggerMakerList[i].name = typeof(CircleTriggerMaker).ToString() + (i + 1).ToString();
            triggerMakerList[i].triggermakerManager = this;
        }
    }

    [ContextMenu("GetFlyItemFreemodeMakerList")]
    public void GetFlyItemFreemodeMakerList(){
        flyItemFreemodeMakerList.Clear();
        flyItemFreemodeMakerList.AddRange(
            gameObject.GetComponentsInChildren<FlyItemFreemodeMaker>());
        flyItemFreemodeMakerList.Sort(
            delegate(FlyItemFreemodeMaker a, FlyItemFreemodeMaker b)
            {
                return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
            });

        for (int i = 0; i < flyItemFreemodeMakerList.Count; i++)
        {
            flyItemFreemodeMakerList[i].name = typeof(FlyItemFreemodeMaker).ToString() + (i + 1).ToString();
            flyItemFreemodeMakerList[i].triggermakerManager = this;
        }
    }

    //#boat车前方向
    public bool flyItemTowardShipDirection = true;

    public List<GameObject> flyItemList = new List<GameObject>();


    public GameObject flyItemPrefab;

    public float createFlyItemProbability = 0.5f;
    public List<FlyItemFreemodeMaker> flyItemFreemodeMakerList = new List<FlyItemFreemodeMaker>();
	void Awake () {
        _instance = this;
	}
	
    public void Reset()
    {
        gameObject.name = typeof(CircleTriggerMakerManager).ToString();
    }

	void Start () {
        targetBoat = DW_BoatController.GetSingle();
        // The per-boat values replace whatever was set in the inspector.
        createCirclrProbability =  LevelTimeManager.GetInstance().GetCreateCirclrProbability(Main.GetSingle().nowBoatIndex);
        createFlyItemProbability = LevelTimeManager.GetInstance().GetCreateFlyItemProbability(Main.GetSingle().nowBoatIndex);
	}
    public float width;
    public float height;
    public float widthInterval, heightInterval, randomDistance;
	
	void Update () {
	}

    public GameObject CreateCircle(Transform targetTriggerMaker)
    {
        GameObject circle = null;
        // A roll against the probability decides whether to spawn: with 0.5, a roll of 0.3 spawns
        // and 0.7 does not. When nothing spawns, null is returned.
        if (Random.Range(0f, 1f) <= createCirclrProbability)
        {
            // No hoop spawns within minPositionDistance of the boat.
            if ((targetTriggerMaker.position - targetBoat.transform.position).magnitude > minPositionDistance)
            {
                circle = GameObject.Instantiate(circlePrefab);
                circle.transform.position = targetTriggerMaker.position;
                circle.transform.rotation = Quaternion.Euler(Vector3.up * Random.Range(0,360));

                // The random yaw set above stays only when facing the ship is off. Otherwise the
                // hoop faces away from the boat on the horizontal plane.
                if (circleTowardShipDirection)
                {
                    Vector3 targetRotation = circle.transform.position - DW_BoatController.GetSingle().transform.position;
                    targetRotation.y = 0;
                    circle.transform.forward = targetRotation.normalized;
                }
                else
                {
                    circle.transform.rotation = Quaternion.Euler(Vector3.up * Random.Range(0, 360));
                }

                // Tracking the hoop here is what lets the spawn points enforce the level's count
                // limit.
                circleList.Add(circle);

            }
        }

        return circle;

    }

    public void RemoveCircle(GameObject targetCircle)
    {
        if (circleList.Contains(targetCircle))
        {
            circleList.Remove(targetCircle);
        }
    }

    public GameObject CreateFlyItem(Transform targetTriggerMaker)
    {
        GameObject flyitem = null;
        // Flying items follow the same rules as hoops: a probability roll, a minimum distance from
        // the boat, and optional facing away from it.
        if (Random.Range(0f, 1f) <= createFlyItemProbability )
        {
            if ((targetTriggerMaker.position - targetBoat.transform.position).magnitude > minPositionDistance)
            {
                flyitem = GameObject.Instantiate(flyItemPrefab);
                flyitem.transform.position = targetTriggerMaker.position;

                if (flyItemTowardShipDirection)
                {
                    Vector3 targetRotation = flyitem.transform.position - DW_BoatController.GetSingle().transform.position;
                    targetRotation.y = 0;
                    flyitem.transform.forward = targetRotation.normalized;
                }
                else
                {
                    flyitem.transform.rotation = Quaternion.Euler(Vector3.up * Random.Range(0, 360));
                }
                flyItemList.Add(flyitem);
            }

        }

        return flyitem;
    }

    public void RemoveFlyitem(GameObject targetFlyItem)
    {
        // Removing an object that is not tracked does nothing.
        if (flyItemList.Contains(targetFlyItem))
        {
            flyItemList.Remove(targetFlyItem);
        }
    }

    [ContextMenu("RandCircleTriggerMaker")]
    public void RandCircleTriggerMaker()
    {
    }
}
