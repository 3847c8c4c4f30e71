/*
 * Sets the road's texture tiling from its size: every material's main and _BumpMap scales take the
 * object's x and z scale, then materials 2 and 0 get their own main tiling.
 */
using UnityEngine;

public class RoadControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		FreshPosition();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	float scaleUnit = 2;
	public void FreshPosition()
	{
		Vector2 _scale = Vector2.one;
		_scale.x = transform.localScale.x;
		_scale.y = transform.localScale.z;

		for(int i = 0; i < GetComponent<Renderer>().materials.Length; i++)
		{
			GetComponent<Renderer>().materials[i].mainTextureScale = _scale;
			GetComponent<Renderer>().materials[i].SetTextureScale("_BumpMap", _scale);
		}

		// Needs at least three materials. For example, a scale of (4,1,10) gives material 2 a
		// tiling of (1,10) and material 0 a tiling of (2,5).
		_scale.x  = 1;
		GetComponent<Renderer>().materials[ 2 ].mainTextureScale = _scale;
		_scale.x = scaleUnit;
		_scale.y /= scaleUnit;

		GetComponent<Renderer>().materials[0].mainTextureScale = _scale;
	}
}
