/*
 * Loaded lazily from a Resources prefab as a persistent singleton. It holds per-boat unlock
 * prices, names and purchase ids, plus the unlocked flags, which are saved to PlayerPrefs. It
 * answers which locked boat is affordable and counts deaths per level in memory to decide when to
 * suggest buying a new boat.
 */
using UnityEngine;
using System.Collections.Generic;
public class BoatUnlockPrices : MonoBehaviour {

    public List<int> boatUnlockCoins = new List<int>();
    public List<float> priceUnlock = new List<float>();
    public List<string> priceGoodId = new List<string>();
    public List<bool> boatUnlockFlag = new List<bool>();
    public List<string> boatNames = new List<string>();
    public int deathCountEvery = 5;
    /// <summary>
    /// Maps Main.nowlevel to deaths on that level. It is never saved, so counts last only while
    /// this instance lives.
    /// </summary>
    public Dictionary<int, int> deathLevelCount = new Dictionary<int, int>();
    private static BoatUnlockPrices _Instance = null;
    public static BoatUnlockPrices GetInstance() 
    {
        
        if (_Instance == null) 
        {
            // The Resources prefab must be named after this type; Reset gives the GameObject that
            // same name. Saved flags are merged in before first use.
            _Instance = ((GameObject)Instantiate(Resources.Load(typeof(BoatUnlockPrices).ToString()))).GetComponent<BoatUnlockPrices>();
            _Instance.LoadBoatData();
            DontDestroyOnLoad(_Instance.gameObject);
        }
        return _Instance;
	}
    public void Reset() 
    {
        gameObject.name = typeof(BoatUnlockPrices).ToString();
    }
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void UnlockBoat(int targetBoatIndex)
    {
        // The index is not range-checked; the change is saved at once.
        boatUnlockFlag[targetBoatIndex] = true;
        SaveBoatData();
    }
    [ContextMenu("LoadBoatData")]
    public void LoadBoatData() 
    {
        for (int i = 0; i < boatUnlockFlag.Count;i++)
        {
            // Key "{i}boatUnlockFlag"; the saved value can only add unlocks, never relock a boat
            // marked unlocked in the inspector.
            boatUnlockFlag[i] = boatUnlockFlag[i]? true : PlayerPrefs.GetInt(i.ToString()+"boatUnlockFlag", 0) > 0 ? true : false;
        }   

    }
    [ContextMenu("SaveBoatData")]
    public void SaveBoatData() 
    {
        int tempData = 0;
        for (int i = 0; i < boatUnlockFlag.Count; i++)
        {
            tempData = boatUnlockFlag[i] ? 1 : 0;
            PlayerPrefs.SetInt(i.ToString() + "boatUnlockFlag", tempData);
        }   
    }

    /// <summary>
    /// Returns the lowest index that is locked and costs no more than the cash, or -1. With costs
    /// [0,2000,500], flags [T,F,F] and cash 800, index 2 is returned.
    /// </summary>
    public int HasEnouthCashToBuyNewBoat(int currentCashCount)
    {
        Debug.Log("Current Cash " + currentCashCount.ToString() + " -> HasEnouthCashToBuyNewBoat");
        int unlockIndex = -1;
        for (int i = 0; i < boatUnlockFlag.Count; i++)
        {
            if (!boatUnlockFlag[i])
            {
                if (boatUnlockCoins[i] <= currentCashCount)
                {
                    unlockIndex = i;
                    break;
                }
            }
        }
        return unlockIndex;
    }
    public int NeedToBuyNewBoat()
    {
        // int.MaxValue makes every price affordable, so this returns the first locked boat, or -1
        // when all are unlocked.
        return HasEnouthCashToBuyNewBoat(int.MaxValue);
    }
    [ContextMenu("")]
    public bool RecordDeath()
    {
        bool recordResult = false;
        // The first death on a level stores 1 and returns false. Later deaths increment the count,
        // and every multiple of deathCountEvery (5th, 10th, ...) returns true if some boat is
        // still locked. A deathCountEvery of 0 would throw DivideByZeroException.
        if (deathLevelCount.ContainsKey(Main.GetSingle().nowlevel))
        {
            deathLevelCount[Main.GetSingle().nowlevel]++;
            if (deathLevelCount[Main.GetSingle().nowlevel] % deathCountEvery == 0)
            {
                recordResult = NeedToBuyNewBoat()==-1?false:true;
            }
        }
        else
        {
            deathLevelCount.Add(Main.GetSingle().nowlevel, 1);
        }
        Debug.Log("RecordDeath : Result "+recordResult+" New Level :" + Main.GetSingle().nowlevel + " -> Now Death Count : " + deathLevelCount[Main.GetSingle().nowlevel]);
        return recordResult;
    }

    public string GetBoatName(int boatIndex) 
    {
        if (boatIndex < 0 || boatIndex >= boatNames.Count) 
        {
            return string.Empty; 
        }
        return boatNames[boatIndex];
    }

    /// <summary>
    /// Returns oldIndex unless an earlier boat is locked, in which case it returns the index just
    /// before the first locked one. With flags [T,T,F,F] and oldIndex 3 it returns 1. If boat 0 is
    /// locked and oldIndex &gt; 0 it returns -1. A locked boat at oldIndex itself is kept.
    /// </summary>
    public int checkLastUnlockCar (int oldIndex) 
    {
        for (int i = 0; i < boatUnlockFlag.Count && i <= oldIndex; i++) 
        {
            if (!boatUnlockFlag[i] && oldIndex > i)
            {
                oldIndex = i - 1;
                break;
            }
        } 
        return oldIndex;
    }
}
