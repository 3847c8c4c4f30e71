/*
 * Switches a character from its animated object to a physics ragdoll. The ragdoll's colliders are
 * disabled in Awake and its object is hidden in Start. ShowDoll re-enables the colliders, detaches
 * and shows the ragdoll with the given velocity, and hides the animated object.
 */
using UnityEngine;
using System.Collections.Generic;

public class RagDollControl : MonoBehaviour {
	public Rigidbody dollGirl;
	public GameObject actionGirlObject;
	public List<Collider> dollColliders=new List<Collider>();

	void Awake() {
		DisableDollCollider();
	}

	// Use this for initialization
	void Start () {
		dollGirl.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowDoll(Vector3 velocity){
		EnableDollCollider();
		// Detaching before activation stops the ragdoll from following its former parent's
		// transform.
		dollGirl.gameObject.transform.parent=null;
		dollGirl.gameObject.SetActive(true);
		dollGirl.velocity=velocity;
		actionGirlObject.SetActive(false);
	}

	[ContextMenu("GetDollColliders")]
	public void GetDollColliders(){
		// Editor command that rebuilds the list from every collider under the ragdoll, including
		// any on its root.
		dollColliders.Clear();
		dollColliders.AddRange(dollGirl.gameObject.GetComponentsInChildren<Collider>());
	}

	[ContextMenu("EnableDollCollider")]
	public void EnableDollCollider(){
		ToggleDollCollider(true);
	}

	[ContextMenu("DisableDollCollider")]
	public void DisableDollCollider(){
		ToggleDollCollider(false);
	}

	public void ToggleDollCollider(bool enable){
		for (int i = 0; i < dollColliders.Count; i++)
		{
			dollColliders[i].enabled=enable;
		}
	}
}
