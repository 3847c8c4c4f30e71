/*
 * Button handlers for the level-select screen: go back to the cover or the garage scene, or start
 * a level unless its LevelItem is locked.
 */
using UnityEngine;

public class LevelSelectCtrl : MonoBehaviour {

	void Start () {
	
	}

	public void GoBack()
	{
		Loading.LoadScene(SceneNameKey.cover, LoadingType.Normal);
	}

	public void BackGarage()
	{
		Loading.LoadScene(SceneNameKey.garageScene, LoadingType.Normal);
	}

	public void OnLevel(LevelItem evt)
	{
        if(!evt.lockFlag)
        {
		    Main.GetSingle().nowlevel = evt.level;
		    Loading.LoadLevel();
        }
	}
}
