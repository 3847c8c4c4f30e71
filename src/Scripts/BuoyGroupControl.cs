/*
 * Marks a buoy group's start (its own transform) and end points, and hides its helper cube
 * renderers when play starts. Context-menu commands toggle them on and off during editing.
 */
using UnityEngine;

public class BuoyGroupControl : MonoBehaviour {
    public Transform startCubeTransform
    {
        get
        {
            return transform;
        }
    }


    public Transform endCubeTransform;
    public MeshRenderer[] cubeRendes;
	// Use this for initialization
	void Start () {
        
        DisableCubeRender();
	}

    [ContextMenu("EnableCubeRender")]
    public void EnableCubeRender() 
    {
        ToggleCubeRender(true);
    }
    [ContextMenu("DisableCubeRender")]
    public void DisableCubeRender()
    {
        ToggleCubeRender(false);
    }

    public void ToggleCubeRender(bool enable) 
    {
        for (int i = 0; i < cubeRendes.Length; i++)
        {
            // Each entry must be assigned; a null renderer in the array throws here.
            cubeRendes[i].enabled = enable;
        }
    
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
