using UnityEngine;
public class LevelPrefabMaker : MonoBehaviour {

    public static string floderPath = "Assets/Resources/";

    // Use this for initialization
    void Awake()
    {
        // Created in Awake, so the UI exists before any Start in the scene runs.
        Instantiate(Resources.Load("UI"));
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
