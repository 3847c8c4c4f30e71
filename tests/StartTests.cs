/*
 * Checks that a first run opens on the cover with 1000 coins and that a restart keeps the coins
 * spent.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheGameStartsOnTheCoverAndASecondRunKeepsWhatTheFirstSaved()
    {
        Assert.Equal("gamecover", Application.loadedLevelName);
        Assert.Equal("1000", Find<Text>("coinText").text);

        Main.GetSingle().PayCoins(400);
        Run("click Play", "wait 0.5");
        Assert.Equal("Garage", Application.loadedLevelName);

        Application.Quit();
        Game.Start();
        Assert.Equal("600", Find<Text>("coinText").text);
        // Neither menu nor type names an object, so each prints the not-found line.
        Assert.Equal("no object named \nno object named \n", Output("menu", "type"));
    }
}
