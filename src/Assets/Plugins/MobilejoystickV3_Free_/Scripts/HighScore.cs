/*
 * Shows a ten-entry high score board kept in PlayerPrefs and animates a new record into its place.
 * Show() toggles the panel. Show(int) loads the saved records, sorts them by score in descending
 * order and fills the rows. After showSpecialRecordDelayTime, EndShow slides specialItem in,
 * shifts the lower rows down, then inserts and saves its record. Before that, the caller fills
 * specialItem with FillNewHighScoreRecord and passes the index from NewModeHighScoreIndex.
 * currentHighScoreRecordList is the single list these methods sort and insert into in place.
 */
using UnityEngine;

using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class HighScore : MonoBehaviour
{

    public string highScoreTweenName = "HighScore";

    public List<HighScoreRecord> currentHighScoreRecordList;

    public List<Sprite> itemRankSprite = new List<Sprite>();

    public GameObject itemsParent;
    public GridLayoutGroup itemParentGridLayoutGroup;
    public List<HighScoreItem> items = new List<HighScoreItem>();

    public float elementInterval = 60;
    public float elementTweenTime = 0.5f;

    public int specialRecordIndex = -1;//>=0:新得分的高分等级 <0：不显示高亮的
    public float showSpecialRecordDelayTime = 0.5f;

    public float firstElementStarPositionY = -80;


    public HighScoreItem specialItem;

    public RectTransform specialItemRectTransform;

    public RectTransform closeRectTransform;

    public Vector3 zoomOutScale = Vector3.one;
    public Vector3 zoomIntScale = Vector3.one * 1.2f;

    public bool inShowState;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Fixed board size. Loading, saving and display all stop at ten entries, so items must hold at
    /// least that many.
    /// </summary>
    public static int HighScoreRrecordCount
    {
        get
        {
            return 10;
        }
    }
    /// <summary>
    /// Runs when specialItem finishes growing. Each row from the new index down moves one interval
    /// lower and its rank grows by one. For index 2, rows 2 to 9 shift and their ranks 3 to 10
    /// become 4 to 11; FreshRankId later clamps 11 to the last sprite.
    /// </summary>
    public void MoveDownElement()
    {

        if (specialRecordIndex >= 0 && specialRecordIndex < items.Count)
        {

            for (int i = specialRecordIndex; i < items.Count; i++)
            {

                items[i].transform.DOLocalMoveY(items[i].transform.localPosition.y - elementInterval, elementTweenTime).SetUpdate(true);
                items[i].targetRankId++;
            }
        }
    }


    [ContextMenu("GetItems")]
    public void GetItems()
    {

        items.Clear();
        items.AddRange(itemsParent.GetComponentsInChildren<HighScoreItem>());
        items.Sort((HighScoreItem a, HighScoreItem b) =>
        {
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });

        FreshItemName();
        FreshRankId();
    }

    [ContextMenu("FreshItemName")]
    public void FreshItemName()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].name = "Item" + (i + 1);
            // Resets each rank to its position, undoing the increments made by MoveDownElement.
            items[i].targetRankId = i + 1;
        }
    }

    [ContextMenu("FreshRankId")]
    public void FreshRankId()
    {
        // The loop runs over the sprite count, so items needs at least as many entries as
        // itemRankSprite. Ranks past the last sprite reuse that sprite.
        for (int i = 0; i < itemRankSprite.Count; i++)
        {
            items[i].rankId.sprite = itemRankSprite[Mathf.Clamp(items[i].targetRankId - 1, 0, itemRankSprite.Count - 1)];
        }

    }

    [ContextMenu("SortRandIdSprite")]
    public void SortRandIdSprite()
    {
        itemRankSprite.Sort((Sprite a, Sprite b) =>
        {
            // Sprites must be named as integers, or int.Parse throws.
            return int.Parse(a.name) - int.Parse(b.name);
        });
    }

    public void LoadLevelSelect(Button evt)
    {
        Main.GetSingle().nowBoatIndex = BoatUnlockPrices.GetInstance().checkLastUnlockCar(Main.GetSingle().nowBoatIndex);
        Loading.LoadScene(SceneNameKey.levelselect);

    }

    [ContextMenu("Show")]
    public void Show()
    {
        // Until free mode is unlocked, a dialog is shown instead, and its callback goes to level
        // select.
        if (!FreeModeControl.HasUnlockFreeMode())
        {
            Dialog.ShowDialog(DialogMessage.unlockFreeModeFirst, LoadLevelSelect);
            return;
        }
        // Clicks made while a panel tween is running are ignored. Otherwise the call toggles
        // between showing and hiding.
        if (UITween.GetIsTweening(highScoreTweenName))
        {
            return;
        }

        if (inShowState)
        {
            Hide();
        }
        else
        {
            inShowState = true;

            // Any pending new-record index stored in PlayerPrefs is picked up here.
            Show(LoadNewRecordIndex());
            UITween.ShowTween(highScoreTweenName);
        }

    }

    public void Show(int newRecordIndex = -1)
    {
        gameObject.SetActive(true);
        if (itemParentGridLayoutGroup == null)
        {
            itemParentGridLayoutGroup = itemsParent.GetComponent<GridLayoutGroup>();
        }
        // The grid positions the rows while they are filled. EndShow disables it so its manual
        // moves are not overwritten.
        itemParentGridLayoutGroup.enabled = true;
        specialItem.transform.localScale = Vector3.zero;
        specialItem.ShowNormal();

        specialRecordIndex = newRecordIndex;

        // The stored index is cleared at once, so the animation plays on one showing only.
        if (specialRecordIndex != -1)
        {
            SaveNewRecordIndex(-1);

        }

        // The board is reloaded every time and replaces currentHighScoreRecordList, so in-memory
        // inserts that were not saved are dropped.
        currentHighScoreRecordList = LoadModeHighScore();
        SortHighScore(ref currentHighScoreRecordList);
        FreshItemName();
        FreshRankId();

        int index = 0;
        for (index = 0; index < currentHighScoreRecordList.Count && index < HighScoreRrecordCount; index++)
        {
            items[index].FreshItem(currentHighScoreRecordList[index]);
        }
        // Remaining rows get null and show the placeholder text.
        for (; index < HighScoreRrecordCount; index++)
        {
            items[index].FreshItem(null);
        }
        DOVirtual.DelayedCall(showSpecialRecordDelayTime, EndShow);
    }


    public void EndShow()
    {

        if (specialRecordIndex >= 0 && specialRecordIndex < items.Count)
        {

            itemParentGridLayoutGroup.enabled = false;

            Debug.Log("Special Index " + specialRecordIndex);

            specialItemRectTransform = specialItem.GetComponent<RectTransform>();
            specialItemRectTransform.DOKill();
            // The special item starts just below the last row: with the defaults and ten items,
            // -80 - 60 * 10 = -680.
            specialItemRectTransform.localPosition = new Vector3(specialItemRectTransform.localPosition.x, firstElementStarPositionY - (elementInterval * items.Count), specialItemRectTransform.localPosition.z);

            // Timeline in tween-time units t: grow to zoomIntScale over t/2, then shift the rows;
            // slide to -80 - index * 60 starting at t; shrink back with an overshoot starting at
            // 2t and refresh the rank sprites; start the special effects at 3t. SetUpdate(true)
            // makes each tween ignore Time.timeScale.
            specialItemRectTransform.DOScale(zoomIntScale, elementTweenTime * 0.5f).OnComplete(MoveDownElement).SetUpdate(true);

            Debug.Log("Init Positon " + specialItemRectTransform.localPosition.y + " TargetPosition " + (firstElementStarPositionY - (specialRecordIndex * elementInterval)));
            specialItemRectTransform.DOLocalMoveY(firstElementStarPositionY - (specialRecordIndex * elementInterval), elementTweenTime).SetDelay(elementTweenTime).SetUpdate(true);

            specialItemRectTransform.DOScale(zoomOutScale, elementTweenTime).SetDelay(elementTweenTime * 2).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(FreshRankId);


            DOVirtual.DelayedCall(elementTweenTime * 3f, specialItem.ShowSpecial);

            // The record is inserted and saved while the animation is still running.
            AddModeHighScoreIndex(specialItem.targetRecrod, specialRecordIndex);

        }


    }

    /// <summary>
    /// Prepares specialItem before Show(int) is called. The rank sprite comes from the zero-based
    /// index, clamped to the sprite list, and then the record text is filled in.
    /// </summary>
    public void FillNewHighScoreRecord(HighScoreRecord newRecord, int newHighScoreIndex)
    {
        Debug.Log("FillNewHighScoreRecord" + newRecord.ToString() + " TargetSpecial Index " + newHighScoreIndex);

        specialItem.targetRankId = newHighScoreIndex + 1;
        specialItem.rankId.sprite = itemRankSprite[Mathf.Clamp(specialItem.targetRankId - 1, 0, itemRankSprite.Count - 1)];
        specialItem.rankId.SetNativeSize();
        specialItem.FreshItem(newRecord);


    }

    public void Hide()
    {
        inShowState = false;
        UITween.HideTween(highScoreTweenName);
    }

    public void ShakeClose()
    {
        closeRectTransform.DOShakeScale(0.5f, 0.5f, 10, 90);
        closeRectTransform.DOScale(Vector3.one, 0.1f).SetDelay(0.5f);

    }


    public int LoadNewReocrdCount()
    {

        return PlayerPrefs.GetInt(PlayPrefKeys.newRecordCount, 0);

    }

    public void IncreaseNewReocrdCount()
    {
        PlayerPrefs.SetInt(PlayPrefKeys.newRecordCount, LoadNewReocrdCount() + 1);
    }

    public static int LoadNewRecordIndex()
    {
        return PlayerPrefs.GetInt(PlayPrefKeys.newRecordIndex, -1);
    }
    [ContextMenu("SaveNewRecordIndex")]
    public void SaveNewRecordIndex()
    {
        SaveNewRecordIndex(specialRecordIndex);
    }
    public static void SaveNewRecordIndex(int targetIndex)
    {
        PlayerPrefs.SetInt(PlayPrefKeys.newRecordIndex, targetIndex);
    }

    /// <summary>
    /// 保存最佳分数
    /// </summary>
    /// <param name="targetScore"></param>
    /// <returns></returns>
    public bool SaveBestScore(int targetScore)
    {
        // A missing or empty key parses to score -1, so any score of -1 or more is saved the first
        // time. An equal score also overwrites. The saved name is always the default "Player".
        HighScoreRecord oldRecord = HighScoreRecord.Parse(PlayerPrefs.GetString(PlayPrefKeys.BestScore, string.Empty));

        if (oldRecord.score > targetScore)
        {
            return false;
        }

        HighScoreRecord newRecord = new HighScoreRecord();
        newRecord.score = targetScore;
        PlayerPrefs.SetString(PlayPrefKeys.BestScore, newRecord.ToString());
        return true;
    }

    public HighScoreRecord LoadBestScore()
    {
        return HighScoreRecord.Parse(PlayerPrefs.GetString(PlayPrefKeys.BestScore, string.Empty));
    }

    public HighScoreRecord CreateCurrentNewRecord(string playerName, int score)
    {
        HighScoreRecord newRecord = new HighScoreRecord();
        newRecord.playerName = playerName;
        newRecord.score = score;
        return newRecord;
    }

    /// <summary>
    /// 查看没排序的List,返回新的高分ID（-1：没有新分数）
    /// </summary>
    /// <param name="score"></param>
    /// <returns></returns>
    public int NewModeHighScoreIndex(int score)
    {
        // The returned position goes before the first strictly lower score, so ties rank after
        // older entries. On [500, 300, 300], 400 gives 1 and 300 gives 3. A full board with no
        // lower score gives -1, as do scores of 0 or less.
        int newIndex = -1;

        List<HighScoreRecord> highScoreList = currentHighScoreRecordList;
        //降序排序
        if (highScoreList == null || score <= 0)//之前没有记录的时候不会保存记录
        {
            return newIndex;
        }

        // This sorts currentHighScoreRecordList itself, since highScoreList refers to the same
        // list.
        SortHighScore(ref highScoreList);

        for (int i = 0; i < highScoreList.Count && i < HighScoreRrecordCount; i++)
        {
            if (highScoreList[i].score < score)
            {
                newIndex = i;
                break;
            }
        }

        if (newIndex == -1 && highScoreList.Count < HighScoreRrecordCount)
        {
            newIndex = highScoreList.Count;
        }

        return newIndex;
    }

    /// <summary>
    /// 按照高分的排列保存一个新的记录
    /// </summary>
    /// <param name="newRecord"></param>
    /// <param name="newHighScoreIndex"></param>
    /// <param name="saveHighScore"></param>
    /// <param name="reSortOldList"></param>
    /// <returns></returns>
    public int AddModeHighScoreIndex(HighScoreRecord newRecord, int newHighScoreIndex, bool saveHighScore = true, bool reSortOldList = true)
    {
        // Inserts into currentHighScoreRecordList itself. The list may grow past ten, but
        // SaveModeHighScore writes only the first ten, so the lowest record drops off the saved
        // board.
        List<HighScoreRecord> highScoreList = currentHighScoreRecordList;

        if (highScoreList == null)
        {
            return -1;
        }

        // Returns -1 and changes nothing when the index means no new record or lies past the
        // board.
        if (newHighScoreIndex == -1 || newHighScoreIndex >= HighScoreRrecordCount)
        {
            return -1;
        }

        if (reSortOldList)
        {
            SortHighScore(ref highScoreList);
        }

        // An index at or past the end appends; for example, index 3 on a three-entry list.
        if (newHighScoreIndex >= highScoreList.Count)
        {
            highScoreList.Add(newRecord);

        }
        else
        {
            highScoreList.Insert(newHighScoreIndex, newRecord);
        }
        if (saveHighScore)
        {
            SaveModeHighScore(highScoreList);

        }
        return newHighScoreIndex;



    }

    /// <summary>
    /// Sorts in place by score only. Any other sort option leaves the list unchanged.
    /// </summary>
    public void SortHighScore(ref List<HighScoreRecord> records, HighScoreRecordSortOption sortType = HighScoreRecordSortOption.ByScore, HighScoreRecordSortDirection direction = HighScoreRecordSortDirection.Decrease)
    {
        if (records == null)
        {
            return;
        }
        if (sortType == HighScoreRecordSortOption.ByScore)
        {
            if (direction == HighScoreRecordSortDirection.Decrease)//降序排列
            {
                records.Sort((HighScoreRecord a, HighScoreRecord b) =>
                {
                    return b.score - a.score;
                });
            }
            else
            {
                records.Sort((HighScoreRecord a, HighScoreRecord b) =>
                {
                    return a.score - b.score;
                });
            }

        }
    }

    //保存传进来的排行榜，返回最新的排行榜,默认按分数降序排列
    public List<HighScoreRecord> SaveModeHighScore(List<HighScoreRecord> records)
    {
        SortHighScore(ref records);

        // Writes the slots HighScore(0) through HighScore(9) in rank order. Slots past the list
        // length are left as they were.
        for (int i = 0; i < HighScoreRrecordCount && i < records.Count; i++)
        {
            PlayerPrefs.SetString(PlayPrefKeys.HighScore(i), records[i].ToString());
        }
        return records;
    }

    public List<HighScoreRecord> LoadModeHighScore()
    {
        List<HighScoreRecord> records = new List<HighScoreRecord>();

        // Loading stops at the first slot that parses to -1, so records after a gap are not
        // loaded.
        for (int i = 0; i < HighScoreRrecordCount; i++)
        {
            HighScoreRecord currentRecord = HighScoreRecord.Parse(PlayerPrefs.GetString(PlayPrefKeys.HighScore(i), string.Empty));
            if (currentRecord.score != -1)
            {
                records.Add(currentRecord);
            }
            else
            {
                break;
            }
        }

        return records;
    }


    private static HighScore _instance = null;

    /// <summary>
    /// Set in Awake, so this returns null until a HighScore has woken.
    /// </summary>
    public static HighScore GetInstance()
    {
        return _instance;
    }


}
