/*
 * Hands the Camera a table of 32 per-layer cull distances at start. DefaultData sets every slot to
 * the camera's far clip plane. FreashData replaces only slots at zero or below with the far clip
 * plane, so any positive distance already set in the table is kept.
 */
using UnityEngine;

public class CameraCullByDistanceWithLayer : MonoBehaviour
{
    public string[] layerName = new string[32];

    public float[] cullDistance = new float[32];

    // Use this for initialization
    void Start()
    {
        GetComponent<Camera>().layerCullDistances = cullDistance;
    }

    public void DefaultData()
    {
        for (int i = 0; i < cullDistance.Length; i++)
        {
            cullDistance[i] = GetComponent<Camera>().farClipPlane;
        }
    }

    public void FreashData()
    {
        for (int i = 0; i < cullDistance.Length; i++)
        {
            if (cullDistance[i] <= 0)
            {
                cullDistance[i] = GetComponent<Camera>().farClipPlane;
            }
        }
    }
}
