using UnityEngine;

public class CameraConfig : MonoBehaviour
{
    void Start()
    {
        // Fixes the aspect at 1.6 (16:10) whatever the screen size.
        GetComponent<Camera>().aspect = 1.6f;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
