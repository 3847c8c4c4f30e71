using UnityEngine;

public class SceneLoad : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
		// The boot object persists across scenes, then loads the cover scene.
		DontDestroyOnLoad(gameObject);
		Application.LoadLevel(SceneNameKey.cover);
	}
}
