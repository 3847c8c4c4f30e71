/*
 * Holds the game's tuning tables as a singleton backed by a prefab. GetInstance loads that prefab
 * on the first call and keeps it across scene loads. The getters turn a level (counted from 1), a
 * round or a boat index (both from 0) into a list position, clamp it into range, and read the
 * value there.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelTimeManager : MonoBehaviour {

    public int defaultCoinCount = 1000;
    // Unlocks every level; stays off in the game.
    public bool debugVersion = false;

    public float speedMaxValue = 30;
    public float handlingMaxValue = 150;

    // Per level, from level 1; a level past the end of a list takes its last value.
    public List<float> gameTimes = new List<float> { 30, 32, 34, 36, 38, 40 };
    public List<int> gameWinCopperCoins = new List<int> { 100, 120, 140, 160, 180, 200 };
    public List<int> gameWinGilverCoins = new List<int> { 200, 240, 280, 320, 360, 400 };
    public List<int> gameWinGoldCoins = new List<int> { 300, 360, 420, 480, 540, 600 };
    public List<float> gameLeftTimeRatios = new List<float> { 10, 12, 14, 16, 18, 20 };

    public float[] starGradePercent = { 0.3f, 0.6f, 1f };

    public int circleSingleScore = 100;
    public List<float> roundTimes = new List<float> { 30, 35, 40, 45, 50 };
    public int currentFreeModeRoundIndex = 0;
    public float flyitemGainTimeCount = 1;
    public int flyItemFirstTriggerAwardCoinCount = 50;
    public int targetShowCircleCount = 3;
    public int targetShowFlyItemCount = 2;

    // Per boat, from boat 0.
    public List<float> createCirclrProbabilities = new List<float> { 0.9f, 0.8f, 0.7f };
    public List<float> createFlyItemProbabilities = new List<float> { 0.5f, 0.6f, 0.7f };

    private static LevelTimeManager _Instance = null;
    public static LevelTimeManager GetInstance()
    {
        if (_Instance == null)
        {
            // The prefab is loaded from a Resources path equal to the class name. Its saved
            // inspector values take the place of the initializers written here.
            _Instance = ((GameObject)Instantiate(Resources.Load(typeof(LevelTimeManager).ToString()))).GetComponent<LevelTimeManager>();
            DontDestroyOnLoad(_Instance.gameObject);
        }
        return _Instance;
    }

    T GetValue<T>(List<T> values, int index)
    {
        // An index below zero gives the first entry and one past the end gives the last. An empty
        // list leaves no valid position, so the lookup throws.
        return values[Mathf.Clamp(index, 0, values.Count - 1)];
    }

    public float GetGameTime(int level)
    {
        // Level 1 reads entry 0, which is 30 s. Level 0 or below also reads the first entry.
        return GetValue(gameTimes, level - 1);
    }

    public int GetGameWinCopperCoin(int level)
    {
        return GetValue(gameWinCopperCoins, level - 1);
    }

    public int GetGameWinGilverCoin(int level)
    {
        return GetValue(gameWinGilverCoins, level - 1);
    }

    public int GetGameWinGoldCoin(int level)
    {
        return GetValue(gameWinGoldCoins, level - 1);
    }

    public float GetGameLeftTimeRatioArray(int level)
    {
        return GetValue(gameLeftTimeRatios, level - 1);
    }

    public float GetRoundTime(int round)
    {
        // Rounds are counted from 0, unlike levels: round 0 gives 30 s, and round 7 gives the last
        // entry, 50 s.
        return GetValue(roundTimes, round);
    }

    public float GetCreateCirclrProbability(int boatIndex)
    {
        // Boat 0 gives 0.9; boat 5 is past the end and gives the last entry, 0.7.
        return GetValue(createCirclrProbabilities, boatIndex);
    }

    public float GetCreateFlyItemProbability(int boatIndex)
    {
        return GetValue(createFlyItemProbabilities, boatIndex);
    }
}
