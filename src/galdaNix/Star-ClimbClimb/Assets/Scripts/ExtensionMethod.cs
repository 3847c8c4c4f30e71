/*
 * Stateless static helpers. They cover tolerance-based float comparison, a desktop-platform check,
 * angle wrapping, clock-style time formatting, path shortening, play-aware destruction, fixed-step
 * movement toward a value, and position swaps for transforms.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class ExtensionMethod
{
    public static float FloatPrecision
    {
        get
        {
            return 0.0001f;
        }
    }

    /// <summary>
    /// Equal when the gap is under 0.0001: 0.30001 matches 0.3, but 0.3002 does not.
    /// </summary>
    public static bool FloatEqule(this float a, float b)
    {
        if (Mathf.Abs(a - b) < FloatPrecision)
        {
            return true;
        }
        return false;
    }

    public static bool FloatEquleZero(this float a)
    {
        return FloatEqule(a, 0);
    }

    public static bool PcPlatform
    {
        get
        {
            // True for Windows and macOS editors, players and web players; false for every other
            // platform.
            if (Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.WindowsPlayer ||
                    Application.platform == RuntimePlatform.WindowsWebPlayer ||
                    Application.platform == RuntimePlatform.OSXEditor ||
                    Application.platform == RuntimePlatform.OSXPlayer ||
                    Application.platform == RuntimePlatform.OSXWebPlayer
                    )
            {
                return true;
            }

            return false;
        }
    }

    public static Vector3 RepeatVectorBy180(Vector3 targetVector)
    {
        // Wraps each angle into [-180, 180): 270 becomes -90, and 180 becomes -180.
        targetVector.x = Mathf.Repeat(targetVector.x + 180, 360.0f) - 180;
        targetVector.y = Mathf.Repeat(targetVector.y + 180, 360.0f) - 180;
        targetVector.z = Mathf.Repeat(targetVector.z + 180, 360.0f) - 180;
        return targetVector;
    }

    public static Vector3 RepeatVectorBy360(Vector3 targetVector)
    {
        // Wraps each angle into [0, 360): -90 becomes 270, and 360 becomes 0.
        targetVector.x = Mathf.Repeat(targetVector.x + 0, 360.0f) - 0;
        targetVector.y = Mathf.Repeat(targetVector.y + 0, 360.0f) - 0;
        targetVector.z = Mathf.Repeat(targetVector.z + 0, 360.0f) - 0;
        return targetVector;
    }

    public static string GetTimeTypeString(float secondValue, int numLength = 2, string splitStr = ":", int decimalPlaces = 0, bool longType = false)
    {
        string returnValue = string.Empty;
        // Rounding happens before the split, so 59.96 s with one decimal becomes 60.0 and prints
        // "01:00.0".
        if (decimalPlaces > 0)
        {
            secondValue = (float)System.Math.Round(secondValue, decimalPlaces, System.MidpointRounding.AwayFromZero);
        }
        int totalSec = Mathf.FloorToInt(secondValue);
        int h = (totalSec / 3600);
        int m = ((totalSec % 3600) / 60);
        int s = (totalSec % 60);
        string strFormat = "D" + numLength;
        if (longType)
        {
            returnValue += h.ToString(strFormat) + splitStr + m.ToString(strFormat) + splitStr + s.ToString(strFormat);
        }
        else
        {
            // The short form folds hours into minutes: 3725 s gives "62:05", while the long form
            // gives "01:02:05".
            returnValue += (h * 60 + m).ToString(strFormat) + splitStr + s.ToString(strFormat);
        }

        if (decimalPlaces > 0)
        {
            // Formats only the fraction and drops its leading digit: 12.5 s with one decimal
            // appends ".5" to give "00:12.5".
            returnValue += (secondValue - totalSec).ToString("F" + decimalPlaces).Substring(1);
        }
        return returnValue;
    }

    public static string GetShortProjectPath(string path)
    {
        string[] strs = path.Split('/');
        string returnValue = path;
        // Shortens only paths over 50 characters with more than 4 segments. It keeps the first
        // segment and the third- and second-to-last, dropping the last: "a/b/c/d/e/f" becomes
        // "a/.../d/e".
        if (path.Length > 50 && strs.Length > 4)
        {
            returnValue = strs[0] + "/.../" + strs[strs.Length - 3] + "/" + strs[strs.Length - 2];
        }
        return returnValue;
    }

    public static void DestroyObject(Object targetObject)
    {
        // Destroy is deferred and used in play mode; outside play mode DestroyImmediate is used.
        if (Application.isPlaying)
        {
            GameObject.Destroy(targetObject);
        }
        else
        {
            GameObject.DestroyImmediate(targetObject);
        }
    }

    public static float MoveTowards(float currentValue, float targetValue, float maxDelta)
    {
        // Steps by maxDelta until the gap is within its size, then snaps: from 10 toward 3 with 4
        // it gives 6, then 3.
        if (Mathf.Abs(currentValue - targetValue) > Mathf.Abs(maxDelta))
        {
            if (currentValue > targetValue)
            {
                currentValue -= maxDelta;
            }
            else
            {
                currentValue += maxDelta;
            }
        }
        else
        {
            currentValue = targetValue;
        }
        return currentValue;
    }

    /// <summary>
    /// Swaps through a temporary vector, in local space by default or in world space when
    /// localPosition is false.
    /// </summary>
    public static void SwapPosition(ref Transform a, ref Transform b, bool localPosition = true)
    {
        Vector3 tempPos;
        if (localPosition)
        {
            tempPos = a.localPosition;
            a.localPosition = b.localPosition;
            b.localPosition = tempPos;
        }
        else
        {
            tempPos = a.position;
            a.position = b.position;
            b.position = tempPos;
        }
    }

    /// <summary>
    /// A separate RectTransform overload exists because ref arguments must match the parameter type
    /// exactly.
    /// </summary>
    public static void SwapPosition(ref RectTransform a, ref RectTransform b, bool localPosition = true)
    {
        Vector3 tempPos;
        if (localPosition)
        {
            tempPos = a.localPosition;
            a.localPosition = b.localPosition;
            b.localPosition = tempPos;
        }
        else
        {
            tempPos = a.position;
            a.position = b.position;
            b.position = tempPos;
        }
    }

    public static void Quit()
    {
        Application.Quit();
    }
}
