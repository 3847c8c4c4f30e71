/*
 * Saves the page shown by a SelectType1 pager to PlayerPrefs and restores it on start. When the
 * current level's page is further along than the saved one, it moves forward to that page first.
 */
using UnityEngine;

public class PageSelectSave : MonoBehaviour {
    public SelectType1 selectType;

    public int oldPage;
    public bool saveSelectPage = true;
    public int pageElementCount = 6;

	// Use this for initialization
    void Start()
    {
        if(saveSelectPage)
        {
            oldPage = LoadPageIndex();
            Debug.Log("old : " + oldPage);

            if(Main.GetSingle().nowlevel < Main.GetSingle().freemodeLevelIndex)
            {

                // With 6 per page, level 13 gives (13-1)/6 = 2, while levels 1 to 6 give page 0.
                int pageLevelSaveIndex = (Main.GetSingle().nowlevel - 1) / pageElementCount;
                if (pageLevelSaveIndex> oldPage)
                {
                    oldPage = pageLevelSaveIndex;
                    SavePageIndex(oldPage);
                }
            }
            selectType.SetToTargetPage(LoadPageIndex());
        }
        else
        {
            // saveSelectPage is false here, so this disables the component and Update stops
            // saving.
            enabled = saveSelectPage;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (selectType.nowPage != oldPage)
        {
            oldPage = selectType.nowPage;
            SavePageIndex(oldPage);
        }
	}
    public void SavePageIndex(int targetIndex)
    {
        PlayerPrefs.SetInt("PageIndex",targetIndex);
    }
    public int LoadPageIndex()
    {
        return PlayerPrefs.GetInt("PageIndex", 0);
    }
}
