/*
 * Keeps the ship's main camera and a separate first-person camera aimed at looktarget. Start
 * unparents both so they move in world space. Update, by GameRunCtrl's flag, either moves the
 * first camera to firstCameraTransform at its own unchanged height and aims it, or only turns the
 * main camera. SetCamera enables exactly one of the two.
 */
#define CloseLeftTouch
using UnityEngine;

public class ShipCamera : MonoBehaviour
{
	public Transform looktarget;
	public Transform firstCameraTransform;

	private static ShipCamera instance;

	public static ShipCamera GetSingle()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		transform.parent = null;
		firstCamera.gameObject.transform.parent=null;
	}
	private Vector3 firstCameraPosition;

	void Update()
	{
		if (GameRunCtrl.GetSingle().isFristCamera)
		{
			firstCameraPosition =firstCameraTransform.position;
			firstCameraPosition.y=firstCamera.gameObject.transform.position.y;
			firstCamera.gameObject.transform.position=firstCameraPosition;
			firstCamera.gameObject.transform.LookAt(looktarget);
		}
		else
		{
			transform.LookAt (looktarget);
		}
	}
	
	#region 让相机横向跟随，高度始终死Y
	public void FreshPosition(Vector3 newPosition){
		newPosition.y=transform.position.y;
		transform.position=newPosition;
	}
	#endregion
	public Camera firstCamera;
	public void SetCamera(bool isFristCamera)
	{
		firstCamera.enabled=isFristCamera;
		GetComponent<Camera>().enabled=!isFristCamera;
	}
}
