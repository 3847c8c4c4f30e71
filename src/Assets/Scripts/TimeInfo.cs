/*
 * Shows the remaining game time as text and, optionally, as per-character sprite images, and runs
 * a warning click and tween while time is low. FreshTime is the entry point for new time values.
 * Each frame, Update checks the last value against warnLeftTime and the game state from
 * GameRunCtrl.
 */
using UnityEngine;
using UnityEngine.UI;


public class TimeInfo : MonoBehaviour {

    public ImageNumberFontData numberFont;
    public Image[] Timetext; 
    public Text TimetextAll; 
    public string timeLeftHead = "Time:";
    public string timeLeftTail = "s";

    public float currentTime;
    public string splitStr = ":";
    public Color warningColor;
    public Color normalColor;
    public string timeStr;
    string oldTimeStr;
    string timeSubStr;
    public int numLength = 2;
    public int secondDarkNumLength = 2;
    public float warnLeftTime = 5f;

    public AudioSource timeClickSound;

    public GameRunCtrl gameRunCtrl;

	// Use this for initialization
	void Start () {
        gameRunCtrl = GameRunCtrl.GetSingle();
	}
	
	// Update is called once per frame
	void Update () {
        if (currentTime < warnLeftTime && currentTime > 0
            && !gameRunCtrl.iswin
            && !gameRunCtrl.isLose
            && !gameRunCtrl.ispause
            && !gameRunCtrl.getReady.inGetReady)
        {
            PlayWarningTime(true);
        }
        else
        {
            PlayWarningTime(false);
        }
	}

    public void FreshTime(float time)
    {
        currentTime = time;

        // Rounding first keeps the whole and fractional parts consistent. With 2 decimals, 7.456
        // becomes 7.46 and is shown as head + "07" + ".46" + tail, the Substring dropping the
        // leading zero of "0.46".
        time = (float)System.Math.Round(time, secondDarkNumLength, System.MidpointRounding.AwayFromZero);
        timeStr = timeLeftHead + ((int)time).ToString("D2") + (time - (int)time).ToString("f" + secondDarkNumLength.ToString()).Substring(1) + timeLeftTail;

        if (oldTimeStr == timeStr)
        {
            return;
        }

        timeSubStr = timeStr;

        if (TimetextAll != null)
        {
            TimetextAll.text = timeStr;
        }
        if (Timetext.Length < 1)
        {
            if (TimetextAll != null)
            {
                TimetextAll.text = timeStr;
            }
        }
        else
        {
            if (Timetext.Length > 2 && numberFont != null)
            {                
                // Images are filled from the end of the string: Timetext[0] gets the last
                // character, Timetext[1] the one before, and images beyond the string length keep
                // their sprites.
                for (int i = 0; i < Timetext.Length; i++)
                {
                    if (timeSubStr.Length > 0)
                    {
                        Timetext[i].sprite = numberFont.GetSourceSprite(timeSubStr.Substring(timeSubStr.Length - 1, 1))[0];

                        timeSubStr = timeSubStr.Substring(0, timeSubStr.Length - 1);
                    }
                }
            }
        }
    }

    public void FillTimeText()
    {

    }

    public void FreshWarn()
    {
        
    }

    public void PlayWarningTime(bool playFlag)
    {
        // The clip's playing state marks the warning as on, so per-frame calls act only on
        // changes. A clip that ends while the warning still holds is restarted the next frame,
        // along with another tween.
        if (playFlag && !timeClickSound.isPlaying)
        {
            DG.Tweening.DOTween.Kill(TimetextAll, false);
            if (TimetextAll != null)
            {
                TimetextAll.color = normalColor;
            }
            UITween.ShowTween("Time");

            timeClickSound.mute = !Main.GetSingle().isSoundOn;
            timeClickSound.Play();
            Debug.Log("PlayWarningTime " + playFlag);

        }
        else if (!playFlag && timeClickSound.isPlaying)
        {
            DG.Tweening.DOTween.Kill(TimetextAll, false);
            if (TimetextAll != null)
            {
                TimetextAll.color = normalColor;
            }
            timeClickSound.Stop();
            Debug.Log("PlayWarningTime " + playFlag);
        }

        
    }
}
