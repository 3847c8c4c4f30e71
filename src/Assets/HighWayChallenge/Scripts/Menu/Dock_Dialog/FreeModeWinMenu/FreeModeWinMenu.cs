/*
 * Fills in and shows the free-mode results menu on top of pausemenu's Show and Hide. Show reads
 * the crossed-circle count and total score from GameRunCtrl and the round times from
 * LevelTimeManager. It then asks the high-score table whether the score earns a place and sets the
 * submit controls to match. OnSubmit opens SubmitMenu with that place, and EndSubmit refreshes the
 * table. Start must have fetched the two singletons before Show is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModeWinMenu : pausemenu
{

    public Text circleCountText;
    public Text circleSingleText;
    public Text circleTotalScoreValueText;

    public Image nextRoundFillSlot;
    public Text nextRoundIncreaseSecondValue;
    public Text nextRoundTotalSecondValue;

    public string circleCountTextHead = "x ";
    public string circleSingleTextHead = "x ";

    public string nextRoundIncreaseSecondValueHead = "+";
    public string nextRoundIncreaseSecondValueTrail = "s";
    public string nextRoundTotalSecondValueTrail = "s";

    public float currentRoundTime;
    public float nextRoundTime;

    public GameRunCtrl gameRunCtrl;
    public LevelTimeManager levelTimeManager;

    public HighScore winHighScore;

    public SubmitMenu submitMenu;
    public Image submitRewRecord;


    /// <summary>
    /// -1 means the current score earns no place in the table.
    /// </summary>
    public int newRecordIndex = -1;

    public bool hasSubmitScore = false;

    public Button continueButton;

    public RemoveAdEnableControl submitButtonDisable;

    void Start()
    {
        gameRunCtrl = GameRunCtrl.GetSingle();
        levelTimeManager = LevelTimeManager.GetInstance();
    }

    void Update()
    {

    }

    [ContextMenu("Show")]
    public void Show()
    {
        gameObject.SetActive(true);
        winHighScore.Show(HighScore.LoadNewRecordIndex());

        // The place is computed after the table is shown from the saved record index.
        newRecordIndex = winHighScore.NewModeHighScoreIndex(gameRunCtrl.circleTotalScore);
        if (newRecordIndex != -1)
        {
            // A new record shows the badge and puts submitButtonDisable in its normal state;
            // otherwise the badge hides and the other state is used.
            submitRewRecord.gameObject.SetActive(true);

            submitButtonDisable.SetNormalStateMenu();
        }
        else
        {
            submitRewRecord.gameObject.SetActive(false);

            submitButtonDisable.SetHasRemoveAdsStateMenu();
        }

        circleCountText.text = circleCountTextHead + gameRunCtrl.crossCircleCount;
        circleSingleText.text = circleSingleTextHead + levelTimeManager.circleSingleScore;
        circleTotalScoreValueText.text = gameRunCtrl.circleTotalScore.ToString();


        // The fill is the current round's time over the last round's time: 60 s of a 120 s final
        // round fills half the slot.
        nextRoundFillSlot.fillAmount = levelTimeManager.GetRoundTime(levelTimeManager.currentFreeModeRoundIndex) / levelTimeManager.GetRoundTime(levelTimeManager.roundTimes.Count - 1);
        currentRoundTime = levelTimeManager.GetRoundTime(levelTimeManager.currentFreeModeRoundIndex);
        nextRoundTime = levelTimeManager.GetRoundTime(levelTimeManager.currentFreeModeRoundIndex + 1);
        // Both values print with no decimals: rounds of 60 s and 75 s give "+15s" and "75s".
        nextRoundIncreaseSecondValue.text = nextRoundIncreaseSecondValueHead + (nextRoundTime - currentRoundTime).ToString("f0") + nextRoundIncreaseSecondValueTrail;
        nextRoundTotalSecondValue.text = nextRoundTime.ToString("f0") + nextRoundTotalSecondValueTrail;
        // The texts are filled before the base menu is shown.
        base.Show();
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        base.Hide();
    }

    public void OnSubmit(Button evt)
    {
        // Switches the submit control to the no-record state before opening the submit menu with
        // the saved place.
        submitButtonDisable.SetHasRemoveAdsStateMenu();
        submitMenu.Show(newRecordIndex);
    }

    public void EndSubmit()
    {
        // Reloads the table with the latest saved record index and hides the new-record badge.
        winHighScore.Show(HighScore.LoadNewRecordIndex());
        submitRewRecord.gameObject.SetActive(false);
    }
}
