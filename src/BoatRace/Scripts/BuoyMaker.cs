using UnityEngine;
using System.Collections.Generic;
using System;

public class BuoyMaker : MonoBehaviour
{
    public BoatLoader boatLoader;
    #region Instance
    static BuoyMaker _Instance = null;
    public static BuoyMaker GetInstance()
    {
        return _Instance;
    }
    #endregion

    public BuoySectionLoader sectionLoader;
    public float buoyGroupTargetHeight = 0.05f;
    public List<BuoyPathMaker> buoyPathMakers = new List<BuoyPathMaker>();
    public List<BuoySection> sectionInstance = new List<BuoySection>();
    public List<float> needTime = new List<float>();
    public List<IslandConfigure> buoyList = new List<IslandConfigure>();

    public CurvySpline buoyTotalPathSpline;
    public float totalPathlen;

	public CircleMaker circleMaker;
	public FlyItemMaker flyItemMaker;

	
    #region Unity
    void Awake()
    {
        _Instance = this;

        if (buoyList.Count > 0)
        {
            SwitchToIsLandSceneObject();
        }

        StaticBatchingUtility.Combine(gameObject);
    }
    void Start()
    {

    }

    void Update()
    {

    }
    #endregion

    [ContextMenu("GetPathLength")]
    public float GetPathLength()
    {
        //先清除原来的数据
        totalPathlen = 0;
        foreach (BuoyPathMaker tempPathMarker in buoyPathMakers)
        {
            tempPathMarker.RefreshImmediately();
            totalPathlen += tempPathMarker.middleCurvySplineLength;
        }

        needTime.Clear();
        for (int i = 0; i < boatLoader.boatPrefabs.Length; i++)
        {
            needTime.Add(totalPathlen / boatLoader.boatPrefabs[i].maxRigidbodyVelocity);
        }
        return totalPathlen;
    }

    [ContextMenu("GetPathMakers")]
    // 根据浮标预制体进制路线检测
    public void GetPathMakers()
    {
        buoyPathMakers.Clear();
        buoyPathMakers.AddRange(gameObject.GetComponentsInChildren<BuoyPathMaker>());

        buoyPathMakers.Sort(delegate(BuoyPathMaker a, BuoyPathMaker b)
        {
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });
    }

    public void GetPositionAndRotationByLengthPositionPercent(float percent, out Vector3 targetPosition, out Quaternion targetRotation, bool refreshPathMaker = false)
    {
        //强制刷新
        if (refreshPathMaker)
        {
            GetPathMakers();
            totalPathlen = 0;
            foreach (BuoyPathMaker tempPathMarker in buoyPathMakers)
            {
                tempPathMarker.RefreshImmediately();
                totalPathlen += tempPathMarker.middleCurvySplineLength;
            }
        }
        targetPosition = Vector3.zero;
        targetRotation = Quaternion.identity;
        float tempPlayerPositionLength = Mathf.Clamp01(percent) * totalPathlen;
        float tempPlayerPositionPercent = 0;

        for (int i = 0; i < buoyPathMakers.Count; i++)
        {
            if (buoyPathMakers[i].middleCurvySplineLength < tempPlayerPositionLength)
            {
                tempPlayerPositionLength -= buoyPathMakers[i].middleCurvySplineLength;
            }
            else
            {
                if (sectionInstance[i + 1].direction == 1)
                {

                    targetPosition = buoyPathMakers[i].middleCurvySpline.InterpolateByDistance(tempPlayerPositionLength);
                    tempPlayerPositionPercent = buoyPathMakers[i].middleCurvySpline.DistanceToTF(tempPlayerPositionLength);
                    targetRotation = buoyPathMakers[i].middleCurvySpline.GetOrientationFast(tempPlayerPositionPercent);
                    targetRotation = Quaternion.Euler(targetRotation.eulerAngles.y * Vector3.up);
                }
                else
                {
                    tempPlayerPositionLength = buoyPathMakers[i].middleCurvySplineLength - tempPlayerPositionLength;
                    targetPosition = buoyPathMakers[i].middleCurvySpline.InterpolateByDistance(tempPlayerPositionLength);
                    tempPlayerPositionPercent = buoyPathMakers[i].middleCurvySpline.DistanceToTF(tempPlayerPositionLength);
                    targetRotation = buoyPathMakers[i].middleCurvySpline.GetOrientationFast(buoyPathMakers[i].middleCurvySpline.DistanceToTF(tempPlayerPositionLength));
                    targetRotation = Quaternion.Euler((targetRotation.eulerAngles.y + 180) * Vector3.up);
                }

                break;
            }
        }
        return;
    }


    #region SpeedHelper

    public void SetStraight30()
    {
        for (int i = 0; i < sectionInstance.Count; i++)
        {
            if (i != 0 && i != sectionInstance.Count - 1)
            {
                sectionInstance[i].sectionType = BuoySectionType.Straight30;
            }
        }
    }
    public void SetStraight90()
    {
        for (int i = 0; i < sectionInstance.Count; i++)
        {
            if (i != 0 && i != sectionInstance.Count - 1)
            {
                sectionInstance[i].sectionType = BuoySectionType.Straight90;
            }
        }
    }
    #endregion

    #region BuoyLineColliderHelp
    [ContextMenu("SetNormalBuoyPoint")]
    public void SetNormalBuoyPoint()
    {
        for (int i = 0; i < buoyPathMakers.Count; i++)
        {
            if (buoyPathMakers[i] != null)
                buoyPathMakers[i].SetNormalBuoyPoint();
        }
    }
    [ContextMenu("SetRacingBuoyPoint")]
    public void SetRacingBuoyPoint()
    {
        for (int i = 0; i < buoyPathMakers.Count; i++)
        {
            if (buoyPathMakers[i] != null)
                buoyPathMakers[i].SetRacingBuoyPoint();
        }
    }

    public int UpdateNewType(BuoyGroupPainter targetPainter)
    {
        int targetIndex = SearchSectionIndex(targetPainter);
        if (targetIndex != -1)
        {
            sectionInstance[targetIndex].sectionType = targetPainter.targetNewType;
        }
        else
        {
            Debug.Log("Error Index" + targetIndex);
        }
        return targetIndex;
    }
    public int UpdateNewDirection(BuoyGroupPainter targetPainter)
    {
        int targetIndex = SearchSectionIndex(targetPainter);
        if (targetIndex != -1)
        {
            sectionInstance[targetIndex].direction *= -1;
        }
        else
        {
            Debug.Log("Error Index" + targetIndex);
        }
        return targetIndex;
    }

    public int UpdateDirectionAndType(BuoyGroupPainter targetPainter)
    {
        int targetIndex = SearchSectionIndex(targetPainter);
        if (targetIndex != -1)
        {
            sectionInstance[targetIndex].sectionType = targetPainter.targetNewType;
            sectionInstance[targetIndex].direction *= -1;
        }
        else
        {
            Debug.Log("Error Index" + targetIndex);
        }
        return targetIndex;
    }

    public int RemoveSection(BuoyGroupPainter targetPainter)
    {
        int targetIndex = SearchSectionIndex(targetPainter);
        if (targetIndex != -1)
        {
            sectionInstance.RemoveAt(targetIndex);
            ExtensionMethod.DestroyObject(targetPainter.gameObject);
        }
        else
        {
            Debug.Log("Error Index" + targetIndex);
        }
        return targetIndex;
    }

    public int Duplicate(BuoyGroupPainter targetPainter, bool isInsert = false)
    {
        int targetIndex = SearchSectionIndex(targetPainter);
        if (targetIndex != -1)
        {
            Debug.Log("Duplicate " + targetIndex);
            BuoySection tempSection = new BuoySection(sectionInstance[targetIndex]);
            tempSection.sectionType = tempSection.sectionPainter.targetNewType;
            if (!isInsert)
            {
                sectionInstance[targetIndex].sectionType = tempSection.sectionPainter.targetNewType;
            }
            sectionInstance.Insert(targetIndex + 1, tempSection);
        }
        else
        {
            Debug.Log("Error Index" + targetIndex);
        }
        return targetIndex;
    }

    public int MoveForward(BuoyGroupPainter targetPainter)
    {
        int targetIndex = SearchSectionIndex(targetPainter);
        if (targetIndex != -1)
        {
            Debug.Log("Duplicate " + targetIndex);
            BuoySection tempSection = new BuoySection(sectionInstance[targetIndex]);
            tempSection.sectionType = tempSection.sectionPainter.targetNewType;
            sectionInstance.RemoveAt(targetIndex);
            sectionInstance.Insert(Mathf.Min(targetIndex + 1, sectionInstance.Count), tempSection);
        }
        else
        {
            Debug.Log("Error Index" + targetIndex);
        }
        return targetIndex;
    }

    public int MoveBackward(BuoyGroupPainter targetPainter)
    {
        int targetIndex = SearchSectionIndex(targetPainter);
        if (targetIndex != -1)
        {
            Debug.Log("Duplicate " + targetIndex);
            BuoySection tempSection = new BuoySection(sectionInstance[targetIndex]);
            tempSection.sectionType = tempSection.sectionPainter.targetNewType;
            sectionInstance.RemoveAt(targetIndex);
            sectionInstance.Insert(Mathf.Max(targetIndex - 1, 0), tempSection);
        }
        else
        {
            Debug.Log("Error Index" + targetIndex);
        }
        return targetIndex;
    }

    public int RandomNewTargetType(BuoyGroupPainter targetPainter)
    {
        int targetIndex = SearchSectionIndex(targetPainter);
        if (targetIndex != -1)
        {
#if UNITY_EDITOR
            targetPainter.targetNewType = sectionLoader.RandomType();
#else
			targetPainter.targetNewType = sectionLoader.RandomType ();
#endif
        }
        else
        {
            Debug.Log("Error Index" + targetIndex);
        }
        return targetIndex;
    }




    public int SearchSectionIndex(BuoyGroupPainter targetPainter)
    {
        int targetIndex = -1;
        if (int.TryParse(targetPainter.name.Substring(0, targetPainter.name.IndexOf("BuoyGroup")), out targetIndex))
        {
            if (targetIndex >= 0
                && targetIndex < sectionInstance.Count
                && sectionInstance[targetIndex].sectionPainter == targetPainter)
            {
                return targetIndex;
            }
        }
        targetIndex = -1;
        for (int i = 0; i < sectionInstance.Count; i++)
        {
            if (sectionInstance[i].sectionPainter == targetPainter)
            {
                targetIndex = i;
                break;
            }
        }
        return targetIndex;
    }

    [ContextMenu("SwitchToIsLandSceneObject")]
    public void SwitchToIsLandSceneObject()
    {
        SwitchToIsLandSceneObject(true);
    }

    public void SwitchToIsLandSceneObject(bool showProgress)
    {
        Transform islandInstance;
        for (int i = 0; i < buoyList.Count; i++)
        {
            if (buoyList[i].islandPrefab != null)
            {
                islandInstance = null;
                if (islandInstance == null)
                {
#if UNITY_EDITOR
                    islandInstance = (Instantiate(buoyList[i].islandPrefab) as GameObject).transform;
#else
					islandInstance = (Instantiate (buoyList[i].islandPrefab) as GameObject).transform;
#endif
                }

                islandInstance.name = i.ToString("D4") + islandInstance.name.Substring(islandInstance.name.IndexOf("BuoyGroup"));

                islandInstance.parent = transform;

                buoyList[i].LoadInfo(ref islandInstance);

            }
            GetPathMakers();
        }
        buoyList.Clear();
    }
    #endregion
}
