/*
 * An editor helper that copies a world position or rotation from one object and pastes it onto
 * another through the context menu. The static fields act as a clipboard shared by every instance.
 * ExecuteInEditMode lets Update mirror that clipboard into instance fields, so the Inspector shows
 * it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ComponentCopyAndPaste : MonoBehaviour 
{
    public static Vector3 copyPosition;
    public static Vector3 copyRotation;

    public Vector3 currentCopyPosition;
    public Vector3 currentcopyRotation;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        currentCopyPosition = copyPosition;
        currentcopyRotation = copyRotation;
    }

    [ContextMenu("CopyWorldPosition")]
    public void CopyWorldPosition()
    {
        copyPosition = transform.position;
    }

    [ContextMenu("PasteWorldPosition")]
    public void PasteWorldPosition()
    {
        transform.position = copyPosition;
    }

    [ContextMenu("CopyWorldRotation")]
    public void CopyWorldRotation()
    {
        // The rotation is stored as Euler angles and rebuilt with Quaternion.Euler on paste.
        copyRotation = transform.rotation.eulerAngles;
    }

    [ContextMenu("PasteWorldRotation")]
    public void PasteWorldRotation()
    {
        transform.rotation = Quaternion.Euler(copyRotation);
    }
}
