/*
 * Drives the garage scene through clicks and waits to check boat browsing, buying a locked boat,
 * painting, the coin store, the special offer and the interstitial-ad state. Each test starts on
 * the cover with 1000 coins from a fresh run, and several restart the game mid-test with
 * Application.Quit and Game.Start to check that coins, unlocks, colours and ad flags are kept in
 * PlayerPrefs. The coin arithmetic in the asserts follows GainCoin and PayCoins calls made
 * directly on Main.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    /// <summary>
    /// Reads _MainColor from the first material of the first renderer of a garage boat's painter,
    /// which is where a Colour button's paint is expected to land.
    /// </summary>
    static Color Paint(int boat)
    {
        return Find<BoatPainter>("GarageBoat" + boat).boatRenders[0].sharedMaterials[0].colors["_MainColor"];
    }

    // Browse boats.
    [Fact]
    public void NextAndPreviousSlideTheBoatsStopAtTheEndsAndTheGarageOpensOnTheSavedBoat()
    {
        // Previous on the first boat must leave the index at 0, and its button is then disabled
        // and greyed, which marks the left end.
        Run("click Play", "wait 0.5", "click Previous");
        Assert.Equal(0, Main.GetSingle().nowBoatIndex);
        Assert.False(Find<Button>("Previous").enabled);
        Assert.Equal(Color.gray, Find<Image>("Previous").color);
        Assert.Equal(0.5f, Find<Image>("SpeedBar").fillAmount, 3);

        // A boat's wave trail stops at its place and plays again at its own rate while the boat slides in.
        CarSelectItem sliding = Find<CarSelectItem>("GarageBoat1");
        // The test sets a small waveMaxDistance before the slide, so the trail is expected to be
        // playing within 0.1 s of Next.
        sliding.waveMaxDistance = 0.05f;
        Assert.False(sliding.waterWaveTrail.isPlaying);
        Run("click Next", "wait 0.1");
        Assert.True(sliding.waterWaveTrail.isPlaying && sliding.waterWaveTrail.emissionRate > 0);
        // The first Next reached boat 1 and this one reaches boat 2. The third Next is at the
        // right end and changes nothing, so Next is disabled there.
        Run("wait 0.9", "click Next", "wait 1", "click Next");
        Assert.Equal(2, Main.GetSingle().nowBoatIndex);
        Assert.False(Find<Button>("Next").enabled);
        Assert.True(Find<Button>("Previous").enabled);
        Assert.Equal(22f / 30, Find<Image>("SpeedBar").fillAmount, 3);
        Assert.Equal(120f / 150, Find<Image>("HandlingBar").fillAmount, 3);
        // The shown boat sits at the origin, and the one it replaced is moved up by one unit.
        Assert.Equal(Vector3.zero, Game.Find("GarageBoat2").transform.localPosition);
        Assert.Equal(1, Game.Find("GarageBoat1").transform.localPosition.y);

        // After going back to boat 1 and leaving through the cover, the garage reopens on boat 1,
        // so the chosen index outlives the scene loads.
        Run("click Previous", "wait 1", "click Back", "wait 0.5", "click Play", "wait 0.5");
        Assert.Equal(1, Main.GetSingle().nowBoatIndex);
        Assert.Equal(Vector3.zero, Game.Find("GarageBoat1").transform.localPosition);
        Assert.Equal(1, Game.Find("GarageBoat0").transform.localPosition.y);
    }

    // Buy a boat.
    [Fact]
    public void ALockedBoatIsBoughtWithEnoughCoinsElseTheDialogOpensTheStore()
    {
        // Boat 1 is locked, so both its coin price and its store price show, and Play keeps the
        // game in the garage.
        Run("click Play", "wait 0.5", "click Next", "wait 1");
        Assert.Equal("2000", Find<ImageNumberFont>("UnlockPrice").text);
        Assert.Equal("$ 0.99", Find<Text>("BuyBoatPrice").text);
        Run("click Play");
        Assert.Equal("Garage", Application.loadedLevelName);

        // With 1000 coins the 2000 price fails: the dialog offers coins, nothing is taken, and Yes
        // opens the store.
        Run("click Unlock", "wait 0.5");
        Assert.Equal("Not enough cash!\nDo you want to buy Some?", Find<Text>("Message").text);
        Assert.Equal(1000, Main.GetSingle().coin);
        Run("click Yes", "wait 0.5");
        Assert.True(Game.Find("StoreControl(Clone)").activeSelf);
        Run("click StoreBack");

        // 1000 + 1500 = 2500 coins. Unlocking pays 2000 and leaves 500, enables Play and scales
        // the lock panel to zero.
        Main.GetSingle().GainCoin(1500);
        Run("click Unlock");
        Assert.Equal(500, Main.GetSingle().coin);
        Assert.True(Find<Button>("Play").enabled);
        Assert.Equal(Vector3.zero, Game.Find("LockPanel").transform.localScale);

        // After a restart the garage shows 500 coins and boat 1 is still unlocked, so Play now
        // goes on to level select.
        Application.Quit();
        Game.Start();
        Run("click Play", "wait 0.5");
        Assert.Equal("500", Find<Text>("coinText").text);
        Assert.True(Find<Button>("Play").enabled);
        Run("click Play", "wait 0.5");
        Assert.Equal("levelselect", Application.loadedLevelName);
    }

    // Paint.
    [Fact]
    public void ColoursPaintAndSaveLockedOnesCostCoinsAndALockedBoatWarns()
    {
        // Colour2 paints red and saves index 1 under the boat-prefixed key. Colour3 is locked, so
        // clicking it leaves the paint red.
        Run("click Play", "wait 0.5", "click Colour2", "click Colour3");
        Assert.Equal(Color.red, Paint(0));
        Assert.Equal(1, PlayerPrefs.GetInt("0CurrentColorIndex"));

        // 1000 - 800 leaves 200, which is short of the price. After +300 the unlock takes 300,
        // leaving 200, paints blue and hides the lock.
        Main.GetSingle().PayCoins(800);
        Run("click UnlockColour3", "wait 0.5");
        Assert.Equal("Not enough cash!\nDo you want to buy Some?", Find<Text>("Message").text);
        Run("click No");
        Main.GetSingle().GainCoin(300);
        Run("click UnlockColour3");
        Assert.Equal(200, Main.GetSingle().coin);
        Assert.Equal(Color.blue, Paint(0));
        Assert.False(Game.Find("UnlockColour3").activeSelf);

        // On locked boat 1 a colour unlock only warns: no coins go, Tips is hidden and Unlock is
        // rescaled, and Tips returns within 2 s.
        Run("click Next", "wait 1", "click UnlockColour3");
        Assert.Equal("Please unlock the jet ski!", Find<Text>("Warning").text);
        Assert.Equal(200, Main.GetSingle().coin);
        Assert.Equal(Vector3.zero, Game.Find("Tips").transform.localScale);
        Assert.NotEqual(Vector3.one, Game.Find("Unlock").transform.localScale);
        Run("wait 2");
        Assert.Equal(Vector3.one, Game.Find("Tips").transform.localScale);

        // After a restart boat 0 is still blue, so the bought colour's choice was saved.
        Application.Quit();
        Game.Start();
        Run("click Play", "wait 0.5", "click Previous", "wait 1");
        Assert.Equal(Color.blue, Paint(0));
    }

    // The store.
    [Fact]
    public void TheStoreOpensInPlaceOrAsASceneBillsUnpaidAndGoesBack()
    {
        // RemoveAds on the cover opens the store in place. Item 1's id, coin amount and price
        // label are checked.
        Run("click RemoveAds", "wait 0.5");
        StoreItem[] items = Find<StoreControl>("StoreControl(Clone)").items;
        Assert.Equal("coins10000", items[1].goodId);
        Assert.Equal(10000, items[1].targetNumber);
        Assert.Equal("$2.99", items[1].GetComponentInChildren<ImageNumberFont>().text);
        // Items 0 and 2 together add 33000 to the starting 1000. Between them they also remove
        // ads, which hides RemoveAds and saves the flag as 1.
        items[0].BuySucceeded();
        items[2].BuySucceeded();
        Assert.Equal(34000, Main.GetSingle().coin);
        Assert.False(Game.Find("RemoveAds").activeSelf);
        Assert.True(PlayerPrefs.GetInt("HasBuyRemoveAds") == 1);

        Run("click StoreBack", "click Play", "wait 0.5", "click Store", "wait 0.5");
        GameObject store = Game.Find("StoreControl(Clone)");
        // A clicked purchase goes through billing, which reports it unpaid and grants nothing, so
        // coins stay at 34000.
        Assert.Contains("Billing: coins3000 was not paid; nothing is granted.", Output("click StoreItem1Buy"));
        Assert.Equal(34000, Main.GetSingle().coin);
        Run("click StoreBack");
        // StoreBack hides the store and stays in the garage that opened it.
        Assert.False(store.activeSelf);
        Assert.Equal("Garage", Application.loadedLevelName);

        Run("click Next", "wait 1");
        // Buying boat 1 through its store item unlocks it, hides UnlockColour4 and enables Play.
        Find<StoreItem>("BuyBoat").BuySucceeded();
        Assert.True(BoatUnlockPrices.GetInstance().boatUnlockFlag[1]);
        Assert.False(Game.Find("UnlockColour4").activeSelf);
        Assert.True(Find<Button>("Play").enabled);

        // Opened from the pause menu inside a level, the store is its own scene, and StoreBack
        // returns to that level.
        Run("load Level1", "wait 5", "click Pause", "wait 0.5", "click AddCoins", "wait 2");
        Assert.Equal("Store", Application.loadedLevelName);
        Run("click AddCoins", "wait 1", "click StoreBack", "wait 2");
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    // The store's special offer.
    [Fact]
    public void TheSpecialOfferShowsEveryFifthTimeAndItsPurchaseGrantsAllAndGoes()
    {
        // The counter starts at 3. The first level load shows no offer; the second brings the
        // counter to 5 and shows the offer under the PauseSpecialOffer object.
        PlayerPrefs.SetInt("PauseSpecialOffer", 3);
        Run("load Level1", "wait 0.5");
        Assert.Null(Game.Find("SpecialOfferItem(Clone)"));
        Run("load Level2", "wait 0.5");
        Assert.Equal(5, PlayerPrefs.GetInt("PauseSpecialOffer"));
        StoreItem offer = Find<StoreItem>("SpecialOfferItem(Clone)");
        Assert.Equal("PauseSpecialOffer", offer.transform.parent.name);

        // Buying it removes the offer by the next frame, adds 20000 to the 1000 coins and sets
        // remove-ads.
        offer.BuySucceeded();
        Run("wait 0.1");
        Assert.Null(Game.Find("SpecialOfferItem(Clone)"));
        Assert.Equal(21000, Main.GetSingle().coin);
        Assert.True(ZallalinSDKManager.GetInstance().hasBuyRemoveAds);
    }

    // Ads state.
    [Fact]
    public void InterstitialAdsRunFromTheStartLevelOnUntilAdsAreRemoved()
    {
        ZallalinSDKManager ads = ZallalinSDKManager.GetInstance();
        // At last level 2 interstitials are off. At 3 the SDK shows them all the time, and that
        // level is still set after a restart.
        ads.SetCurrentLastLevel(2);
        Assert.False(ads.ShowInterstitialAd);
        Assert.False(SDKManager.Instance().interstitialAllTheTime);
        ads.SetCurrentLastLevel(3);
        Assert.True(SDKManager.Instance().interstitialAllTheTime);

        Application.Quit();
        Game.Start();
        ads = ZallalinSDKManager.GetInstance();
        Assert.Equal(3, ads.currentLastLevel);
        Assert.True(ads.ShowInterstitialAd);

        // Removing ads turns both flags off.
        ads.SetHasBuyRemoveAds();
        Assert.False(ads.ShowInterstitialAd);
        Assert.False(SDKManager.Instance().interstitialAllTheTime);
    }
}
