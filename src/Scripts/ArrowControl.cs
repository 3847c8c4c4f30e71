/*
 * Scrolls an arrow material's texture vertically. A static list lets only the first enabled
 * instance using a given material animate it, so shared materials do not scroll several times per
 * frame. On disable, that instance restores the material's original offset and releases it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowControl : MonoBehaviour {
    public Material arrow;
    public float offsetSpeed;
    public Vector2 materialOffset;
    private bool moveMaterial;
    private Vector2 saveOffset = Vector2.zero;
    public static List<Material> arrowMaterialList = new List<Material>();
	// Use this for initialization
   
    void Awake() 
    {
        if (!arrowMaterialList.Contains(arrow)) 
        {
            arrowMaterialList.Add(arrow);
            moveMaterial = true;
            saveOffset = arrow.mainTextureOffset;
            // The offset is saved so OnDisable can undo the scrolling on the shared material
            // asset.
            materialOffset = saveOffset;
            arrow.mainTextureOffset = materialOffset;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (moveMaterial)
        {
            materialOffset.y += offsetSpeed * Time.deltaTime;
            if (materialOffset.y >= 1)
            {
                // The offset wraps to exactly 0 rather than keeping the overshoot: 0.98 + 0.5*0.05
                // = 1.005 becomes 0.
                materialOffset.y = 0;
            }
            arrow.mainTextureOffset = materialOffset;
        }
	
	}

    void OnDisable()
    {
        if(moveMaterial)
        {
            if(arrowMaterialList.Contains(arrow))
            {
                arrowMaterialList.Remove(arrow);
            }
            arrow.mainTextureOffset = saveOffset;
        }
    }
}
