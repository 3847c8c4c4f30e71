using UnityEngine;

public class DialogMessage
{
    /// <summary>
    /// Fixed texts for dialogs and warnings. The "Head" and "Tril" pair is meant to wrap a jet ski
    /// name inserted between them.
    /// </summary>
    public const string noEnoughCoins = "Not enough cash!\nDo you want to buy Some?";
    public const string unlockBoatFirstBeforUnlockColor = "Please unlock the jet ski!";
    public const string coinMaxCounLimit = "Your purse has reached its maximum capacity!";
    public const string unlockFreeModeFirst = "You need to unlock the free mode on LEVEL SELECT screen.";
    public const string enoughCoinToBuyNewBoatHead = "You have enough cash to buy ";
    public const string enoughCoinToBuyNewBoatTril = " now.";
    public const string timeToBuyNewBoat = "You'd better buy a new jet ski to try again.";
    public const string quitTheGame = "Are you sure you want to exit the game?";
}
