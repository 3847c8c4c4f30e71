/*
 * Pushes the player's boat along triggerTransform.forward every physics step while any of its
 * non-trigger colliders are inside this trigger. triggerInList tracks which boat colliders are
 * inside. Because of this, a boat with several colliders fires the entry event and sound only
 * once, when its first collider enters. Start caches the boat's Rigidbody, which TriggerCondition
 * and FixedUpdate both rely on.
 */
using UnityEngine;
using System.Collections.Generic;
public class FlyItem : MonoBehaviour
{
    #region Settings
    public Transform triggerTransform;
    public AudioSource flySound;

    public List<Collider> triggerInList = new List<Collider>();
    public float torqueValue = 10;
    public bool hasBeenTrigger = false;
    public int firstTriggerAwardCoinCount = 50;
    #endregion

    #region Runtime Cache
    public Rigidbody targetYatchRigidbody;
    #endregion

    // Use this for initialization
    void Start()
    {
        targetYatchRigidbody = DW_BoatController.GetSingle().GetComponent<Rigidbody>();
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        if (triggerInList.Count > 0)
        {
            // The force is applied every step the boat stays inside, so the total push grows with
            // the time spent in the trigger.
            targetYatchRigidbody.AddForce(triggerTransform.forward * torqueValue, ForceMode.Force);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (TriggerCondition(other))
        {
            // This runs before the Add, so only the first entering collider triggers the effect.
            if (triggerInList.Count == 0)
            {
                OnApplyFlyItem();
            }
            if (!triggerInList.Contains(other))
            {
                triggerInList.Add(other);
            }
        }
    }
    void OnApplyFlyItem()
    {
        GameRunCtrl.GetSingle().OnFlyItemTriggerEnter(this);
        if (flySound != null)
        {
            // The mute state follows the current sound setting each time the effect fires.
            flySound.mute = !Main.GetSingle().isSoundOn;
            flySound.loop = false;
            flySound.volume = 1;
            flySound.Play();
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (TriggerCondition(other))
        {
            if (triggerInList.Contains(other))
            {
                triggerInList.Remove(other);
            }
        }
    }

    bool TriggerCondition(Collider other)
    {
        // Comparing the root object lets colliders on the boat's child objects count; trigger
        // colliders are excluded.
        if (other.transform.root.gameObject == targetYatchRigidbody.gameObject && !other.isTrigger)
        {
            return true;
        }
        return false;
    }
    #region Editor 

    void OnDrawGizmos()
    {
        DrawGizmo(false);
    }

    void OnDrawGizmosSelected()
    {
        DrawGizmo(true);
    }

    void DrawGizmo(bool isSelect = false)
    {


    }
    #endregion
}
