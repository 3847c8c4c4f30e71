// Stand-in for the studio's ads, billing and rating SDK. Ads show nothing; billing answers unpaid: BillItem prints the
// request and never reports a purchase (only a test's own call of BuySucceeded stands for a paid one); the rating asks nothing.
using System;
using UnityEngine;

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }
}

public class SDKManager
{
    public enum InterstitialAdsType
    {
        InterstitialHouseAd
    }

    static readonly SDKManager instance = new SDKManager();

    public bool interstitialAllTheTime;

    public static SDKManager Instance()
    {
        return instance;
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
    }

    public void OpenAdMobeInterstitialAllTheTime()
    {
        interstitialAllTheTime = true;
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        interstitialAllTheTime = false;
    }

    public void BillItem(SDKComponent item, string goodId)
    {
        Debug.Log("Billing: " + goodId + " was not paid; nothing is granted.");
    }
}

public static class MoreGameButton
{
    public static void OpenMoreGames(bool showInApp, string url)
    {
        Debug.Log("More games: the studio's list would open here.");
    }
}

public class RatemeLevelHandler
{
    static readonly RatemeLevelHandler instance = new RatemeLevelHandler();

    public static RatemeLevelHandler GetInstance()
    {
        return instance;
    }

    public void CompleteLevel(string levelId, Action done)
    {
        done();
    }
}

public static class MessageBox
{
    public static void ShowTip(string message, string button, Action onClose)
    {
        Debug.Log("Message box: " + message + " [" + button + "]");
    }
}
