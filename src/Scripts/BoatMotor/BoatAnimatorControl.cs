/*
 * Computes a 0–1 target animation speed from how far the ship's speed lies outside speedRange. It
 * also rolls a body transform about z in proportion to the boat's steering input. A box trigger
 * tracks solid colliders touching the boat; while any are inside, the target speed is held at
 * maxAnimatorSpeed.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoatAnimatorControl : MonoBehaviour {

    public DW_BoatController targetBoatControl;
    public Rigidbody shipRigidBody;
    /// <summary>
    /// x and y are the lower and upper bounds of the speed band that yields full maxAnimatorSpeed.
    /// </summary>
    public Vector2 speedRange;
    public float maxAnimatorSpeed;
    /// <summary>
    /// Distance outside the band over which the target falls linearly to zero; it is used as a
    /// divisor.
    /// </summary>
    public float percentRangeValue;
    public float targetSpeed;
    public float currentShipSpeed;
    public BoxCollider triggerCollider;
    public List<Collider> triggerInList = new List<Collider>();
    public Transform targetBodyTransform;
    public float maxRotationOffset;
    public Vector3 targetBodyRotation;
    public Vector3 currentBodyRotation;
    public float bodyRotationSpeed = 10;
    // Use this for initialization
    void Start () {
        // The trigger is switched on 0.2 s after Start via Invoke by method name, so the name
        // string must match EnableTriggerCollider.
        Invoke("EnableTriggerCollider", 0.2f);
	}

    public void EnableTriggerCollider()
    {
        triggerCollider.enabled = true;
    }
	// Update is called once per frame
	void Update () {
        if(triggerInList.Count==0)
        {
            currentShipSpeed = shipRigidBody.velocity.magnitude;
            if(currentShipSpeed<speedRange.x)
            {
                // Below the band the value falls off linearly. With band (5,10), percentRangeValue
                // 5, max 1 and speed 3, the result is 1*(1-2/5) = 0.6.
                targetSpeed = maxAnimatorSpeed * (1 - (speedRange.x - currentShipSpeed) / percentRangeValue);
            }
            else
            {
                if (currentShipSpeed > speedRange.y)
                {
                    // Above the band the same falloff applies: with the same band, a speed of 12
                    // gives 0.6 and a speed of 15 gives 0.
                    targetSpeed = maxAnimatorSpeed * (1 - (currentShipSpeed - speedRange.y) / percentRangeValue);
                }
                else
                {
                    targetSpeed = maxAnimatorSpeed;
                }
                
            }
        }else
        {
            targetSpeed = maxAnimatorSpeed;
        }
        // Negative results from speeds far outside the band are clamped to 0. The upper bound is 1
        // regardless of maxAnimatorSpeed.
        targetSpeed = Mathf.Clamp(targetSpeed, 0, 1);

        targetBodyRotation = Vector3.zero;
        //根据tDIR并且进行截取。。
        targetBodyRotation.z = maxRotationOffset * Mathf.Clamp(targetBoatControl.ctrldir,-1,1);
        // Roll moves toward the target at bodyRotationSpeed degrees per second, so steering
        // changes are eased rather than snapped.
        currentBodyRotation = Vector3.MoveTowards(currentBodyRotation, targetBodyRotation, bodyRotationSpeed * Time.deltaTime);
        targetBodyTransform.localRotation = Quaternion.Euler(currentBodyRotation);
	}

    public void SetTurnState()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        // Only solid colliders count; other triggers are ignored. The Contains check keeps each
        // collider in the list at most once.
        if (other.isTrigger == false)
        {
            if (!triggerInList.Contains(other))
            {
                triggerInList.Add(other);
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.isTrigger == false)
        {
            if (triggerInList.Contains(other))
            {
                triggerInList.Remove(other);
            }
        }
    
    }
}
