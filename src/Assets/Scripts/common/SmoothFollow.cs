/*
 * Drives a camera that orbits behind a target at a set distance and height, easing its yaw and
 * height toward the target's. Named presets in cameraList hold those settings. ChangeCameraByName
 * copies a preset into the live fields, so FreashCameraData must replace a preset before the
 * switch for new values to show. A child AnchorPoint is eased toward the offsets, and with wall
 * detection a line cast pulls it in front of blocking geometry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named camera preset; its fields mirror the live settings that ChangeCameraByName overwrites.
/// </summary>
[Serializable]
public class SmoothFollowData
{
  public string name = "Camera";
  public float distance = 10;
  public float height = 5;
  public float rotationDamping = 0;
  public float heightDamping = 0;
  public float angleOffset = 0;
  public float distanceScale = 1;
  public Vector3 positionOffset;
  public Vector3 rotationOffset;
  public bool isDetectWall;
  public LayerMask cullLayer;
}

/*
  Camera follow script
  
  Use FreashCameraData() before  ChangeCameraByName()
*/
public class SmoothFollow : MonoBehaviour
{
  public SmoothFollowUpdateType updateType = SmoothFollowUpdateType.Update;

  [SerializeField]
  public Transform target;

  [SerializeField]
  public float distance = 10f;

  [SerializeField]
  public float height = 5f;

  [SerializeField]
  public float rotationDamping;

  [SerializeField]
  public float heightDamping;

  [SerializeField]
  public float distanceScale = 1f;

  [SerializeField]
  public float angleOffset = 0;

  public Vector3 positionOffset;
  public Vector3 rotationOffset;



  /// <summary>
  /// Found by name on the first UpdateCamera call that lacks it; the offsets are applied only from
  /// the following call on.
  /// </summary>
  private Transform AnchorPoint;
  private bool inAdjustAnchorPoint;
  public bool isDetectWall;
  public LayerMask cullLayer;
  public Vector3 crossWallOffset = Vector3.zero;
  public List<SmoothFollowData> cameraList;

  public Camera followCamera;

  void Start()
  {
    this.transform.parent = null;
    this.followCamera = this.gameObject.GetComponentInChildren<Camera>();
  }

  public SmoothFollowData ReturnCamera(string getCameraName)
  {
    // Returns the first preset with a matching name, or null when none matches.
    for (int i = 0; i < cameraList.Count; i++)
    {
      if (cameraList[i].name == getCameraName)
      {
        return cameraList[i];
      }
    }
    return null;
  }

  public string cameraName = "Camera1";


  public void FreashCameraData(string getCameraName, SmoothFollowData newData)
  {
    // Every entry with the matching name is replaced, and newData's own name is not checked, so
    // data with a different name renames the preset.
    for (int i = 0; i < cameraList.Count; i++)
    {
      if (cameraList[i].name == getCameraName)
      {
        cameraList[i] = newData;
      }
    }
  }

  private SmoothFollowData sfdsave; 

  public void ChangeCameraByNameWithFade(string getCameraName, float ftime = 0.5f, float keeptime = 0)
  {        
    // Only records the preset (null for an unknown name); FadeChange applies it.
    sfdsave = this.ReturnCamera(getCameraName);
  }
  void FadeChange()
  {
    if (sfdsave != null)
    {
      this.cameraName = sfdsave.name;
      
      this.distance = sfdsave.distance;
      this.height = sfdsave.height;
      this.heightDamping = sfdsave.heightDamping;
      this.rotationDamping = sfdsave.rotationDamping;
      this.distanceScale = sfdsave.distanceScale;
      this.angleOffset = sfdsave.angleOffset;
      this.positionOffset = sfdsave.positionOffset;
      this.rotationOffset = sfdsave.rotationOffset;
      isDetectWall = sfdsave.isDetectWall;
      cullLayer.value = sfdsave.cullLayer.value;
      crossWallOffset = Vector3.zero;
    }
    else
    {
      Debug.Log("没有这个名字的摄像头.");
    }
  }

  public bool ChangeCameraByName(string getCameraName)
  {
    SmoothFollowData sfd = this.ReturnCamera(getCameraName);
    if (sfd != null)
    {
      this.cameraName = sfd.name;
      
      this.distance = sfd.distance;
      this.height = sfd.height;
      this.heightDamping = sfd.heightDamping;
      this.rotationDamping = sfd.rotationDamping;
      this.distanceScale = sfd.distanceScale;
      this.angleOffset = sfd.angleOffset;
      this.positionOffset = sfd.positionOffset;
      this.rotationOffset = sfd.rotationOffset;
      isDetectWall = sfd.isDetectWall;
      cullLayer.value = sfd.cullLayer.value;
      // Clearing the wall offset stops the previous preset's collision correction from pulling the
      // new view.
      crossWallOffset = Vector3.zero;
      return true;
    }
    else
    {
      Debug.Log("没有这个名字的摄像头.");
      return false;
    }
  }

  public void UpdateCamera(bool ignoreTimedeltaTime=false,bool ignoreTimeScale=false)
  {
    if (!target)
      return;
    
    if (AnchorPoint)
    {
      if (ignoreTimedeltaTime)
      {
        AnchorPoint.localPosition = positionOffset;
        AnchorPoint.localRotation = Quaternion.Euler(rotationOffset);
      }
      else if (ignoreTimeScale)
      {
        // With a factor of 10 × delta time at 60 frames per second, each frame closes about a
        // sixth of the remaining gap.
        AnchorPoint.localPosition = Vector3.Lerp(AnchorPoint.localPosition, positionOffset + this.crossWallOffset, 10 * Time.unscaledDeltaTime);
        AnchorPoint.localRotation = Quaternion.Lerp(AnchorPoint.localRotation, Quaternion.Euler(rotationOffset), 10 * Time.unscaledDeltaTime);
      }
      else
      {
        AnchorPoint.localPosition = Vector3.Lerp(AnchorPoint.localPosition, positionOffset + this.crossWallOffset, 10 * Time.deltaTime);
        AnchorPoint.localRotation = Quaternion.Lerp(AnchorPoint.localRotation, Quaternion.Euler(rotationOffset), 10 * Time.deltaTime);
      }
     
    }
    else
    {
      AnchorPoint = this.transform.FindChild("AnchorPoint");
    }

    // Example: target at the origin with yaw 90, angleOffset 0, distance 10 and distanceScale 1.
    // The rotated forward is (1,0,0), so the camera lands at (-10, currentHeight, 0), behind the
    // target.
    var wantedRotationAngle = target.eulerAngles.y + angleOffset;
    var wantedHeight = target.position.y + height * distanceScale;
    var currentRotationAngle = transform.eulerAngles.y;
    var currentHeight = transform.position.y;       
    
    if (ignoreTimedeltaTime)
      currentRotationAngle = wantedRotationAngle;
    else 
      currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
    if (ignoreTimedeltaTime)
      currentHeight = wantedHeight;
    else 
      currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
    
    var currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);

    transform.position = target.position;
    transform.position -= currentRotation * Vector3.forward * distance * distanceScale;   
    transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
	transform.LookAt (target);

    if (isDetectWall)
    {
      RaycastHit hitInfo;
      // The cast runs from the target to the camera plus positionOffset added in world space. A
      // hit is converted into camera-local space less the offset, and the next call eases
      // AnchorPoint toward positionOffset plus this correction.
      if (Physics.Linecast(target.position, (transform.position + positionOffset), out hitInfo, cullLayer))
      {
        crossWallOffset = transform.InverseTransformPoint(hitInfo.point) - positionOffset;              
      }
      else
      {
        crossWallOffset = Vector3.zero;
      }
    }

  }

  void LateUpdate()
  {
    // Exactly one of the three callbacks runs UpdateCamera, chosen by updateType.
    if (this.updateType == SmoothFollowUpdateType.LateUpdate)
    {
      this.UpdateCamera();
    }
  }

  void Update()
  {
    if (this.updateType == SmoothFollowUpdateType.Update)
    {
      this.UpdateCamera();
    }
  }

  void FixedUpdate()
  {
    if (this.updateType == SmoothFollowUpdateType.FixedUpdate)
    {
      this.UpdateCamera();
    }
  }
}
