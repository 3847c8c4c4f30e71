/*
 * Placed in a scene as a spawn marker. On Awake it drops itself to y = 0 and spawns the boat
 * prefab selected by Main.nowBoatIndex at its own pose. It registers that boat as the
 * DW_BoatController singleton, then destroys its own GameObject. Static helpers save and restore a
 * transform's position and Euler rotation through six PlayerPrefs floats.
 */
using UnityEngine;

public class BoatLoader : MonoBehaviour {

    public DW_BoatController[] boatPrefabs;

    static private BoatLoader _instance;

    static public BoatLoader GetInstance() 
    {
        return _instance;
	}

    void Awake() 
    {
        _instance = this;
        LoadBoat();
	}

     public void LoadBoat() 
     {
        Transform t = transform;
        t.position = new Vector3(t.position.x, 0, t.position.z);


        // The spawned boat is registered before this marker is destroyed, so other Start methods
        // (such as BoatAreaTrigger's) can fetch it through GetSingle.
        DW_BoatController.SetSingle(((GameObject)Instantiate(boatPrefabs[ClampBoatIndex()].gameObject, gameObject.transform.position, gameObject.transform.rotation)).GetComponent<DW_BoatController>());

        Destroy(gameObject);
	}

    /// <summary>
    /// Writes the clamped index back into Main, so later readers see the boat actually spawned.
    /// With 3 prefabs, an index of 5 becomes 2. At least one prefab is required.
    /// </summary>
    int ClampBoatIndex() 
    {
        Main.GetSingle().nowBoatIndex = Mathf.Clamp(Main.GetSingle().nowBoatIndex, 0, boatPrefabs.Length - 1);
        return Main.GetSingle().nowBoatIndex;
    }

    public static void SaveBoadLoaderTransform(Transform targetTransform)
    {
        PlayerPrefs.SetFloat("BoatLoaderPositionX", targetTransform.position.x);
        PlayerPrefs.SetFloat("BoatLoaderPositionY", targetTransform.position.y);
        PlayerPrefs.SetFloat("BoatLoaderPositionZ", targetTransform.position.z);
        PlayerPrefs.SetFloat("BoatLoaderRotationX", targetTransform.rotation.eulerAngles.x);
        PlayerPrefs.SetFloat("BoatLoaderRotationY", targetTransform.rotation.eulerAngles.y);
        PlayerPrefs.SetFloat("BoatLoaderRotationZ", targetTransform.rotation.eulerAngles.z);
    }
    /// <summary>
    /// Each component falls back to the transform's current value when its key is absent, so an
    /// unsaved transform is left unchanged. Rotation is rebuilt from stored Euler angles.
    /// </summary>
    public static void LoadBoatLoaderTransform(ref Transform targetTransform)
    {
        Vector3 tempPosition;
        Vector3 tempRotation;
        tempPosition.x = PlayerPrefs.GetFloat("BoatLoaderPositionX", targetTransform.position.x);
        tempPosition.y = PlayerPrefs.GetFloat("BoatLoaderPositionY", targetTransform.position.y);
        tempPosition.z = PlayerPrefs.GetFloat("BoatLoaderPositionZ", targetTransform.position.z);
        targetTransform.position = tempPosition;

        tempRotation.x = PlayerPrefs.GetFloat("BoatLoaderRotationX", targetTransform.rotation.eulerAngles.x);
        tempRotation.y = PlayerPrefs.GetFloat("BoatLoaderRotationY", targetTransform.rotation.eulerAngles.y);
        tempRotation.z = PlayerPrefs.GetFloat("BoatLoaderRotationZ", targetTransform.rotation.eulerAngles.z);
        targetTransform.rotation = Quaternion.Euler(tempRotation);
    }
}
