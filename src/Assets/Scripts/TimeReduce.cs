/*
 * Picks a time penalty from a table, either by hit count or by collision speed, shows it as text
 * with a UI tween, and subtracts it from the game time on GameRunCtrl. The instance is registered
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public enum TimeReduceType
{
    HitCount,                   // 用碰撞次数
    CollisionSpeed,             // 用碰撞速度
}

public class TimeReduce : MonoBehaviour
{

    public Text textItem;

    private static TimeReduce _Instance = null;

    public static TimeReduce GetInstance()
    {
        return _Instance;
    }

    public TimeReduceType timeReduceType = TimeReduceType.CollisionSpeed;
    public int currentHitIndex = 0;

    public int[] timeReduceValue;
    public float collisionSpeedToTimeReduceIndexRatio = 0.1f;

    public string textHead = "-";
    public string textTrail = "S";
    public int defaultTimeReduce = 3;

    void Awake()
    {
        _Instance = this;
    }

    public int GetTimeReduceValue(float collisionSpeed = 0 )
    {
        if (timeReduceType == TimeReduceType.HitCount)
        {
            if (timeReduceValue.Length < 1)
            {
                return defaultTimeReduce;
            }
            else
            {
                // Clamping repeats the last entry once hits run past the end of the table.
                return timeReduceValue[Mathf.Clamp(currentHitIndex, 0, timeReduceValue.Length - 1)];
            }

        }
        else if (timeReduceType == TimeReduceType.CollisionSpeed)
        {
            if (timeReduceValue.Length < 1)
            {
                return defaultTimeReduce;
            }
            // Speed times the ratio is truncated to an index: speed 25 with ratio 0.1 picks entry
            // 2, and any speed past the table picks the last entry.
            return timeReduceValue[Mathf.Clamp((int)(collisionSpeed * collisionSpeedToTimeReduceIndexRatio), 0, timeReduceValue.Length - 1)];
        }
        else
        {
            return defaultTimeReduce;
        }


    }

    public void Show( float collisionSpeed = 0)
    {
        SetReduceValueText(GetTimeReduceValue(collisionSpeed));
        UITween.ShowTween("TimeReduce");

        // Incremented after use, so the first Show reads entry 0 in hit-count mode.
        currentHitIndex++;
    }

    public void SetReduceValueText(int targetValue)
    {
        textItem.text = textHead + targetValue.ToString()+ textTrail;
        GameRunCtrl.GetSingle().gameTime -= targetValue;
    }
}
