/*
 * Plays the free-mode level through the harness and checks the round timer, circle and fly item
 * spawning, scoring, the round-end menu and the high score board. Chances sets the spawn odds on
 * the maker singleton so that the spawns are predictable. Scores live in PlayerPrefs under the
 * keys HighScore0 to HighScore9 as "name|score", and Rows reads the names or scores a board shows.
 * Each test waits out the get-ready phase before it presses the throttle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeModeTests : GameTest
{
    /// <summary>
    /// The singleton that spawns circles and fly items and counts them.
    /// </summary>
    static CircleTriggerMakerManager Makers => CircleTriggerMakerManager.GetInstance();

    static void Chances(float circle, float flyItem)
    {
        Makers.createCirclrProbability = circle;
        Makers.createFlyItemProbability = flyItem;
    }

    /// <summary>
    /// The name or score text of each row on the named board, in row order.
    /// </summary>
    static string[] Rows(string board, bool names) => Find<HighScore>(board).items.Select(i => (names ? i.rankNameTextMesh : i.rankScoreTextMesh).text).ToArray();

    [Fact]
    public void ARoundGivesItsTimeShowsTheScoreAndKeepsCirclesAndFlyItemsNearTheBoatUpToTheirCounts()
    {
        // A pause click during the get-ready phase does not pause the game, and the round starts
        // at 30 s.
        Run("load Level100", "click Pause", "wait 1");
        Assert.False(Ctrl.ispause || Shown("FreeModePauseMenuRoot"));
        Assert.Equal("Time:30.00s", Text("TimeText"));
        Assert.True(Shown("Score"));
        Assert.False(Shown("CircleCount"));
        Chances(0, 1);
        Run("wait 3", "press UpArrow");
        // Over 12 s with circles turned off, every spawned object stays within 48 units of the
        // boat and the circle count stays at 3 or fewer; most tracks the highest fly item count,
        // which must reach 2.
        int most = 0;
        for (int i = 0; i < 12; i++)
        {
            Run("wait 1");
            Assert.InRange(Makers.circleList.Count, 0, 3);
            most = Mathf.Max(most, Makers.flyItemList.Count);
            foreach (Component item in Object.FindObjectsOfType<CircleControl>().Concat<Component>(Object.FindObjectsOfType<FlyItem>()))
            {
                Assert.InRange(Vector3.Distance(item.transform.position, Boat.transform.position), 0, 48);
            }
        }
        Assert.Equal(2, most);
        Assert.Empty(Makers.circleList);
        Assert.Equal(0, TimeReduce.GetInstance().currentHitIndex);
    }

    [Fact]
    public void ACrossedCircleScoresAndAddsTimeAndGoesAndAFlyItemAddsTime()
    {
        Run("load Level100");
        Chances(1, 1);
        // With both chances at 1, a circle is crossed during the next second: +100 points and +1
        // s. That added second offsets the second spent, so gameTime is about where it was.
        Run("wait 4", "press UpArrow", "wait 4.5");
        float time = Ctrl.gameTime;
        int score = Ctrl.circleTotalScore;
        Run("wait 1");
        Assert.Equal(score + 100, Ctrl.circleTotalScore);
        Assert.Equal("Score " + (score + 100), Text("Score"));
        Assert.Equal("+100", Text("CircleAward"));
        Assert.Equal("+1S", TimeIncrease.GetInstance().textItem.text);
        Assert.Equal(time, Ctrl.gameTime, 1);
        Assert.True(Shown("CircleAward"));
        CircleControl crossed = Object.FindObjectsOfType<CircleControl>().Single(c => c.hasCrossTrigger);
        Run("wait 2");
        // Unity's overloaded bool makes a destroyed component false, so this checks that the
        // crossed circle is gone 2 s later.
        Assert.False(crossed);

        Run("wait 0.5");
        time = Ctrl.gameTime;
        score = Ctrl.circleTotalScore;
        Run("wait 1.2");
        // Over 1.2 s the time drops by only 0.2, so a fly item added 1 s (t - 1.2 + 1), and the
        // score stays at 100 per crossed circle.
        Assert.Equal(time - 0.2f, Ctrl.gameTime, 1);
        Assert.Equal(score, Ctrl.circleTotalScore);
        Assert.Equal(100 * Ctrl.crossCircleCount, score);
    }

    [Fact]
    public void AtZeroTimeTheRoundMenuShowsAndContinueStartsTheNextLongerRound()
    {
        // At zero time the round-end menu is not up yet; it shows after the next wait and offers a
        // round 5 s longer: 35 s.
        Run("load Level100", "wait 35.5");
        Assert.Equal(0, Ctrl.gameTime);
        Assert.False(Ctrl.isLose || Shown("GameOverMenuRoot") || Shown("FreeModeWinMenuRoot"));
        Run("wait 2", "press UpArrow", "wait 1");
        Assert.True(Shown("FreeModeWinMenuRoot"));
        Assert.Equal(new[] { "x 0", "0", "+5s", "35s" }, new[] { "circleCountText", "circleTotalScoreValueText", "nextRoundIncreaseSecondValue", "nextRoundTotalSecondValue" }.Select(Text));
        // The boat is put back at (0, -0.1, 0), and Continue starts get-ready with the 35 s timer,
        // which starts counting down after 4 s.
        Assert.Equal(new Vector3(0, -0.1f, 0), Boat.transform.position);

        Run("click Continue", "wait 1");
        Assert.False(Shown("FreeModeWinMenuRoot"));
        Assert.True(Ctrl.getReady.inGetReady);
        Assert.Equal(35, Ctrl.gameTime);
        Run("wait 4");
        Assert.True(Ctrl.gameTime < 35);
        Assert.Equal(new Vector3(0, -0.1f, 0), Boat.transform.position);
    }

    [Fact]
    public void ANewHighScoreTakesTheRememberedNameIntoItsRankAndOneOffTheBoardOffersNothing()
    {
        // The first round scores nothing and offers no Submit. The second, with all odds at 1,
        // scores between Bob's 5000 and Cy's 10, so the new row goes in at index 1.
        PlayerPrefs.SetString("DefaultPlayerName", "Ann");
        PlayerPrefs.SetString("HighScore0", "Bob|5000");
        PlayerPrefs.SetString("HighScore1", "Cy|10");
        Run("load Level100", "wait 38");
        Assert.True(Shown("FreeModeWinMenuRoot"));
        Assert.False(Shown("Submit"));

        Run("click Continue");
        Chances(1, 1);
        Run("wait 4", "press UpArrow", "wait 90");
        // Circles keep coming to the end of the round: more than the first 240 m of the sea could hold.
        int score = Ctrl.circleTotalScore;
        Assert.InRange(score, 1000, 4900);
        Assert.True(Shown("Submit") && Find<Button>("Submit").enabled);
        Run("click Submit");
        Assert.True(Shown("SubmitMenu"));
        Assert.False(Find<Button>("Submit").enabled);
        // The input field is filled with the remembered name, and the typed name is saved as the
        // new default.
        Assert.Equal("Ann", Find<InputField>("PlayerName").text);
        Run("type PlayerName Ann Lee", "click SubmitOk", "wait 2");
        Assert.False(Shown("SubmitMenu") || Shown("Submit"));
        Assert.Equal(new[] { "Bob|5000", "Ann Lee|" + score, "Cy|10" }, Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetString("HighScore" + i)));
        Assert.Equal("Ann Lee", PlayerPrefs.GetString("DefaultPlayerName"));
        HighScore board = Find<HighScore>("RoundHighScore");
        Assert.Equal("Ann Lee", board.specialItem.rankNameTextMesh.text);
        // The player's row on the round board is drawn 60 units above the second row.
        Assert.Equal(board.items[1].transform.localPosition.y + 60, board.specialItem.transform.localPosition.y, 1);
        Assert.Equal(Vector3.one, board.specialItem.transform.localScale);

        // With every slot holding 9000, the next round's score cannot reach the board, so Submit
        // stays hidden.
        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.SetString("HighScore" + i, "Dee|9000");
        }
        Run("release UpArrow", "click Continue", "wait 50");
        Assert.True(Shown("FreeModeWinMenuRoot"));
        Assert.False(Shown("Submit"));
    }

    [Fact]
    public void AnEmptyNameGoesOnTheBoardAsTheDefaultOne()
    {
        Run("load Level100", "wait 4");
        Ctrl.circleTotalScore = 500;
        // Forcing 500 points and submitting with an empty field stores the default name "Player".
        Run("wait 34", "click Submit", "type PlayerName", "click SubmitOk", "wait 2");
        Assert.Equal("Player|500", PlayerPrefs.GetString("HighScore0"));
    }

    [Fact]
    public void TheBoardListsTheSavedTopTenInOrderOnTheCoverOnceUnlockedAndInTheFreeModePause()
    {
        PlayerPrefs.SetString("HighScore0", "Bob|500");
        PlayerPrefs.SetString("HighScore1", "Ann|900");
        // Without the FreeMode flag the board stays closed and a dialog explains how to unlock it.
        Run("load gamecover", "click HighScores", "wait 1");
        Assert.True(Shown("Dialog(Clone)"));
        Assert.Equal("You need to unlock the free mode on LEVEL SELECT screen.", Text("Message"));
        Assert.False(Shown("HighScore"));

        PlayerPrefs.SetInt("FreeMode", 1);
        // Saved scores are listed highest first, and the remaining eight of the ten rows show "-";
        // clicking HighScores again hides the board.
        string[] names = new[] { "Ann", "Bob" }.Concat(Enumerable.Repeat("-", 8)).ToArray();
        Run("load gamecover", "click HighScores", "wait 1");
        Assert.True(Shown("HighScore"));
        Assert.Equal(names, Rows("HighScore", true));
        Assert.Equal(new[] { "900", "500", "-" }, Rows("HighScore", false).Take(3));
        Run("click HighScores", "wait 1");
        Assert.False(Shown("HighScore"));

        // The free-mode pause menu shows the same board.
        Run("load Level100", "wait 4", "click Pause", "wait 1");
        Assert.True(Shown("PauseHighScore"));
        Assert.Equal(names, Rows("PauseHighScore", true));
    }
}
