/*
 * Plays race levels with pressed keys, on-screen buttons and timed waits, and reads state from the
 * GameRunCtrl and boat singletons: the get-ready start, steering and braking, circles, the clock,
 * rocks and fly items, winning and losing, pause, the tutorial and the parking level. The waits
 * assume a level's get-ready phase ends within 4 s, after which the controls respond. A key held
 * during get-ready moves the boat once get-ready ends. Speed is the magnitude of the boat's
 * rigidbody velocity.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
    static float Speed => Boat.GetComponent<Rigidbody>().velocity.magnitude;

    [Fact]
    public void StartLoadsTheSavedBoatAndColourAndHoldsTheKeysUntilGetReadyEnds()
    {
        // Saved boat 1 with colour index 2 makes the level spawn Boat1 painted blue.
        PlayerPrefs.SetInt("BoatIndex", 1);
        PlayerPrefs.SetInt("1CurrentColorIndex", 2);
        Run("load Level1", "press UpArrow", "click ChangeView", "wait 1");
        Assert.Equal("Boat1(Clone)", Boat.name);
        Assert.Equal(Color.blue, Boat.body.GetComponent<MeshRenderer>().sharedMaterials[0].colors["_MainColor"]);
        Assert.Equal("Time:30.00s", Text("TimeText"));
        Assert.True(Shown("Circle1"));
        Assert.False(Shown("Circle2") || Shown("Circle3"));
        Assert.True(Ctrl.getReady.inGetReady && Shown("Lights"));
        // During get-ready TimeManager.scale is 0. The clock stays at 30 and the boat at the
        // origin even with UpArrow held, and ChangeView leaves Camera1 in place.
        Assert.Equal(0, TimeManager.scale);
        Assert.Equal(30, Ctrl.gameTime);
        Assert.Equal(Vector3.zero, Boat.transform.position);
        Assert.Equal("Camera1", Boat.shipCamera.cameraName);

        Run("wait 4");
        Assert.False(Ctrl.getReady.inGetReady || Shown("Lights"));
        Assert.True(Ctrl.controlButtonEnableFlag);
        Assert.True(Boat.transform.position.z > 1 && Ctrl.gameTime < 30);
    }

    [Fact]
    public void KeysAndOnScreenButtonsSteerThrottleAndBrakeAndChangeViewStepsTheCamera()
    {
        // W with A drives above speed 4 and turns the yaw past 180. The speed gauge fills and its
        // pointer turns, and J brings the speed under 0.01 within 1 s.
        Run("load Level1", "wait 4", "press W", "press A", "wait 1");
        Assert.True(Speed > 4 && Boat.transform.eulerAngles.y > 180);
        Assert.True(Find<Image>("fillSlot").fillAmount > 0.2f && Find<Transform>("pointer").localEulerAngles.z != 0);
        Run("release A", "release W", "press J", "wait 1", "release J");
        Assert.True(Speed < 0.01f);

        // The Forward button turns grey while pressed and white again on release. Right sets
        // ctrldir to 1, and Brake stops the boat.
        Run("press Forward", "press Right", "wait 1");
        Assert.Equal(Color.gray, Find<Image>("Forward").color);
        Assert.True(Speed > 4 && Boat.ctrldir == 1);
        Run("release Right", "press Brake", "wait 1", "release Forward", "release Brake");
        Assert.True(Speed < 0.01f);
        Assert.Equal(Color.white, Find<Image>("Forward").color);

        // ChangeView steps through the cameras and wraps around: one click gives Camera2, and
        // three clicks bring back Camera1.
        Run("click ChangeView");
        Assert.Equal("Camera2", Boat.shipCamera.cameraName);
        Run("click ChangeView", "click ChangeView");
        Assert.Equal("Camera1", Boat.shipCamera.cameraName);
    }

    [Fact]
    public void ACircleCrossedThroughItsDoorCountsAndOnePassedBesideIsAMiss()
    {
        // Going straight, the boat crosses circle 1 through its door, which lights one star and
        // shows circle 2.
        Run("load Level1", "wait 4", "press UpArrow", "wait 3.5");
        Assert.Equal("x 1/3", Text("CircleCount"));
        Assert.Equal(new[] { "StarLight", "StarDark", "StarDark" }, Ctrl.circleStars.Select(s => s.sprite.name));
        Assert.True(Shown("Circle2"));

        // Passing circle 2 beside it sets its miss flag, keeps the count at 1/3 and moves on to
        // circle 3.
        Run("wait 1.7");
        Assert.True(Find<CircleControl>("Circle2").missTriggerFlag);
        Assert.Equal("x 1/3", Text("CircleCount"));
        Assert.True(Shown("Circle3"));
        Assert.False(Shown("Circle2"));
        // GetCircleGrade maps counts 0 to 3 onto grades 0 to 3.
        Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 4).Select(Ctrl.GetCircleGrade));
    }

    [Fact]
    public void TheClockCountsDownAndTicksARockTakesTimeOffAndOnlyAFlyItemsFirstTouchPays()
    {
        // A short left turn steers into a rock. The clock text shows the whole seconds padded to
        // two digits, and 0.5 s later it shows -3S and the clock is 3.5 lower: 3 for the rock and
        // 0.5 elapsed.
        Run("load Level1", "wait 4", "press UpArrow", "press LeftArrow", "wait 0.2", "release LeftArrow", "wait 3.3");
        float before = Ctrl.gameTime;
        Assert.Equal("Time:" + ((int)before).ToString("D2"), Text("TimeText").Substring(0, 7));
        Run("wait 0.5");
        Assert.Equal("-3S", TimeReduce.GetInstance().textItem.text);
        Assert.Equal(before - 3.5f, Ctrl.gameTime, 1);
        Assert.False(Find<TimeInfo>("Time").timeClickSound.isPlaying);
        // Below 5 s left the tick sound plays and the text stays white.
        Run("release UpArrow", "wait 19");
        Assert.True(Ctrl.gameTime < 5 && Find<TimeInfo>("Time").timeClickSound.isPlaying);
        Assert.Equal(Color.white, Find<Text>("TimeText").color);
        // A clock of image digits alone, with no text: the digits show the time and the warning stops.
        TimeInfo clock = Find<TimeInfo>("Time");
        clock.TimetextAll = null;
        clock.timeLeftHead = clock.timeLeftTail = "";
        clock.numberFont = Prefabs.Load<ImageNumberFontData>("NumberFont");
        clock.Timetext = Enumerable.Range(0, 5).Select(i => Build.Add<Image>("Digit" + i, clock)).ToArray();
        clock.FreshTime(4.5f);
        // Timetext is read here in reverse, so for 4.5 the sprites run 0, 4, dot, 5, 0.
        Assert.Equal(new[] { "Number0", "Number4", "Dot", "Number5", "Number0" }, clock.Timetext.Reverse().Select(d => d.sprite.name));
        clock.PlayWarningTime(false);
        Assert.False(clock.timeClickSound.isPlaying);
        Assert.Equal(0, Ctrl.flyItemTriggerCount);

        // A 0.07 s right turn leads through the fly item: one trigger, an award of 50 and a speed
        // above maxRigidbodyVelocity.
        Run("load Level1", "wait 4", "press UpArrow", "press RightArrow", "wait 0.07", "release RightArrow", "wait 5");
        Assert.Equal(1, Ctrl.flyItemTriggerCount);
        Assert.Equal(50, Ctrl.flyItemTotalAward);
        Assert.True(Speed > Boat.maxRigidbodyVelocity);
        // Stopping and reversing back through the item leaves one boat in triggerInList and pays
        // nothing more.
        Run("release UpArrow", "press J", "wait 1", "release J", "press DownArrow", "wait 1.6");
        Assert.Single(Find<FlyItem>("FlyItem").triggerInList);
        Assert.Equal(1, Ctrl.flyItemTriggerCount);
        Assert.Equal(50, Ctrl.flyItemTotalAward);
    }

    [Fact]
    public void AWinShowsTheAwardsSavesCoinsAndGradeOpensTheNextLevelAndTellsOfABoatToBuy()
    {
        PlayerPrefs.SetInt("Coin", 1500);
        // After 9 s of driving a Pause click is ignored and the win menu follows with one star.
        Run("load Level1", "wait 4", "press UpArrow", "wait 9", "click Pause");
        Assert.False(Ctrl.ispause || Shown("PauseMenuRoot"));
        Run("wait 4.5");
        Assert.True(Shown("WinMenuRoot") && Shown("Star1") && Shown("WinButtons"));
        Assert.False(Shown("Star2"));
        Assert.Equal("Win", Boat.shipCamera.cameraName);
        // The award is 300 for one star plus the remaining time cut to tenths and multiplied by
        // 10. For example, 12.37 s left gives 12.3, so 123, a total of 423, added to the saved
        // 1500.
        int award = 300 + (int)((int)(Ctrl.gameTime * 10) / 10f * 10);
        Assert.Equal(new[] { "x1", "300", "x0", "0", award.ToString() }, new[] { "newStarGradeCountText", "newStarGradeTotalAwardCountText", "flyItemCountText", "flyItemTotalAwardCountText", "totalCashText" }.Select(Text));
        Assert.Equal(1500 + award, PlayerPrefs.GetInt("Coin"));
        // Level1 saves grade 1 and Level2 is written as 0; the -1 default tells a missing key
        // apart, so the next level has been opened.
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2", -1));
        Run("wait 2");
        Assert.True(Shown("WinTip"));
        Assert.Equal("You have enough cash to buy Sea Hornet now.", Text("infoTextMesh"));

        // A retry that shows x0 and 0 leaves Level1 at 1, so a lower result does not overwrite the
        // saved grade.
        Run("release UpArrow", "click WinRetry", "wait 2", "wait 4", "press UpArrow", "wait 14");
        Assert.Equal(new[] { "x0", "0" }, new[] { "newStarGradeCountText", "newStarGradeTotalAwardCountText" }.Select(Text));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
    }

    [Fact]
    public void AtZeroTimeTheGameIsOverAndEveryFifthLossSuggestsANewJetSkiWhileOneIsLeftToBuy()
    {
        // With no input the 30 s clock runs out within 37 s and the Over camera shows. The loop's
        // four retries bring the losses to five.
        Run("load Level1", "wait 37");
        Assert.True(Shown("GameOverMenuRoot"));
        Assert.Equal("Over", Boat.shipCamera.cameraName);
        for (int loss = 2; loss <= 5; loss++)
        {
            Assert.Null(Game.Find("Dialog(Clone)"));
            Run("click GameOverRetry", "wait 2", "wait 37");
        }
        // After the fifth loss a dialog suggests a new jet ski and disables retry until Ok. Once
        // boats 1 and 2 are bought, losses 6 to 10 bring no dialog.
        Run("wait 2");
        Assert.True(Shown("Dialog(Clone)"));
        Assert.Equal("You'd better buy a new jet ski to try again.", Text("Message"));
        Assert.False(Find<Button>("GameOverRetry").enabled);
        Run("click Ok");
        Assert.True(Find<Button>("GameOverRetry").enabled);
        BoatUnlockPrices.GetInstance().UnlockBoat(1);
        BoatUnlockPrices.GetInstance().UnlockBoat(2);
        for (int loss = 6; loss <= 10; loss++)
        {
            Run("click GameOverRetry", "wait 2", "wait 37");
        }
        Assert.False(Shown("Dialog(Clone)"));
        Assert.True(Find<Button>("GameOverRetry").enabled);
    }

    [Fact]
    public void PauseStopsTheClockResumeRunsGetReadyAndTheMenuButtonsGoOnOrLeave()
    {
        // Pause during get-ready is ignored. In play it stops the clock, and Resume runs get-ready
        // again, after which time runs.
        Run("load Level1", "click Pause", "wait 4");
        Assert.False(Shown("PauseMenuRoot"));
        Run("click Pause");
        float time = Ctrl.gameTime;
        Run("wait 2");
        Assert.True(Shown("PauseMenuRoot"));
        Assert.Equal(time, Ctrl.gameTime);
        Run("click Resume", "wait 1");
        Assert.False(Shown("PauseMenuRoot"));
        Assert.True(Ctrl.getReady.inGetReady);
        Run("wait 3");
        Assert.True(Ctrl.gameTime < time);

        // PauseRetry reloads the level with a new controller and a full 30 s.
        GameRunCtrl before = Ctrl;
        Run("click Pause", "click PauseRetry", "wait 2");
        Assert.NotEqual(before, Ctrl);
        Assert.Equal(30, Ctrl.gameTime);

        // Each pause exit goes through the loading screen to its scene.
        foreach (var (button, scene) in new[] { ("PauseLevelSelect", "levelselect"), ("PauseGarage", "Garage"), ("PauseMain", "gamecover") })
        {
            Run("load Level1", "wait 4", "click Pause", "click " + button, "wait 0.5");
            Assert.NotNull(Game.Find("Loading(Clone)"));
            Run("wait 2");
            Assert.Equal(scene, Application.loadedLevelName);
        }

        // NextLevel after winning Level1 loads Level2, and after Level12 it loads the garage.
        Run("load Level1", "wait 4", "press UpArrow", "wait 14", "click NextLevel", "wait 2");
        Assert.Equal("Level2", Application.loadedLevelName);
        Run("load Level12", "wait 4", "press UpArrow", "wait 14", "click NextLevel", "wait 2");
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void TheTutorialShowsItsMessagesOneByOneWithTheGameStoppedAndTheLastStartsGetReady()
    {
        // Level 2's tutorial is not shown at 0.5 s but is by 2.5 s. While it shows, timeScale is
        // 0, the clock holds at 32, the boat stays at its start and Pause does not pause.
        Run("load Level2", "wait 0.5");
        Assert.False(Shown("Message1") || Shown("TutorialMask"));
        Run("wait 1", "press UpArrow", "click Pause", "wait 1");
        Assert.True(Shown("Message1") && Shown("TutorialMask"));
        Assert.False(Shown("Message2") || Shown("Message3") || Ctrl.ispause);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(32, Ctrl.gameTime);
        Assert.Equal(new Vector3(0, -0.1f, 0), Boat.transform.position);

        // Each Next button swaps in the following message. After Next3 the tutorial object is gone
        // and get-ready starts.
        Run("click Next1");
        Assert.True(Shown("Message2"));
        Assert.False(Shown("Message1"));
        Run("click Next2", "click Next3", "wait 1");
        Assert.Null(Game.Find("Tutorial"));
        Assert.True(Ctrl.getReady.inGetReady);
        Run("wait 3");
        Assert.True(Ctrl.controlButtonEnableFlag && Ctrl.gameTime < 32);
    }

    [Fact]
    public void OnTheParkingLevelTheArrowPointsToTheZoneAndOnlyKeepingTheBoatInItWins()
    {
        // On Level3 the boat runs past the park zone and stops. ParkArrow looks at the zone and
        // faces it, but there is no win yet.
        Run("load Level3", "wait 4", "press UpArrow", "wait 9.2", "release UpArrow", "press J", "wait 1", "release J", "wait 4");
        Transform zone = Game.Find("ParkZone").transform;
        Assert.True(Shown("ParkArrow"));
        Assert.Equal(zone, Boat.boatLookPark.look);
        Assert.True(Vector3.Dot(Boat.boatLookPark.transform.forward, zone.position - Boat.transform.position) > 0);
        Assert.False(Ctrl.iswin);

        // Reversing into the zone and stopping there wins, and the win menu follows within 4 s.
        Run("press DownArrow", "wait 2.4", "release DownArrow", "press J", "wait 0.5", "release J", "wait 3.5");
        Assert.True(Ctrl.iswin);
        Run("wait 4");
        Assert.True(Shown("WinMenuRoot"));
    }
}
