/*
 * A spawn point that makes a hoop when the boat's area trigger enters its sphere, and destroys
 * that hoop when the trigger leaves. Spawning goes through the manager, which applies its
 * probability and distance rules. A new hoop is made only while the manager's list is below the
 * level's target count.
 */
using UnityEngine;

public class CircleTriggerMaker : MonoBehaviour {

    public CircleTriggerMakerManager triggermakerManager;
    public SphereCollider triggerCollider;

    /// <summary>
    /// 制造的圆环
    /// </summary>
    public GameObject currentCircle;

    public void Reset()
    {
        // When the component is reset in the editor, the object is renamed after its type.
        gameObject.name = typeof(CircleTriggerMaker).ToString();
    }
    

	void Start()
    {
	
	}
	
	void Update()
    {
	
	}

    public void OnTriggerEnter(Collider other)
    {
        // The manager can return null, so currentCircle may stay empty and the exit then does
        // nothing.
        if (Condition(other) && triggermakerManager.circleList.Count < LevelTimeManager.GetInstance().targetShowCircleCount)
        {
            currentCircle = triggermakerManager.CreateCircle(transform);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (Condition(other) && currentCircle != null )
        {
            triggermakerManager.RemoveCircle(currentCircle);
            Destroy(currentCircle);
        }
    }

    public bool Condition(Collider other){
        // Only a trigger collider on the "BoatAreaTrigger" layer counts, so the boat's solid
        // colliders are ignored.
        if (other.isTrigger && other.gameObject.layer == LayerMask.NameToLayer("BoatAreaTrigger")){
            return true;
        }
        return false;
    }

    private void OnDrawGizmos()
    {
        DrawGizmo();
    }

    private void OnDrawGizmosSelected()
    {
        DrawGizmo(true);
    }

    private void DrawGizmo(bool isSelect = false)
    {
        Color gizmoColor = isSelect ? Color.red : Color.yellow;
        string selectIconPath = isSelect ? "TriggerPoint/Selected.png" : "TriggerPoint/UnSelected.png";

        Gizmos.color = gizmoColor;
        Gizmos.DrawIcon(transform.position, selectIconPath);

    }

}
