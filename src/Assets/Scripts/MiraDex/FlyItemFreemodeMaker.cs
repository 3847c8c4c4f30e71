/*
 * A spawn point that makes a flying item through the manager when the boat's area trigger enters
 * its sphere, and destroys that item when the trigger leaves. A new item is made only while the
 * manager's flying-item list is below the level's target count. The manager may return null, and
 * in that case the exit does nothing.
 */
using UnityEngine;

public class FlyItemFreemodeMaker : MonoBehaviour {

    public CircleTriggerMakerManager triggermakerManager;
    public SphereCollider triggerCollider;

    /// <summary>
    /// 制造的飞行物
    /// </summary>
    public GameObject currentflyItem;

    public void Reset()
    {
        // When the component is reset in the editor, the object is renamed after its type.
        gameObject.name = typeof(FlyItemFreemodeMaker).ToString();
    }
    

	void Start()
    {
	
	}
	
	void Update()
    {
	
	}

    public void OnTriggerEnter(Collider other)
    {
        if (Condition(other) && triggermakerManager.flyItemList.Count < LevelTimeManager.GetInstance().targetShowFlyItemCount)
        {
            // A null result from the manager leaves nothing to remove on exit.
            currentflyItem = triggermakerManager.CreateFlyItem(transform);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (Condition(other) && currentflyItem != null )
        {
            triggermakerManager.RemoveFlyitem(currentflyItem);
            // The item is dropped from the manager's list before it is destroyed, so the count
            // check sees the free slot.
            Destroy(currentflyItem);
        }
    }

    public bool Condition(Collider other){
        // Only a trigger collider on the "BoatAreaTrigger" layer counts.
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
