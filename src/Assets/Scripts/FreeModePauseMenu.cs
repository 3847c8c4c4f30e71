using UnityEngine;

public class FreeModePauseMenu : pausemenu
{

    public HighScore winHighScore;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hides the base Show rather than overriding it, so calls through a pausemenu reference skip
    /// the high score.
    /// </summary>
    [ContextMenu("Show")]
    public void Show()
    {
        winHighScore.Show(HighScore.LoadNewRecordIndex());
        base.Show();
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        base.Hide();
    }
}
