/*
 * Hides this object's renderer at start but leaves the object active.
 */
using UnityEngine;

public class Out : MonoBehaviour {


	void Start () {
		gameObject.GetComponent<Renderer>().enabled = false;
	}
}
