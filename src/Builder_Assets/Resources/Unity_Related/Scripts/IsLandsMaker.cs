/*
 * IslandConfigure stores a prefab reference together with a local position, Euler rotation and
 * scale copied from a transform. IsLandsMaker instantiates each configured prefab as a child of
 * itself, applies the saved transform and then empties the list. Start does this only when the
 * list has entries, then statically batches everything under this object.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class IslandConfigure
{
    /// <summary>
    /// The value is typed as Object but cast to GameObject when it is instantiated, so any other
    /// asset type throws InvalidCastException there.
    /// </summary>
    public Object islandPrefab;
    public Vector3 targetPosition = Vector3.zero;
    public Vector3 targetRotation = Vector3.zero;
    public Vector3 targetScale = Vector3.one;

    public void SaveInfo(Transform targetTransform)
    {
        targetPosition = targetTransform.localPosition;
        targetRotation = targetTransform.localRotation.eulerAngles;
        targetScale = targetTransform.localScale;
    }

    public void LoadInfo(ref Transform targetTransform)
    {
        targetTransform.localPosition = targetPosition;
        targetTransform.localRotation = Quaternion.Euler(targetRotation);
        targetTransform.localScale = targetScale;
    }
}
public class IsLandsMaker : MonoBehaviour
{
    public IsLandsLoader isLandsLoader;
    public List<IslandConfigure> isLandList = new List<IslandConfigure>();


    // Use this for initialization
    void Start()
    {
        if (isLandList.Count > 0)
        {
            SwitchToIsLandSceneObject();
        }
        // Combine runs after the islands are spawned, so they are included in the batch.
        StaticBatchingUtility.Combine(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
    #region Runtime
    [ContextMenu("SwitchToIsLandSceneObject")]
    public void SwitchToIsLandSceneObject()
    {
        SwitchToIsLandSceneObject(true);
    }

    public void SwitchToIsLandSceneObject(bool showProgress)
    {
        for (int i = 0; i < isLandList.Count; i++)
        {

            if (isLandList[i].islandPrefab != null)
            {
                Transform targetIsland = null;
                if (targetIsland == null)
                {
                    targetIsland = ((GameObject)Instantiate(isLandList[i].islandPrefab)).transform;
                }
                targetIsland.parent = transform;
                isLandList[i].LoadInfo(ref targetIsland);
            }
        }
        // Because the list is cleared, a second call spawns nothing, and running the context menu
        // in the editor uses up the configuration.
        isLandList.Clear();
    }
    #endregion
}
