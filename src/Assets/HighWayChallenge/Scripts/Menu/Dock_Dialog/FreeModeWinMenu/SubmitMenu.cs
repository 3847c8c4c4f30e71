/*
 * Show must come first: it stores the index where the new record goes and fills the field with the
 * last saved name, or with defaultPlayerName. OnSubmit saves the trimmed name, builds a record
 * from the run's circleTotalScore, fills it in at that index and saves the index. It then hides
 * itself and lets freeModeWinMenu end the submit.
 */
using UnityEngine;
using UnityEngine.UI;

// Takes the player's name, typed into its field, for a new high score and hands the record to the high-score board.
public class SubmitMenu : MonoBehaviour
{
    public InputField playerNameInput;
    public string defaultPlayerName = "Player";
    public HighScore highScore;
    public FreeModeWinMenu freeModeWinMenu;
    public int newRecordIndex = -1;

    public void Show(int targetRecordIndex)
    {
        newRecordIndex = targetRecordIndex;
        playerNameInput.text = PlayerPrefs.GetString(PlayPrefKeys.defaultPlayerName, defaultPlayerName);
        gameObject.SetActive(true);
    }

    public void OnSubmit()
    {
        string playerName = playerNameInput.text.Trim();
        // A name that is empty after trimming falls back to defaultPlayerName, and that default is
        // what gets saved.
        if (playerName.Length == 0)
        {
            playerName = defaultPlayerName;
        }
        PlayerPrefs.SetString(PlayPrefKeys.defaultPlayerName, playerName);

        HighScoreRecord newRecord = highScore.CreateCurrentNewRecord(playerName, GameRunCtrl.GetSingle().circleTotalScore);
        highScore.FillNewHighScoreRecord(newRecord, newRecordIndex);
        HighScore.SaveNewRecordIndex(newRecordIndex);

        gameObject.SetActive(false);
        freeModeWinMenu.EndSubmit();
    }
}
