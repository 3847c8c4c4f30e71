/*
 * Turns this object about the vertical axis toward the target given through SetLookTarget, taking
 * only the yaw from pointer's LookAt. It is hidden while it has no target.
 */
using UnityEngine;

public class LookPark : MonoBehaviour {

	public Transform pointer;
	public Transform look;

	void Start () {
		gameObject.SetActive(false);
	}

	void Update () {

		if(look == null)
		{
			return;
		}

		pointer.LookAt(look);
		transform.rotation =  Quaternion.Euler(0, pointer.rotation.eulerAngles.y,0);
	}

	public void SetLookTarget(Transform target)
	{
		look = target;
		if(look == null)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}
}
