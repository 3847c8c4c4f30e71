/*
 * Drives the garage screen, where the player browses boats, views speed and handling bars, unlocks
 * boats with coins or a store item, and picks or unlocks body colors. ToggleBoat is the hub. It
 * animates a boat in or out and records the selection in Main, saving it. It then refreshes the
 * stat bars, switches the info panel between the locked and unlocked layouts, fills in the price
 * fields and repaints the saved color. Start loads unlock data, initializes every boat item and
 * shows the saved boat with no animation. The button handlers all lead back to ToggleBoat to
 * refresh the display.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class GarageControl : MonoBehaviour
{
    #region Settings
    public BoatUnlockPrices boatUnlockPrices;

    public ScrollInfo scrollInfo;
    #region BoatList
    public CarSelectItem[] boatList;
    public Transform pages;
    public int maxPageOffset = 10;
    public float tweenDuration = 0.5f;
    public float boatOffset = 0.2f;
    public Vector3 currentPosition;
    public bool tweeningFlag = false;
    public Color enableColor;
    public Color disableColor;

    public Button preBoatButton;
    public Image preBoatButtonImage;
    public Button nextBoatButton;
    public Image nextBoatButtonImage;
    public bool loopBoat = false;

    public int currentBoatIndex;

    #endregion
    #region SelectionInfo
    public int currentBodyColorIndex;
    public UnityEngine.UI.Image maxSpeedSlot;
    public float speedMaxValue;
    public UnityEngine.UI.Image handlingSlot;
    public float handlingMaxValue;

    public Image[] boatColors;
    public List<Button> boatColorUnlock = new List<Button>();
    public List<UnityEngine.UI.Text> boatColorUnlockCoinCount = new List<UnityEngine.UI.Text>();

    public AudioSource bodyColorSound;
    public AudioSource menuClickSound;
    public List<Button> colorSelectIndexButton;

    public RectTransform infoPanel;

    public Button playButton;
    public Image playButtonImage;



    public Button boatCoinUnlock;
    public ImageNumberFont unlockCoinCountText;

    public StoreItem boatUnlockStoreItem;
    public UnityEngine.UI.Text boatUnlockStoreItemPrice;

    public GameObject lockButtonsPanel;
    public RectTransform lockedRectTransform;
    public RectTransform unlockRectTransform;

    #endregion

    public Main MainInstance;

    public Color removeAdsButtonDisableColor;
    public Color removeAdsButtonEnableColor;

    public GameObject addCoinButtonItem;
    public float shakeUnlockScaleDuration = 0.5f;
    public float shakeUnlockScaleStrenght = 0.25f;
    #endregion
    /// <summary>
    /// Set in Awake to the most recently awakened instance; it is null before any Awake has run.
    /// </summary>
    private static GarageControl _instance;

    public static GarageControl GetInstance()
    {
        return _instance;
    }
    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // LoadBoatData must run before ToggleBoat reads boatUnlockFlag and the price arrays.
        boatUnlockPrices = BoatUnlockPrices.GetInstance();
        boatUnlockPrices.LoadBoatData();
        speedMaxValue = LevelTimeManager.GetInstance().speedMaxValue;
        handlingMaxValue = LevelTimeManager.GetInstance().handlingMaxValue;

        MainInstance = Main.GetSingle();
        for (int i = 0; i < boatList.Length; i++)
        {
            boatList[i].Init();
        }
        currentBoatIndex = MainInstance.nowBoatIndex;
        // The saved boat is placed at the origin and shown with a duration of 0, so it appears
        // centered at once. currentBoatIndex already equals the index here, so Show gets the same
        // old and new index.
        boatList[currentBoatIndex].XLocalPosition = 0;
        boatList[currentBoatIndex].YLocalPosition = 0;
        ToggleBoat(MainInstance.nowBoatIndex, true, 0, 0f);

    }

    // Update is called once per frame
    void Update()
    {
        // When boats don't wrap, this greys out Previous at the first boat and Next at the last.
        // ToggleBoat keeps nowBoatIndex equal to currentBoatIndex.
        if (!loopBoat)
        {
            if (MainInstance.nowBoatIndex == 0)
            {
                preBoatButton.enabled = false;
                preBoatButtonImage.color = disableColor;
            }
            else
            {
                preBoatButton.enabled = true;
                preBoatButtonImage.color = enableColor;
            }
            if (MainInstance.nowBoatIndex == boatList.Length - 1)
            {
                nextBoatButton.enabled = false;
                nextBoatButtonImage.color = disableColor;
            }
            else
            {
                nextBoatButton.enabled = true;
                nextBoatButtonImage.color = enableColor;
            }
        }
    }

    public void NextBoat()
    {
        // The outgoing boat must be hidden first: showing the next boat overwrites
        // currentBoatIndex, so hiding afterwards would hide the new boat instead.
        ToggleBoat(currentBoatIndex, false, 1, tweenDuration);
        // Adding the length keeps the sum non-negative before the modulo. With 4 boats, Next from
        // index 3 gives (3+4+1)%4 = 0.
        ToggleBoat((currentBoatIndex + boatList.Length + 1) % boatList.Length, true, 1, tweenDuration);
    }
    public void PreBoat()
    {
        ToggleBoat(currentBoatIndex, false, -1, tweenDuration);
        // With 4 boats, Previous from index 0 gives (0+4-1)%4 = 3.
        ToggleBoat((currentBoatIndex + boatList.Length - 1) % boatList.Length, true, -1, tweenDuration);
    }




    public void ShakeBoatUnlockButtons(Button evt)
    {
        // The shake is killed and the scale reset to one, so a repeated shake starts from normal
        // size rather than from a mid-shake scale.
        DOTween.Kill(boatCoinUnlock.transform, false);
        boatCoinUnlock.transform.localScale = Vector3.one;
        boatCoinUnlock.transform.DOShakeScale(shakeUnlockScaleDuration, shakeUnlockScaleStrenght, 10);

        DOTween.Kill(boatUnlockStoreItem.transform, false);
        boatUnlockStoreItem.transform.localScale = Vector3.one;
        boatUnlockStoreItem.transform.DOShakeScale(shakeUnlockScaleDuration, shakeUnlockScaleStrenght, 10);
    }

    public void OnBoatUnlockClick(Button evt)
    {
        // When the player can't afford the boat, the not-enough-coins dialog shows instead of
        // calling PayCoins.
        if (Main.GetSingle().EnoughtCoin(boatUnlockPrices.boatUnlockCoins[currentBoatIndex]))
        {
            UnlockCurrentBoat(boatCoinUnlock);
        }
        else
        {
            Dialog.ShowDialog(DialogMessage.noEnoughCoins, OnAddCoin);//Show StoreItem
        }
    }

    public void UnlockCurrentBoat(Button evt)
    {
        if (Main.GetSingle().PayCoins(boatUnlockPrices.boatUnlockCoins[currentBoatIndex]))
        {
            UnlockCurrentBoatSuccessed(currentBoatIndex);
        }
    }

    /// <summary>
    /// Records the unlock. When purchaseFlag is set, it also unlocks and saves every color of that
    /// boat and marks ads as removed.
    /// </summary>
    public void UnlockCurrentBoatSuccessed(int boatIndex, bool purchaseFlag = false)
    {
        GoogleAnalyticsV4.instance.LogEvent("Unlock Boat Successed : is purchase ", purchaseFlag.ToString(), "index : ", boatIndex);
        boatUnlockPrices.UnlockBoat(boatIndex);
        if (purchaseFlag)
        {
            for (int i = 0; i < boatList[boatIndex].boatPainter.boatColorsUnlockFlag.Length; i++)
            {
                boatList[boatIndex].boatPainter.boatColorsUnlockFlag[i] = true;
            }
            boatList[boatIndex].boatPainter.SaveBoatData();
            ZallalinSDKManager.GetInstance().SetHasBuyRemoveAds();
        }
        // With onlyRefreshInfo set, the boat isn't animated; the panel just refreshes to the
        // unlocked layout for this boat.
        ToggleBoat(boatIndex, true, 1, 0f, true);

    }
    public void OnAddCoin(Button evt)
    {
        GameCoins.HideAllAddCoinButton();
        StoreControl.ShowStore();
    }


    /// <summary>
    /// With showFlag false, the method only slides the boat out. With showFlag true, it selects and
    /// saves the index even if onlyRefreshInfo skips the animation.
    /// </summary>
    public void ToggleBoat(int index, bool showFlag = true, int moveDirection = 1, float duration = 0.5f, bool onlyRefreshInfo = false)
    {
        if (showFlag)
        {
            if (!onlyRefreshInfo)
            {
                // Show receives the old currentBoatIndex before the next line overwrites it.
                boatList[index].Show(currentBoatIndex, index, moveDirection, duration, boatOffset);
            }
            currentBoatIndex = index;
            MainInstance.nowBoatIndex = currentBoatIndex;
            // The selection is saved every time a boat is shown, locked boats included.
            MainInstance.SaveBoatData();
            boatList[index].FreshData(ref maxSpeedSlot, speedMaxValue, ref handlingSlot, handlingMaxValue);
            if (boatUnlockPrices.boatUnlockFlag[index])
            {
                SetUnlockInfoPanel();
                TogglePlayButton(true);
            }
            else
            {
                TogglePlayButton(false);
                SetLockInfoPanel();
                // For a locked boat, this fills in the coin price and the money price label. It
                // also points the store item at this boat's goodId, with targetNumber set to this
                // boat's index.
                unlockCoinCountText.SetText(boatUnlockPrices.boatUnlockCoins[index].ToString());
                boatUnlockStoreItemPrice.text = "$ " + boatUnlockPrices.priceUnlock[index];
                boatUnlockStoreItem.goodId = boatUnlockPrices.priceGoodId[index];
                boatUnlockStoreItem.targetNumber = index;
            }

            // The lock overlays are refreshed before the boat's saved color index is painted.
            FreshColorUnlockButton(index);
            ToggleColor(index, boatList[index].boatPainter.currentColorIndex, true);
        }
        else
        {

            boatList[index].Hide(moveDirection, duration, boatOffset);
        }


    }

    void TogglePlayButton(bool enable)
    {
        playButton.enabled = enable;
        // The play button reuses the removeAds enabled and disabled colors.
        playButtonImage.color = enable ? removeAdsButtonEnableColor : removeAdsButtonDisableColor;
    }
    #region Button_Events
    public void OnColorlockClick(Button evt)
    {
        if (boatUnlockPrices.boatUnlockFlag[currentBoatIndex])
        {
            // The button's position in boatColorUnlock is used as the color index, so that list
            // must follow the painter's color order. A button not found in the list gives -1 and
            // is ignored.
            int colorIndex = boatColorUnlock.IndexOf(evt);
            if (colorIndex != -1)
            {
                if (Main.GetSingle().EnoughtCoin(boatList[currentBoatIndex].boatPainter.boatColorsUnlockCost[colorIndex]))
                {
                    UnlockCurrentBoatColor(evt);
                }
                else
                {
                    Dialog.ShowDialog(DialogMessage.noEnoughCoins, OnAddCoin);
                }
            }
        }
        else
        {
            Dialog.ShowWarningMessage(DialogMessage.unlockBoatFirstBeforUnlockColor);
            scrollInfo.EndScroll();
            // The scrolling info restarts only after the warning message's display time has
            // passed.
            scrollInfo.BeginScorllWithDelay(Dialog.GetDialog().warningMessageDuration);
            ShakeBoatUnlockButtons(null);

        }

    }
    public void UnlockCurrentBoatColor(Button evt)
    {
        int colorIndex = boatColorUnlock.IndexOf(evt);
        if (colorIndex != -1)
        {
            if (Main.GetSingle().PayCoins(boatList[currentBoatIndex].boatPainter.boatColorsUnlockCost[colorIndex]))
            {
                boatList[currentBoatIndex].boatPainter.SetBoatColorUnlock(colorIndex);
                ToggleColor(currentBoatIndex, colorIndex, true);
                // This refresh hides the lock overlay of the color just bought.
                ToggleBoat(currentBoatIndex, true, 1, 0, true);
            }
        }
        // Logs -1 when the clicked button isn't in boatColorUnlock.
        Debug.Log("UnlockCurrentBoatColor" + colorIndex);
    }



    public void OnColorIndex(Button evt)
    {

        if (boatUnlockPrices.boatUnlockFlag[currentBoatIndex])
        {
            int colorIndex = colorSelectIndexButton.IndexOf(evt);
            if (colorIndex != -1)
            {
                ToggleColor(currentBoatIndex, colorIndex, true);
                // Stopping first restarts the sound from the beginning on rapid clicks.
                if (bodyColorSound.isPlaying)
                {
                    bodyColorSound.Stop();
                }
                bodyColorSound.Play();
            }
        }
        else
        {
            if (menuClickSound.isPlaying)
            {
                menuClickSound.Stop();
            }
            menuClickSound.Play();
            Dialog.ShowWarningMessage(DialogMessage.unlockBoatFirstBeforUnlockColor);
            ShakeBoatUnlockButtons(null);
        }
    }
    #endregion

    public void FreshColorUnlockButton(int boatIndex)
    {
        // The shared UI lists are indexed by this boat's color index, so they need at least as
        // many entries as the boat with the most colors.
        for (int colorIndex = 0; colorIndex < boatList[boatIndex].boatPainter.boatColors.Length; colorIndex++)
        {

            if (!boatList[boatIndex].boatPainter.GetBoatColorUnlock(colorIndex))
            {
                boatColorUnlock[colorIndex].gameObject.SetActive(true);
                boatColorUnlockCoinCount[colorIndex].text = boatList[boatIndex].boatPainter.boatColorsUnlockCost[colorIndex].ToString();
            }
            else
            {
                boatColorUnlock[colorIndex].gameObject.SetActive(false);
            }
            // Swatches show their color even while locked.
            boatColors[colorIndex].color = boatList[boatIndex].boatPainter.boatColors[colorIndex];

        }

    }
    public void ToggleColor(int boatIndex, int colorIndex, bool showFlag)
    {
        if (showFlag)
        {
            boatList[boatIndex].boatPainter.Paint(colorIndex);
        }
        else
        {

        }
    }

    public void GoBack()
    {
        Loading.LoadScene(SceneNameKey.cover);
    }

    public void OnPlay()
    {
        Loading.LoadScene(SceneNameKey.levelselect);
    }

    public void OnStore()
    {
        StoreControl.ShowStore();
    }
    [ContextMenu("SetUnlockInfoPanel")]
    public void SetUnlockInfoPanel()
    {
        // A scale of zero hides the lock buttons while leaving them active.
        lockButtonsPanel.transform.localScale = Vector3.zero;

        infoPanel.localPosition = unlockRectTransform.localPosition;
        // The panel copies the position and height of a placeholder rect, one for each layout.
        infoPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, unlockRectTransform.rect.height);
    }


    [ContextMenu("SetLockInfoPanel")]
    public void SetLockInfoPanel()
    {
        lockButtonsPanel.transform.localScale = Vector3.one;
        infoPanel.localPosition = lockedRectTransform.localPosition;
        infoPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lockedRectTransform.rect.height);
    }
}
