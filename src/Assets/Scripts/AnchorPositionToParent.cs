using UnityEngine;

public class AnchorPositionToParent : MonoBehaviour {

    [ContextMenu("AnchorLocalPositionToZero")]
    public void AnchorLocalPositionToZero()
    {
        if (transform.parent == null) return;
        Vector3 targetPosition=Vector3.zero;

        targetPosition = transform.parent.position - transform.position;

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).position -= targetPosition;
        }
        transform.position = transform.parent.position;
        transform.localPosition = Vector3.zero;
    }
}
