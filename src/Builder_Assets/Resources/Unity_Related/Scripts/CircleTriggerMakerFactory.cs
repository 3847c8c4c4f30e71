/*
 * Tests whether a spot is free of colliders on targetLayerMask by casting a vertical line through
 * it. The single-point overload checks only the point itself. The other overload also requires the
 * four points triggerDistance away along plus and minus X and Z to be free. Destruction picks the
 * immediate or deferred call depending on play mode. Reset renames the object to the class name
 * when the component is reset in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircleTriggerMakerFactory : MonoBehaviour
{
    #region Settings
    public float colliderRadiu = 1;
    public List<GameObject> circleTriggerMakerList = new List<GameObject>();
    public Vector2 arealimitStart;
    public Vector2 arealimitEnd;

    public Vector2 minInterval;
    public float randomRange;

    public GameObject makerPrefab;
    public Transform positionAnchor;
    public Vector3 targetPosition;

    public LayerMask targetLayerMask;
    #endregion
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DestoryTriggerMaker(GameObject targetObject)
    {
        if (!Application.isPlaying)
        {
            // Outside play mode, Destroy isn't allowed, so DestroyImmediate is used there.
            DestroyImmediate(targetObject);
        }
        else
        {
            Destroy(targetObject);
        }
    }
    #region Unity_Editor_Only
    public void Reset()
    {
        gameObject.name = typeof(CircleTriggerMakerFactory).ToString();
    }
    #endregion
    /// <summary>
    /// The check stops at the first blocked point. For example, a distance of 2 around the origin
    /// checks (2,0,0), (-2,0,0), (0,0,2) and (0,0,-2).
    /// </summary>
    public bool ISPositionCanPutATriggerMaker(Vector3 targetPosition, float triggerDistance)
    {
        if (!ISPositionCanPutATriggerMaker(targetPosition))
        {
            return false;
        }
        if (!ISPositionCanPutATriggerMaker(targetPosition + Vector3.right * triggerDistance))
        {
            return false;
        }
        if (!ISPositionCanPutATriggerMaker(targetPosition - Vector3.right * triggerDistance))
        {
            return false;
        }
        if (!ISPositionCanPutATriggerMaker(targetPosition + Vector3.forward * triggerDistance))
        {
            return false;
        }
        if (!ISPositionCanPutATriggerMaker(targetPosition - Vector3.forward * triggerDistance))
        {
            return false;
        }

        return true;
    }
    public bool ISPositionCanPutATriggerMaker(Vector3 targetPosition)
    {
        // The line spans y±100 from the point, so colliders farther than 100 units above or below
        // aren't detected.
        if (Physics.Linecast(targetPosition + Vector3.up * 100, targetPosition - Vector3.up * 100, (int)targetLayerMask))
        {
            return false;
        }
        return true;
    }
}
