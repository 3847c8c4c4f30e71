/*
 * Checks the level-select scene: how each level item shows its number, stars and lock from
 * PlayerPrefs, page turning by drags with the dots that follow, the loading screen that carries
 * scene changes, and buying free mode. OpenLevelSelect goes cover to garage to level select and
 * asserts arrival, so the later steps start there. Page and LitDot read the list's current page
 * and the name of the lit dot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest
{
    static void OpenLevelSelect()
    {
        Run("click Play", "wait 1", "click Play", "wait 1");
        Assert.Equal("levelselect", Application.loadedLevelName);
    }

    static int Page()
    {
        return Find<SelectType1>("LevelList").nowPage;
    }

    static string LitDot()
    {
        // Takes the first dot that uses the lit sprite. If no dot is lit, Find returns null and
        // reading the name throws.
        return Find<DotsControl>("Dots").dots.Find(d => d.sprite.name == "lightDotSprite").name;
    }

    // The level list.
    [Fact]
    public void TheListShowsEachLevelsNumberStarsAndLock()
    {
        // Level1 holds 2 stars and Level3 is stored as 0. With these values the first three items
        // are open and the next two are locked.
        PlayerPrefs.SetInt("Level1", 2);
        PlayerPrefs.SetInt("Level3", 0);
        OpenLevelSelect();
        // Twelve levels give items 0 to 11, so item 12 does not exist.
        Assert.Equal(12, Main.GetSingle().totalLevel);
        Assert.Null(Game.Find("LevelItem_12"));

        LevelItem first = Find<LevelItem>("LevelItem_0");
        // Level 1 has one digit, so the tens image's parent is hidden and the units image shows 1.
        // Item 9, which is level 10, shows 1 and 0.
        Assert.False(first.levelNumImage[0].transform.parent.gameObject.activeSelf);
        Assert.Equal("Number1", first.levelNumImage[1].sprite.name);
        Assert.Equal(new[] { "StarLight", "StarLight", "StarDark" }, new[] { first.star1.sprite.name, first.star2.sprite.name, first.star3.sprite.name });
        LevelItem tenth = Find<LevelItem>("LevelItem_9");
        Assert.Equal("Number1", tenth.levelNumImage[0].sprite.name);
        Assert.Equal("Number0", tenth.levelNumImage[1].sprite.name);

        bool[] locks = new bool[5];
        for (int i = 0; i < locks.Length; i++)
        {
            locks[i] = Find<LevelItem>("LevelItem_" + i).lockFlag;
        }
        Assert.Equal(new[] { false, false, false, true, true }, locks);
        // An open item's lock image is scaled to zero, and a locked one's to one.
        Assert.Equal(Vector3.zero, Find<LevelItem>("LevelItem_2").lockLevel.transform.localScale);
        Assert.Equal(Vector3.one, Find<LevelItem>("LevelItem_3").lockLevel.transform.localScale);
    }

    // Pages turn on fast drags, the dots follow and the page is remembered.
    [Fact]
    public void AFastDragTurnsThePageWithinThePagesAndThePageIsRemembered()
    {
        OpenLevelSelect();
        // A 200 drag snaps back to page 0. A 600 drag turns to page 1, lights dot 1 and settles
        // near x = -1280, and a further drag left stays on page 1.
        Run("drag LevelList -200 0", "wait 1");
        Assert.Equal(0, Page());
        Assert.Equal("Dot 0", LitDot());

        Run("drag LevelList -600 0", "wait 1");
        Assert.Equal(1, Page());
        Assert.Equal("Dot 1", LitDot());
        Assert.InRange(Find<RectTransform>("LevelList").anchoredPosition.x, -1300, -1260);
        Run("drag LevelList -600 0", "wait 1");
        Assert.Equal(1, Page());

        Run("drag LevelList 600 0", "wait 1", "drag LevelList 600 0", "wait 1");
        Assert.Equal(0, Page());
        // Leaving for the garage and coming back reopens the list on page 1.
        Run("drag LevelList -600 0", "wait 1", "click Garage", "wait 1", "click Play", "wait 1");
        Assert.Equal(1, Page());
        Assert.Equal("Dot 1", LitDot());
    }

    // Back from level 7 through the loading screen, which survives the scene change, fills and goes.
    [Fact]
    public void ComingBackFromALevelOpensOnItsPage()
    {
        // PauseLevelSelect from level 7 first shows the loading screen at 0% while the level is
        // still loaded. 1.5 s later level select is loaded, the screen is still there, and its
        // text is the floor of its percent.
        Run("load Level7", "wait 4", "click Pause", "wait 1", "click PauseLevelSelect", "wait 0.2");
        Assert.Equal("Level7", Application.loadedLevelName);
        Assert.Equal("0%", Find<Loading>("Loading(Clone)").percentText.text);

        Run("wait 1.5");
        Assert.Equal("levelselect", Application.loadedLevelName);
        Loading loading = Find<Loading>("Loading(Clone)");
        Assert.InRange(loading.loadingProcessPercent, 0.1f, 0.99f);
        Assert.Equal(Mathf.FloorToInt(loading.loadingProcessPercent * 100) + "%", loading.percentText.text);
        // Coming back from level 7 opens the list on page 1.
        Assert.Equal(1, Page());

        Run("wait 1");
        Assert.Null(Game.Find("Loading(Clone)"));
    }

    // A locked level does nothing; an unlocked one loads through the loading screen, which get-ready ends.
    [Fact]
    public void TappingALevelPlaysItThroughTheLoadingScreen()
    {
        OpenLevelSelect();
        // On fresh prefs level 2 is locked, so tapping it keeps nowlevel at 0 and adds no loading
        // screen. Level 1 sets nowlevel to 1 and loads Level1 within 1.4 s, after which the screen
        // is gone.
        Run("click LevelItem_1", "wait 1");
        Assert.Equal("levelselect", Application.loadedLevelName);
        Assert.Equal(0, Main.GetSingle().nowlevel);
        Assert.Null(Game.Find("Loading(Clone)"));

        Run("click LevelItem_0");
        Assert.Equal(1, Main.GetSingle().nowlevel);
        Assert.Equal("Level1", Find<Loading>("Loading(Clone)").loadingTargetScene);
        Run("wait 1.4");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Null(Game.Find("Loading(Clone)"));

        // The Garage and Back buttons lead to the garage and to the cover.
        Run("load levelselect", "click Garage", "wait 1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Run("load levelselect", "click Back", "wait 1");
        Assert.Equal("gamecover", Application.loadedLevelName);
    }

    // A delayed asynchronous load calls its callback once and removes the loading screen.
    [Fact]
    public void TheLoadingScreenWaitsLoadsAndCallsBack()
    {
        int calls = 0;
        // An async load with a 0.5 s delay: at 0.4 s the cover is still loaded, and at 0.6 s the
        // garage is, the callback has run once and the screen reads 100%. By 0.8 s the screen is
        // gone and the callback has not run again.
        Loading.LoadScene("Garage", LoadingType.Async, () => calls++, 0.5f);
        Run("wait 0.4");
        Assert.Equal("gamecover", Application.loadedLevelName);
        Run("wait 0.2");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(1, calls);
        Assert.Equal("100%", Find<Loading>("Loading(Clone)").percentText.text);
        Run("wait 0.2");
        Assert.Null(Game.Find("Loading(Clone)"));
        Assert.Equal(1, calls);
    }

    // Free mode's lock.
    [Fact]
    public void FreeModeIsBoughtOnceWithEnoughCoinsAndThenStarts()
    {
        OpenLevelSelect();
        FreeModeControl free = Find<FreeModeControl>("FreeMode");
        Assert.Equal("3000", Find<Text>("Price").text);
        Assert.True(free.lockImages.activeSelf);
        // The locked free-mode button is expected to change its scale at some point within 4.5 s,
        // polled in 0.1 s steps.
        bool shook = false;
        for (int i = 0; i < 45 && !shook; i++)
        {
            Run("wait 0.1");
            shook = free.transform.localScale != Vector3.one;
        }
        Assert.True(shook);

        // 1000 coins are short of 3000, so Yes opens the store, nothing is paid and free mode
        // stays locked. With 2000 more, the purchase takes all 3000.
        Run("click FreeModeButton", "wait 0.5");
        Assert.Equal("Not enough cash!\nDo you want to buy Some?", Find<Text>("Message").text);
        Run("click Yes", "wait 0.5");
        Assert.True(Game.Find("StoreControl(Clone)").activeSelf);
        Assert.Equal(1000, Main.GetSingle().coin);
        Assert.False(free.hasUnlock);

        Main.GetSingle().GainCoin(2000);
        Run("click FreeModeButton");
        Assert.Equal(0, Main.GetSingle().coin);
        Assert.False(free.lockImages.activeSelf);

        // After a restart free mode is still unlocked, and starting it loads Level100 and resets
        // the round index from 2 to 0.
        Application.Quit();
        Game.Start();
        OpenLevelSelect();
        Assert.True(Find<FreeModeControl>("FreeMode").hasUnlock);
        LevelTimeManager.GetInstance().currentFreeModeRoundIndex = 2;
        Run("click FreeModeButton", "wait 1.5");
        Assert.Equal("Level100", Application.loadedLevelName);
        Assert.Equal(0, LevelTimeManager.GetInstance().currentFreeModeRoundIndex);
    }
}
