/*
 * Keeps this sphere trigger under the active boat every frame. Its position copies the boat body's
 * x and z while y stays fixed at 0, so the area stays at water level while the boat moves or
 * jumps.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(Rigidbody))]
public class BoatAreaTrigger : MonoBehaviour 
{
    public SphereCollider areaColliderTrigger;
    public DW_BoatController targetBoat;
    public Transform bodyTransform;
    public Vector3 targetPosition;
    public void Reset()
    {
        // Unity editor Reset renames the object after this type.
        gameObject.name = typeof(BoatAreaTrigger).ToString();
    }
    public void Awake()
    {
        bodyTransform = transform;
    }


    // Use this for initialization
	void Start () 
    {
        // The boat is fetched here, not in Awake, so Update never runs before targetBoat is set.
        targetBoat = DW_BoatController.GetSingle();
        areaColliderTrigger.enabled = true;
        FreshPosition();
	}
	
	// Update is called once per frame
	void Update () {
        FreshPosition();
	}
void FreshPosition()
{
    targetPosition = targetBoat.body.position;
    targetPosition.y = 0;
    bodyTransform.position = targetPosition;
}
}
