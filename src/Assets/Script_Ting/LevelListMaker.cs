/*
 * Builds a paged grid of level buttons at startup by cloning a template item once per level and,
 * when a page background is set, one background clone per started page. MakeList records the level
 * total on Main and creates the clones under the template's parent. It then lays them out page by
 * page, in columns and rows, through FreashPosition, and destroys both templates. While
 * freashPosition is set, Update re-runs the layout each frame, so changes to the spacing fields
 * show at once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelListMaker : MonoBehaviour {
    public GameObject copyLevel;
    public GameObject pagebg;
    public Vector2 positionOffset;
    public int tileX = 5;
    public int tileY = 2;
    public bool useYDir = false;
    public float tileXDistance = 10;
    public float tileYDistance = 10;
    public float pageDistance = 1280;
    public bool autoMaker;
    public int makeNumber = 30;
    public bool freashPosition;

    void Awake()
    {
        if(autoMaker)
        MakeList(makeNumber);
    }
    List <GameObject> levelItems= new List<GameObject>();

    public int GetPageCountPer()
    {
        return tileX * tileY;
    }

    public int GetLevelPage(int nowlevel)
    {
        // The int division truncates before CeilToInt sees it, so this gives (nowlevel-1)/perPage
        // rounded down: with 10 per page, level 10 gives 0 and level 11 gives 1.
        return Mathf.CeilToInt((nowlevel-1) / GetPageCountPer());
    }

	public List<GameObject> MakeList(int number){
        Main.GetSingle().totalLevel = number;

        levelItems.Clear();
        int level=0;
        int pageLevel = 0;


        // The bound only caps the loop; the return below ends it once level reaches number.
        // Because that check follows the first clone, a number of zero or less still yields one
        // item.
        for (int kk = 0; kk < 1000000; kk++)
        {

            GameObject levelItem = GameObject.Instantiate(copyLevel);
            levelItem.name = copyLevel.name + "_" + level;
            levelItem.transform.SetParent(copyLevel.transform.parent);
            levelItem.transform.localScale = copyLevel.transform.localScale;
            
            levelItems.Add(levelItem);

            if(pagebg)
            {
                // True on the first item of each page: with 10 per page, kk 0 makes background 0
                // and kk 10 makes background 1, so each started page gets one.
                if(kk/ (tileX* tileY)==pageLevel)
                {
                    GameObject pageBgCopy = GameObject.Instantiate(pagebg);
                    pageBgCopy.transform.parent = pagebg.transform.parent;
                    pageBgCopy.transform.localScale = pagebg.transform.localScale;
                    pageBgCopy.name = pagebg.name + "_" + pageLevel ;

                    if (useYDir)
                    {
                        pageBgCopy.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, pageLevel * pageDistance);
                    }
                    else
                    {
                        pageBgCopy.GetComponent<RectTransform>().anchoredPosition = new Vector2(pageLevel * pageDistance, 0);
                    }
                    // Moving the background to the first sibling slot draws it behind the level
                    // items, since UI renders later siblings on top.
                    pageBgCopy.GetComponent<RectTransform>().SetSiblingIndex(0);

                    pageLevel++;
                }
            }

            level ++;
            if (number <= level)
            {
                FreashPosition();

                // Templates are destroyed once the list is complete, leaving the clones as the
                // only copies.
                Destroy(copyLevel);
                Destroy(pagebg);
                return levelItems;
            }
        }

        // 说明循环出了问题
        return levelItems;
	}

    void FreashPosition()
    {

        int levelIndex = 0;
        // Walks pages, then rows, then columns, placing items in list order. With 5 by 2 tiles,
        // index 12 lands on page 1, row 0, column 2, at x = 1280 + 20 when paging sideways. It
        // returns after the last item, so a partly filled last page stops early.
        for (int page = 0; page < 1000000; page++)
        {
            for (int j = 0; j < tileY; j++)
            {
                for (int i = 0; i < tileX; i++)
                {

                    if (useYDir)
                    {
                        levelItems[levelIndex].GetComponent<RectTransform>().anchoredPosition = new Vector2(tileXDistance * i, pageDistance * page + tileYDistance * j) + positionOffset;
                    }
                    else
                    {
                        levelItems[levelIndex].GetComponent<RectTransform>().anchoredPosition = new Vector2(pageDistance * page + tileXDistance * i, tileYDistance * j) + positionOffset;
                    }
                    
                    levelIndex++;
                    if (levelIndex >= levelItems.Count)
                    {
                        return;
                    }
                }

            }
        }
    }

    void Update()
    {
        // Skipped until a list exists, since the layout indexes levelItems from 0.
        if (levelItems.Count == 0) return;
        if (freashPosition)
        {
            FreashPosition();
        }
    }
}
