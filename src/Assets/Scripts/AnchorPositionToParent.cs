/*
 * Moves this object onto its parent's world position while shifting each child by the opposite
 * amount, so the children keep their world positions; without a parent it does nothing.
 */
using UnityEngine;

public class AnchorPositionToParent : MonoBehaviour {

    [ContextMenu("AnchorLocalPositionToZero")]
    public void AnchorLocalPositionToZero()
    {
        if (transform.parent == null) return;
        Vector3 offset = transform.parent.position - transform.position;

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).position -= offset;
        }
        transform.position = transform.parent.position;
        transform.localPosition = Vector3.zero;
    }
}
