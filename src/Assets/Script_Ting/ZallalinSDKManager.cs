/*
 * Keeps the ad-removal purchase flag and the furthest level reached, stores both in PlayerPrefs,
 * and turns interstitial ads on or off from them through SDKManager calls. The instance is created
 * on first access from a Resources prefab, loads saved data and survives scene loads. A completed
 * purchase of the remove-ads item sets the flag, saves it, and switches every registered
 * RemoveAdUImenuAdjustMent to its ads-removed state. The class also builds share messages from
 * string parts and exposes static menu actions for sharing, more games, the store and a house
 * interstitial.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZallalinSDKManager : SDKComponent
{

    public string shareTwitterTitle;
    public Texture2D shareTwitterTexture = null;
    public string shareTwitterTexturePath;
    public string[] shareTwitterMessage = {
        "I’m about the play the new free mobile game  called 3D Tow Truck Parking Simulator. It looks and plays  amazing!",
        "https://store.example/tow-truck"};
    public bool shareFacebookWebAddress = true;
    public string shareFacebookWebAddressGraphAPi = "https://www.facebook.com/sharer/sharer.php?u=";
    public string shareFacebookWebAddressTargetUrl = string.Empty;
    public string shareFacebookTitle;
    public Texture2D shareFacebookTexture = null;
    public string shareFacebookTexturePath;
    public string[] shareFacebookMessage = {
        "Awesome I am about to play this free game 3D  Tow Truck Parking Simulator on my mobile device! It looks  amazing! Want to play?",
        "https://store.example/tow-truck"};

    /// <summary>
    /// Both messages come from GetMessage, so messageInMutiLines decides whether the parts are
    /// joined by line breaks.
    /// </summary>
    public string TwitterMessage
    {
        get
        {
            return GetMessage(shareTwitterMessage);
        }
    }

    public string FaceBookMessage
    {
        get
        {
            return GetMessage(shareFacebookMessage);
        }
    }

    public bool messageInMutiLines = false;

    public string removeAdsGoogleGoodId = string.Empty; 

    public GameObject interstitialAdPrefab = null;

    public float interstitialAdsDelay = 10;

    /// <summary>
    /// Ads show only when removal is not bought and currentLastLevel has reached
    /// startShowInstianAdLevelNum; with a start of 3, last levels 0 to 2 give false.
    /// </summary>
    public bool ShowInterstitialAd
    {
        get
        {
            if (hasBuyRemoveAds)
            {
                return false;
            }
            if (currentLastLevel < startShowInstianAdLevelNum)
            {
                return false;
            }

            return true;
        }
    }

    public bool hasBuyRemoveAds = false;

    public int currentLastLevel = 0;
    public int startShowInstianAdLevelNum = 0;

    public List<RemoveAdUImenuAdjustMent> uiAdjustMenu = new List<RemoveAdUImenuAdjustMent>();

    public void AddUIAdjustmenu(RemoveAdUImenuAdjustMent targetAdjustMenu)
    {
        // Pruning first drops menus destroyed since they were registered. The new menu is set to
        // the current purchase state before it joins the list, and later purchases reach it
        // through HideRemoveAdsButton.
        CheckUIAdjustMenu();
        if (targetAdjustMenu != null)
        {
            if (hasBuyRemoveAds)
                targetAdjustMenu.SetHasRemoveAdsStateMenu();
            else
                targetAdjustMenu.SetNormalStateMenu();
        }

        if (!uiAdjustMenu.Contains(targetAdjustMenu))
        {
            uiAdjustMenu.Add(targetAdjustMenu);
        }

    }

    public void CheckUIAdjustMenu()
    {
        for (int i = 0; i < uiAdjustMenu.Count; i++)
        {
            // Unity's overloaded equality treats destroyed objects as null; decrementing i
            // re-checks the element that RemoveAt shifted into this slot.
            if (uiAdjustMenu[i] == null)
            {
                uiAdjustMenu.RemoveAt(i);
                i--;
            }
        }
    }

    private static ZallalinSDKManager _instance = null;
    public static ZallalinSDKManager GetInstance()
    {
        if (_instance == null)
        {
            // The prefab must sit in a Resources folder at this path; LoadData runs before the
            // first caller gets the instance.
            _instance = (Instantiate(Resources.Load("Prefab/ZallalinSDKManager")) as GameObject).GetComponent<ZallalinSDKManager>();
            _instance.LoadData();
            DontDestroyOnLoad(_instance.gameObject);
        }
        return _instance;
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("HasBuyRemoveAds", hasBuyRemoveAds ? 1 : 0);
        PlayerPrefs.SetInt("CurrentLastLevel", currentLastLevel);

        // Ad state is re-evaluated on every save, so buying removal or reaching the start level
        // takes effect right away.
        if (ShowInterstitialAd)
        {
            OpenInterstitialAds();
        }
        else
        {
            CloseInterstitialAds();
        }

    }
    public void LoadData()
    {
        // Current field values serve as defaults when nothing is saved yet; a stored value above 0
        // means bought.
        hasBuyRemoveAds = PlayerPrefs.GetInt("HasBuyRemoveAds", hasBuyRemoveAds ? 1 : 0) > 0;
        currentLastLevel = PlayerPrefs.GetInt("CurrentLastLevel", currentLastLevel);

        // 读取数据时，根据Has IAD Removal 开关打开或者关闭插屏广告。
        if (ShowInterstitialAd)
        {
            OpenInterstitialAds();
        }
        else
        {
            CloseInterstitialAds();
        }

    }

    public void OpenInterstitialAds()
    {
        SDKManager.Instance().OpenAdMobeInterstitialAllTheTime();
    }

    public void CloseInterstitialAds()
    {
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
    }

    // buy item succeeded
    public override void BuySucceeded()
    {
        // Only the remove-ads item is handled; currentBuyItemId must hold the id of the item being
        // bought by the time this runs.
        if (currentBuyItemId == removeAdsGoogleGoodId)
        {
            SetHasBuyRemoveAds();
        }
    }


    public string currentBuyItemId = string.Empty;

    public void SetHasBuyRemoveAds()
    {

        hasBuyRemoveAds = true;
        // SaveData now sees hasBuyRemoveAds as true, so ShowInterstitialAd is false and
        // interstitials are closed.
        SaveData();
        HideRemoveAdsButton();
    }

    public void HideRemoveAdsButton()
    {
        CheckUIAdjustMenu();

        for (int i = 0; i < uiAdjustMenu.Count; i++)
        {
            uiAdjustMenu[i].SetHasRemoveAdsStateMenu();
        }
    }

    public void SetCurrentLastLevel(int currentLevel)
    {
        currentLastLevel = currentLevel;
        SaveData();
    }

    public string GetMessage(string[] messageParts)
    {
        string message = string.Empty;
        // No parts give an empty string, one part is used as is, and more are concatenated in
        // order: {"A","B"} gives "AB", or "A\nB" when messageInMutiLines is set.
        if (messageParts.Length < 1)
        {

        }
        else if (messageParts.Length == 1)
        {
            message = messageParts[0];
        }
        else
        {
            if (messageParts.Length > 1)
            {
                message += messageParts[0];
                for (int i = 1; i < messageParts.Length; i++)
                {
                    if (messageInMutiLines)
                    {
                        message += "\n";
                    }
                    message += messageParts[i];
                }

            }


        }
        return message;
    }

    public static void ShareFaceBook()
    {
        if (GetInstance() != null)
        {
            Debug.Log("ShareFaceBook");
            // Logs the share to analytics with the loaded scene name before opening the page.
            GoogleAnalyticsV4.instance.LogEvent("ShareFaceBook", Application.loadedLevelName, "--", 0);

            Application.OpenURL("https://social.example/studio-games");
        }
        else
        {
            Debug.LogError("SocialShareManager Instance is null");
        }
    }

    public static void ShareTwitter()
    {

        if (GetInstance() != null)
        {
            Debug.Log("ShareTwitter");
            GoogleAnalyticsV4.instance.LogEvent("ShareTwitter", Application.loadedLevelName, "--", 0);

            Application.OpenURL("https://microblog.example/studio-games");

        }
        else
        {
            Debug.LogError("SocialShareManager Instance is null");
        }
    }

    public static void MoreGames()
    {
        MoreGameButton.OpenMoreGames(false, string.Empty);
    }

    public static void OnRemoveAds()
    {
        if (GetInstance() != null)
        {
            Debug.Log("OnRemoveAds");
            GoogleAnalyticsV4.instance.LogEvent("OnRemoveAds", Application.loadedLevelName, "--", 0);

            StoreControl.ShowStore(null);
        }
    }

    public static void InstantiateInterstitialAds()
    {
        if (GetInstance() != null)
        {
            Debug.Log("InstantiateInterstitialAds");
            // Shows a house-ad interstitial whatever ShowInterstitialAd returns.
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
    }

}
