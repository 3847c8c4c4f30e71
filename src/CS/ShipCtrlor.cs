/*
 * Tracks whether a tk2dButton is held: its down event sets isPress and its up event clears it.
 */
using UnityEngine;

public class ShipCtrlor : MonoBehaviour {
	public tk2dButton ctrltor;
	public bool isPress=false;
	// Use this for initialization
	void Start () {
		ctrltor.ButtonUpEvent+=OnUp;
		ctrltor.ButtonDownEvent+=OnDown;
	}

	void OnDown (tk2dButton evt)
	{
		isPress=true;
	}
	void OnUp (tk2dButton evt)
	{
		isPress=false;
	}
}
