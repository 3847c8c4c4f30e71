/*
 * Runs one lazily created message box in two modes. The first is a normal dialog with yes/no or OK
 * buttons, a backdrop and caller callbacks. The second is a timed warning whose text flashes and
 * which closes itself. Static entry points instantiate the prefab from Resources on first use and
 * reuse that instance afterwards. Each show clears every callback, sets which texts and buttons
 * are visible, and calls a mode-specific sound hook. A button click fires its event with the
 * source button saved at show time, then closes the box; closing fires OnClosed and deactivates
 * the object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class Dialog : PropertyAccessor
{
    [Header("Other Property")]
    public Button yesButton;
    public RectTransform yesButtonRectTransform;
    public Button noButton;
    public RectTransform noButtonRectTransform;
    public Button okButton;
    public RectTransform okButtonRectTransform;

    /// <summary>
    /// The last message shown; it is passed to PlaySound on show, backdrop press and shake.
    /// </summary>
    public string targetMessage;
    public Button backdropButton;
    public RectTransform messageFrameBg;
    public RectTransform messageRoot;
    public Text messageTextMesh;
    public Text warnMessageTextMesh;

    /// <summary>
    /// A backdrop press shrinks messageRoot to noticeScaleValue over half of noticeScaleTime, and a
    /// release restores it over the other half.
    /// </summary>
    public float noticeScaleTime = 0.25f;
    public float noticeScaleValue = 0.9f;

    /// <summary>
    /// TweenShow resets messageRoot to initRootScale and tweens it to targetRootScale.
    /// </summary>
    public Vector3 initRootScale = Vector3.one * 0.5f;
    public Vector3 targetRootScale = Vector3.one;
    public float tweenMessageRootDuration = 0.25f;
    public Ease tweenMessageRootEase = Ease.OutBack;

    public float warningMessageDuration = 1f;
    /// <summary>
    /// Countdown for warning mode, reloaded from warningMessageDuration on each warning; the box
    /// closes when it drops below zero.
    /// </summary>
    public float warningMessageDurationLeftTime = 1f;

    /// <summary>
    /// Handed to the yes, no and OK callbacks in place of the clicked button.
    /// </summary>
    Button returnSourceButton;

    public Color warnNormalColor;
    public Color warnHighLightColor;

    /// <summary>
    /// Lengths of the highlight and normal flash phases. warnFlashIntervalLeft counts down the
    /// current phase, and warnFlashHighLightFlag says which phase it is.
    /// </summary>
    public float warnFlashHighLightInterval;
    public float warnFlashNormalInterval;
    public float warnFlashIntervalLeft;
    public bool warnFlashHighLightFlag;

    public bool isWarningDialog = false;
    /// <summary>
    /// When true, the warning color fades across each phase instead of switching at phase changes.
    /// </summary>
    public bool warningLinearColorChange = false;

    public bool yesButtonInLeftSide = false;

    /// <summary>
    /// True from a normal show until CloseDialog; warning mode never sets it.
    /// </summary>
    public bool inShowing = false;

    /// <summary>
    /// The single shared instance, created by GetDialog and returned by every static show call.
    /// </summary>
    static Dialog currentDialog = null;
    public static Dialog GetDialogWithoutCreate()
    {
        return currentDialog;
    }

    public static Dialog GetDialog()
    {
        if (currentDialog == null)
        {
            // Loads "Prefab/Dialog" from Resources, since the type name has no namespace. Later
            // calls reuse the stored instance until it is destroyed.
            currentDialog = ((GameObject)Instantiate(Resources.Load("Prefab/" + typeof(Dialog).ToString()))).GetComponent<Dialog>();
        }
        return currentDialog;
    }

    public static Dialog ShowWarningMessage(string message)
    {
        GetDialog().CurrentDialogShowWarningMessage(message);
        return currentDialog;
    }

    public void CurrentDialogShowWarningMessage(string message)
    {
        gameObject.SetActive(true);
        // Reloading the countdown gives a repeated warning its full duration again.
        warningMessageDurationLeftTime = warningMessageDuration;

        isWarningDialog = true;

        // All callbacks are cleared, so nothing from an earlier dialog fires when the warning
        // closes itself.
        OnYes = null;

        OnNo = null;

        OnOk = null;

        OnClosed = null;

        // With the backdrop hidden and the frame scaled to zero, only the warn text stays visible.
        backdropButton.gameObject.SetActive(false);
        messageFrameBg.localScale = Vector3.zero;

        targetMessage = message;
        messageTextMesh.text = string.Empty;
        warnMessageTextMesh.text = message;
        warnMessageTextMesh.color = warnNormalColor;
        messageTextMesh.gameObject.SetActive(false);
        warnMessageTextMesh.gameObject.SetActive(true);

        yesButton.gameObject.SetActive(false);

        noButton.gameObject.SetActive(false);

        okButton.gameObject.SetActive(false);

        gameObject.SetActive(true);
        PlaySound(targetMessage);
    }

    public static Dialog ShowDialog(string message, System.Action<Button> yesAction = null, System.Action<Button> noAction = null, Button sourceButton = null, System.Action<Button> closeAction = null, bool yesButtonInLeftSide = false)
    {
        GetDialog().CurrentDialogShowDialog(message, yesAction, noAction, sourceButton, closeAction, yesButtonInLeftSide);
        return currentDialog;
    }
    public void CurrentDialogShowDialog(string message, System.Action<Button> yesAction, System.Action<Button> noAction, Button sourceButton, System.Action<Button> closeAction, bool yesButtonInLeftSide)
    {
        Debug.Log("Dialog : " + gameObject.name);
        gameObject.SetActive(true);
        // Pops messageRoot in from initRootScale on every normal show.
        TweenShow();
        inShowing = true;

        isWarningDialog = false;

        // Each event is cleared and then given only this call's action; adding a null action
        // leaves the event null.
        OnYes = null;
        OnYes += yesAction;

        OnNo = null;
        OnNo += noAction;

        OnOk = null;

        OnClosed = null;
        OnClosed += closeAction;

        backdropButton.gameObject.SetActive(true);
        // Restores the frame that warning mode scaled to zero.
        messageFrameBg.localScale = Vector3.one;

        returnSourceButton = sourceButton;

        targetMessage = message;
        messageTextMesh.text = message;
        warnMessageTextMesh.text = string.Empty;
        messageTextMesh.gameObject.SetActive(true);
        warnMessageTextMesh.gameObject.SetActive(false);

        // Either action present gives the yes/no pair. With neither, only OK shows; OnOk is
        // cleared, so OK just closes the box and fires closeAction.
        if (yesAction != null || noAction != null)
        {
            CheckYesAndNoButtonPosition(yesButtonInLeftSide);
            yesButton.gameObject.SetActive(true);

            noButton.gameObject.SetActive(true);
            okButton.gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
        else
        {
            yesButton.gameObject.SetActive(false);

            noButton.gameObject.SetActive(false);

            okButton.gameObject.SetActive(true);

            gameObject.SetActive(true);
        }

        PlaySound(targetMessage);
    }

    /// <summary>
    /// The events are private and set only by the show methods. Handlers check for null before
    /// invoking them.
    /// </summary>
    event System.Action<Button> OnYes;
    event System.Action<Button> OnNo;
    event System.Action<Button> OnClosed;
    event System.Action<Button> OnOk;

    public void PlaySound(string message)
    {
        // Warning mode calls the lose-data hook; a normal dialog calls the pay-coin hook.
        if (isWarningDialog)
        {
            PlayLoseDataConfirm();
        }
        else
        {
            PlayPayCoinConfirm();
        }
    }

    public void PlayPayCoinConfirm()
    {
    }

    public void PlayLoseDataConfirm()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        if (isWarningDialog)
        {
            // Counts unscaled time, so the timeout and the flashing keep running while time scale
            // is zero.
            warningMessageDurationLeftTime -= Time.unscaledDeltaTime;
            if (warningMessageDurationLeftTime < 0)
            {
                // CloseDialog deactivates the object, which stops Update.
                CloseDialog(null);
            }

            warnFlashIntervalLeft -= Time.unscaledDeltaTime;
            // When a phase runs out, the flag toggles and the timer reloads with the new phase's
            // length. In step mode the color jumps at that moment.
            if (warnFlashIntervalLeft < 0)
            {
                if (!warnFlashHighLightFlag)
                {
                    warnFlashHighLightFlag = true;
                    warnFlashIntervalLeft = warnFlashHighLightInterval;

                    if (!warningLinearColorChange)
                    {
                        warnMessageTextMesh.color = warnHighLightColor;
                    }

                }
                else
                {
                    warnFlashHighLightFlag = false;
                    warnFlashIntervalLeft = warnFlashNormalInterval;
                    if (!warningLinearColorChange)
                    {
                        warnMessageTextMesh.color = warnNormalColor;
                    }
                }
            }

            // In linear mode the color blends by the fraction of the phase left. For a 0.5 s
            // highlight phase with 0.25 s left, the color sits halfway between normal and
            // highlight. The highlight phase fades from highlight to normal, and the normal phase
            // fades back.
            if (warningLinearColorChange)
            {
                if (warnFlashHighLightFlag)
                {
                    warnMessageTextMesh.color = (warnFlashIntervalLeft / warnFlashHighLightInterval) * (warnHighLightColor - warnNormalColor) + warnNormalColor;
                }
                else
                {
                    warnMessageTextMesh.color = (warnFlashIntervalLeft / warnFlashNormalInterval) * (warnNormalColor - warnHighLightColor) + warnHighLightColor;
                }
            }

        }
        else
        {
            // Escape closes a normal dialog only; warning mode ignores it. A close by Escape or
            // timeout passes null to OnClosed.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CloseDialog(null);
            }
        }
    }

    /// <summary>
    /// The callback receives the saved source button, while CloseDialog receives the clicked one,
    /// so OnClosed can see which button closed the box. Buttons other than these three do nothing.
    /// </summary>
    public void OnButtonClick(Button evt)
    {
        if (evt == yesButton)
        {
            if (OnYes != null)
            {
                OnYes(returnSourceButton);
            }
            CloseDialog(evt);
        }
        else if (evt == noButton)
        {
            if (OnNo != null)
            {
                OnNo(returnSourceButton);
            }
            CloseDialog(evt);
        }
        else if (evt == okButton)
        {
            if (OnOk != null)
            {
                OnOk(returnSourceButton);
            }
            CloseDialog(evt);
        }
    }

    public void OnButtonDown(Button evt)
    {
        if (evt == backdropButton)
        {
            PlaySound(targetMessage);

            // Killing first stops any running scale tween so the new one does not fight it.
            // SetUpdate(true) keeps the tween running independent of time scale.
            messageRoot.DOKill();
            messageRoot.DOScale(Vector3.one * noticeScaleValue, noticeScaleTime * 0.5f).SetUpdate(true);
        }
    }

    public void OnButtonUp(Button evt)
    {
        if (evt == backdropButton)
        {
            messageRoot.DOKill();
            messageRoot.DOScale(Vector3.one, noticeScaleTime * 0.5f).SetUpdate(true);
        }
    }

    public void CloseDialog(Button evt)
    {
        Debug.Log("On OnClose");
        inShowing = false;
        // OnClosed runs before deactivation, so it still sees the box active.
        if (OnClosed != null)
        {
            OnClosed(evt);
        }
        gameObject.SetActive(false);
    }

    public void Shake()
    {
        PlaySound(targetMessage);

        // The restore tween is delayed by half the time, so shrink and restore run back to back
        // over noticeScaleTime in total.
        messageRoot.DOKill();
        messageRoot.DOScale(Vector3.one * noticeScaleValue, noticeScaleTime * 0.5f).SetUpdate(true);
        messageRoot.DOScale(Vector3.one, noticeScaleTime * 0.5f).SetDelay(noticeScaleTime * 0.5f).SetUpdate(true);
    }

    public void TweenShow()
    {
        messageRoot.DOKill();
        messageRoot.localScale = initRootScale;
        messageRoot.DOScale(targetRootScale, tweenMessageRootDuration).SetUpdate(true).SetEase(tweenMessageRootEase);
    }

    /// <summary>
    /// Swaps the two buttons' local positions when yes is on the wrong side of no. For example,
    /// with leftSide true, yes at x 100 and no at x -100, they swap.
    /// </summary>
    public void CheckYesAndNoButtonPosition(bool leftSide = false)
    {
        yesButtonInLeftSide = leftSide;
        if (leftSide)
        {
            if (yesButtonRectTransform.localPosition.x > noButtonRectTransform.localPosition.x)
            {
                ExtensionMethod.SwapPosition(ref yesButtonRectTransform, ref noButtonRectTransform);
            }
        }
        else
        {
            if (yesButtonRectTransform.localPosition.x < noButtonRectTransform.localPosition.x)
            {
                ExtensionMethod.SwapPosition(ref yesButtonRectTransform, ref noButtonRectTransform);
            }
        }
    }

    public void FlashWarning()
    {

    }
}
