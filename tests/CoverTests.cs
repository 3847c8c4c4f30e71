/*
 * Drives the cover scene through GameTest's scripted steps (clicks, key presses and waits in
 * seconds) and checks what the scene then shows, plays and logs. Find and Game.Find look objects
 * up by name, Run performs the steps, and Output performs them and returns the printed text, which
 * is how the Debug.Log lines of the analytics and SDK stubs are checked. Each test reads
 * Main.GetSingle(), the scene's objects and Application.loadedLevelName after its steps. The
 * settings test also quits and starts the game again to see which choices survive a new run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoverTests : GameTest
{
    /// <summary>
    /// This reads the AudioSource stub's isPlaying, which stays true only until the clip's length
    /// has passed in unscaled time (or for ever when looping). A wait that outlasts a clip
    /// therefore turns it false again.
    /// </summary>
    static bool Playing(string name)
    {
        return Find<AudioSource>(name).isPlaying;
    }

    // The cover.
    [Fact]
    public void TheCoverShowsTheCappedCoinsPlaysTheMusicAndPlayOpensTheGarage()
    {
        // The starting coin count is 1000, and the music starts unmuted.
        Assert.Equal(1000, Main.GetSingle().coin);
        Assert.True(Playing("bgMusic"));
        Assert.False(Find<AudioSource>("bgMusic").mute);

        // Adding maxCoin on top of the 1000 already held must still show exactly nine nines in
        // both the Text and the ImageNumberFont counters.
        Main.GetSingle().GainCoin(Main.GetSingle().maxCoin);
        Assert.Equal("999999999", Find<Text>("coinText").text);
        Assert.Equal("999999999", Find<ImageNumberFont>("CoinCount").text);

        // The half-second wait gives the click time to load the Garage level before the level name
        // is read.
        Run("click Play", "wait 0.5");
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    // Settings.
    [Fact]
    public void SettingsSwitchMusicAndSoundAtOnceAndANewRunStartsWithThem()
    {
        // Opening Settings shows the panel at full scale and plays the click through
        // ButtonClickSoundAudioSource.
        Run("click Settings", "wait 0.5");
        Assert.Equal(Vector3.one, Game.Find("SettingPanel").transform.localScale);
        Assert.True(Playing("ButtonClickSoundAudioSource"));

        // The 1.5 s wait lets the earlier click sounds run out. A false Playing afterwards
        // therefore means the last Settings click, made with sound off, played nothing, and that
        // same click closed the panel back to zero scale.
        Run("click Music", "click Sound", "wait 1.5", "click Settings", "wait 0.5");
        Assert.False(Playing("ButtonClickSoundAudioSource"));
        Assert.Equal(Vector3.zero, Game.Find("SettingPanel").transform.localScale);
        // Turning music off mutes bgMusic but leaves it playing. Turning it back on only needs to
        // unmute it.
        Assert.True(Find<AudioSource>("bgMusic").mute);
        Assert.True(Playing("bgMusic"));
        Assert.False(Find<Image>("MusicOn").enabled);
        Assert.True(Find<Image>("SoundOff").enabled);

        // Quitting and starting again checks that both switches were stored. The new run reads
        // them back, so music stays muted and the Off images stay shown.
        Application.Quit();
        Game.Start();
        Assert.False(Main.GetSingle().isMusicOn);
        Assert.False(Main.GetSingle().isSoundOn);
        Assert.True(Find<AudioSource>("bgMusic").mute);
        Assert.True(Find<Image>("MusicOff").enabled);

        // Sound is off until the Sound click in this sequence. The click sound found playing
        // afterwards can only come from that click, so sound is audible again at once.
        Run("click Settings", "click Music", "click Sound", "wait 0.5");
        Assert.False(Find<AudioSource>("bgMusic").mute);
        Assert.True(Playing("ButtonClickSoundAudioSource"));
        Assert.True(Main.GetSingle().isSoundOn);
    }

    // Sharing and the other cover buttons.
    [Fact]
    public void TheLinkButtonsOpenTheirAddressesAndTheLockedHighScoreLeadsToLevelSelect()
    {
        // The analytics stub prints each event as category, action and label joined by slashes, so
        // the share buttons log their category followed by gamecover.
        string output = Output("click Facebook", "click Twitter", "click MoreGames");
        Assert.Contains("Analytics event: ShareFaceBook / gamecover", output);
        Assert.Contains("OpenURL https://social.example/studio-games", output);
        Assert.Contains("Analytics event: ShareTwitter / gamecover", output);
        Assert.Contains("OpenURL https://microblog.example/studio-games", output);
        Assert.Contains("More games", output);

        // The store is a clone made on demand. StoreBack only hides it, so the reference taken
        // here is still the same object when it is checked afterwards.
        Run("click RemoveAds", "wait 0.5");
        GameObject store = Game.Find("StoreControl(Clone)");
        Assert.True(store.activeSelf);
        Run("click StoreBack");
        Assert.False(store.activeSelf);

        // With free mode still locked, HighScores does not enter its show state. It asks instead,
        // and Yes loads levelselect.
        Run("click HighScores", "wait 0.5");
        Assert.False(HighScore.GetInstance().inShowState);
        Assert.Equal("You need to unlock the free mode on LEVEL SELECT screen.", Find<Text>("Message").text);
        Run("click Yes", "wait 0.5");
        Assert.Equal("levelselect", Application.loadedLevelName);
    }

    // Dialogs.
    [Fact]
    public void DialogsAnswerCloseShakeAndWarn()
    {
        // The answer string records which callbacks ran and in what order.
        string answer = null;
        Button source = Find<Button>("Play");
        // The arguments are the message, then the yes, no, source and close callbacks. Clicking No
        // runs the no callback with the source button and then the close callback, giving "no
        // Play" and then " closed" appended.
        Dialog dialog = Dialog.ShowDialog("Go?", b => answer = "yes " + b.name, b => answer = "no " + b.name, source, b => answer += " closed");
        Run("wait 0.5");
        // With both a yes and a no callback, Yes and No are shown and Ok is hidden.
        Assert.True(Game.Find("Yes").activeSelf && Game.Find("No").activeSelf && !Game.Find("Ok").activeSelf);
        Run("click No");
        Assert.Equal("no Play closed", answer);
        Assert.False(dialog.gameObject.activeSelf);

        // This reuses the same Dialog object, as the later checks on dialog show. While it is up,
        // the Backdrop catches the click on Play, so the level does not change.
        Dialog.ShowDialog("Sure?", b => answer = "yes", null, null, b => answer = "closed");
        Assert.Contains("Play is covered by Backdrop", Output("wait 0.5", "click Play", "wait 0.1"));
        Assert.Equal("gamecover", Application.loadedLevelName);
        // About 0.6 s after opening, the message root is still scaling up. By 0.9 s it has reached
        // full size.
        Assert.True(dialog.messageRoot.localScale.x < 1);
        Run("wait 0.3");
        Assert.Equal(Vector3.one, dialog.messageRoot.localScale);
        // Escape closes the dialog and runs only the close callback, which overwrites answer.
        Run("press Escape", "release Escape");
        Assert.Equal("closed", answer);
        Assert.False(dialog.gameObject.activeSelf);

        answer = null;
        // With no yes or no callback, only Ok is offered.
        Dialog.ShowDialog("Done.", null, null, null, b => answer = "closed");
        Assert.True(Game.Find("Ok").activeSelf && !Game.Find("Yes").activeSelf);
        Run("click Ok");
        Assert.Equal("closed", answer);

        // A warning ignores Escape and shows no Backdrop or buttons. Its text colour changes over
        // time, and it hides itself after the waits pass about 1.3 s but before 1.6 s.
        Dialog.ShowWarningMessage("Careful!");
        Run("press Escape", "release Escape", "wait 0.1");
        Assert.True(dialog.gameObject.activeSelf);
        Assert.False(Game.Find("Backdrop").activeSelf || Game.Find("Ok").activeSelf || Game.Find("Yes").activeSelf);
        Assert.Equal("Careful!", dialog.warnMessageTextMesh.text);
        // Color's != allows only a tiny tolerance, so any visible change in the colour passes.
        Color first = dialog.warnMessageTextMesh.color;
        Run("wait 0.2");
        Assert.NotEqual(first, dialog.warnMessageTextMesh.color);
        Run("wait 1");
        Assert.True(dialog.gameObject.activeSelf);
        Run("wait 0.3");
        Assert.False(dialog.gameObject.activeSelf);
    }
}
