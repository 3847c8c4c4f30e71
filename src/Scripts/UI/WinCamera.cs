using UnityEngine;

public class WinCamera : MonoBehaviour {
	private Transform ship;
	// Use this for initialization
	void Start () 
	{
		ship = DW_BoatController.GetSingle().gameObject.transform;
		// The camera stays off until gamerunctrl.iswin is set. From then on it is enabled and aims
		// at the boat every frame.
		gameObject.GetComponent<Camera>().enabled=false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Main.GetSingle().gamerunctrl.iswin)
		{
			gameObject.GetComponent<Camera>().enabled=true;
			if (gameObject.GetComponent<Camera>().enabled)
			{
				transform.LookAt(ship);
			}
		}
	}
}
