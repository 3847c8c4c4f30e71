/*
 * Shows the free-mode button in either a locked state, with its coin price, or an unlocked state.
 * The unlock is saved under the PlayerPrefs key "FreeMode", and Start reads that key to pick the
 * initial state. While the button is locked, Update counts down a random interval and plays a
 * scale or shake tween to draw attention to it. A click enters free mode if it is unlocked.
 * Otherwise it pays unlockCoin and switches to the unlocked layout, or, when coins are short,
 * shows a dialog whose button opens the store.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FreeModeControl : MonoBehaviour {

    #region Settings
    public Button freeModeButton;
    public GameObject lockImages;
    public Text freeModeText;
    public float normalXPosition;
    public float unlockXPosition;
    public float normalFontSize;
    public float unlockFontSize;

    public Text coinText;
    public int unlockCoin = 20000;
    public bool hasUnlock;

    public Vector2 tweenIntervalRandom;
    public float tweenDuration;
    public float tweenStrength =0.2f;
    public Vector3 tweenTargetScale = new Vector3(0.9f, 1.1f, 1);
    public Ease easeType = Ease.OutBack;
    public int loopTime = 2;
    public int vibrato = 10;
    public float randomness = 90;
    public bool useShake;
    #endregion

    /// <summary>
    /// The first pulse fires once this inspector value has run down. After that, Update refills it
    /// with a random time.
    /// </summary>
    public float nextTweenLeftTime;
    /// <summary>
    /// SetNormalState restores this scale after killing any running tween.
    /// </summary>
    public Vector3 oldScale = Vector3.one;
    // Use this for initialization
    void Start()
    {
        // SaveUnlockFreeMode only ever writes 1, so this test matches the saved unlock.
        if (GetIsFreeModeUnlock() == 1)
        {
            SetUnlockstate();
        }
        else
        {
            SetNormalState();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Pulsing only runs while the button is locked. SetUnlockstate sets hasUnlock, which stops
        // the countdown.
        if (!hasUnlock)
        {
            nextTweenLeftTime -= Time.deltaTime;
            if (nextTweenLeftTime <= 0)
            {
                TweenFreemode();
                // The wait is a float between x and y; for example, (3, 6) gives a wait of 3 to 6
                // seconds.
                nextTweenLeftTime = UnityEngine.Random.Range(tweenIntervalRandom.x, tweenIntervalRandom.y);
            }

        }

    }
    #region DOTween
    void TweenFreemode()
    {
        // Killing the running tween first keeps two scale tweens from stacking on the same
        // transform.
        DOTween.Kill(transform, false);
        if (useShake)
        {

            // A Yoyo loop plays forward and then back, so a loopTime of 2 returns the scale near
            // where it started.
            transform.DOShakeScale(tweenDuration, tweenStrength, vibrato, randomness).SetLoops(loopTime, LoopType.Yoyo).SetEase(easeType);

        }
        else
        {
            // SetUpdate(true) runs this tween on unscaled time, so it still plays when
            // Time.timeScale is 0. Only this branch sets it.
            transform.DOScale(tweenTargetScale, tweenDuration).SetEase(easeType).SetUpdate(true).SetLoops(loopTime, LoopType.Yoyo);
        }
    }

    #endregion
    #region SaveAndLoad
    public static void SaveUnlockFreeMode()
    {
        PlayerPrefs.SetInt("FreeMode", 1);
    }

    public static int GetIsFreeModeUnlock()
    {
        // GetInt returns 0 for a missing key, so a fresh install starts locked.
        return PlayerPrefs.GetInt("FreeMode");
    }

    public static bool HasUnlockFreeMode()
    {
        return GetIsFreeModeUnlock() > 0;
    }

    #endregion
    public void OnFreeMode(Button evt)
    {
        if (GetIsFreeModeUnlock() == 1)//Enter FreeMode
        {
            // The round index is reset before loading so free mode always starts from round 0.
            LevelTimeManager.GetInstance().currentFreeModeRoundIndex = 0;
            Loading.LoadFreeMode();
        }
        else //Try to unlock the FreeMode
        {
            // Checking the balance first routes a shortfall to the dialog. The unlock is saved
            // only if PayCoins also succeeds.
            if (Main.GetSingle().EnoughtCoin(unlockCoin))
            {
                if (Main.GetSingle().PayCoins(unlockCoin))
                {
                    SaveUnlockFreeMode();
                    SetUnlockstate();
                }
            }
            else
            {
                Dialog.ShowDialog(DialogMessage.noEnoughCoins, OnAddButton);//Show StoreItem
            }
        }
    }
    [ContextMenu("SetNormalState")]
    public void SetNormalState()
    {
        hasUnlock = false;
        lockImages.SetActive(true);
        coinText.text = unlockCoin.ToString();
        freeModeText.fontSize = (int)normalFontSize;
        freeModeText.rectTransform.localPosition = new Vector3(normalXPosition, freeModeText.rectTransform.localPosition.y, freeModeText.rectTransform.localPosition.z);

        // This stops a pulse that is mid-scale and restores the scale, so the locked button isn't
        // left distorted.
        DOTween.Kill(transform, false);
        transform.localScale = oldScale;
    }

    [ContextMenu("SetUnlockstate")]
    public void SetUnlockstate()
    {
        hasUnlock = true;
        lockImages.SetActive(false);
        coinText.text = unlockCoin.ToString();
        freeModeText.fontSize = (int)unlockFontSize;
        // Only x changes between the two states; y and z keep their current values.
        freeModeText.rectTransform.localPosition = new Vector3(unlockXPosition, freeModeText.rectTransform.localPosition.y, freeModeText.rectTransform.localPosition.z);
    }
    #region StoreItem
    public void OnAddButton(Button evt)
    {
        StoreControl.ShowStore();
    }
    #endregion
}
