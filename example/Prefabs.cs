// The prefabs that the scripts load with Resources.Load, and those that scenes hand to scripts, as their prefab files hold them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Prefabs
{
    /// <summary>
    /// Each key pairs a resource path with a builder that returns the prefab's root object; the
    /// same strings are later passed as paths, as "NumberFont" in Digits and "SpecialOfferItem" in
    /// SpecialOffer, so a renamed key must be renamed there too.
    /// </summary>
    public static void Register()
    {
        // Main's level total comes from Scenes.LevelCount, 12, the same count the level select's
        // list maker is given.
        Player.AddPrefab("Main", () => { Main main = Add<Main>("Main"); main.totalLevel = Scenes.LevelCount; return main.gameObject; });
        Player.AddPrefab("LevelTimeManager", () => Go("LevelTimeManager", null, typeof(LevelTimeManager)));
        Player.AddPrefab("BoatUnlockPrices", BoatUnlockPrices);
        Player.AddPrefab("Prefab/ZallalinSDKManager", ZallalinSDKManager);
        Player.AddPrefab("Prefab/Loading", Loading);
        Player.AddPrefab("Prefab/Dialog", Dialog);
        Player.AddPrefab("Prefab/StoreControl", () => Store(null).gameObject);
        Player.AddPrefab("NumberFont", NumberFont);
        // A standalone store item of type SpecialOffer with good id "specialoffer" and a target of
        // 20000; SpecialOffer loads it by this key.
        Player.AddPrefab("SpecialOfferItem", () => StoreItem("SpecialOfferItem", null, StoreItemType.SpecialOffer, "specialoffer", 20000).gameObject);
        Level.RegisterPrefabs();
    }

    public static T Load<T>(string path) where T : Component
    {
        // The asset at the path must be a GameObject, since the cast throws for any other type;
        // the component is then taken from that object.
        return ((GameObject)Resources.Load(path)).GetComponent<T>();
    }

    static GameObject BoatUnlockPrices()
    {
        // The five lists run in parallel by boat index: boat 0 is free and already unlocked (0
        // coins, price 0, empty good id, flag true), boat 1 costs 2000 coins or 0.99 under
        // "unlockboat1", and boat 2 costs 5000 or 1.99 under "unlockboat2".
        BoatUnlockPrices prices = Add<BoatUnlockPrices>("BoatUnlockPrices");
        prices.boatUnlockCoins = new List<int> { 0, 2000, 5000 };
        prices.priceUnlock = new List<float> { 0, 0.99f, 1.99f };
        prices.priceGoodId = new List<string> { "", "unlockboat1", "unlockboat2" };
        prices.boatUnlockFlag = new List<bool> { true, false, false };
        prices.boatNames = new List<string> { "Wave Runner", "Sea Hornet", "Storm Blade" };
        return prices.gameObject;
    }

    static GameObject ZallalinSDKManager()
    {
        ZallalinSDKManager sdk = Add<ZallalinSDKManager>("ZallalinSDKManager");
        sdk.removeAdsGoogleGoodId = "removeads";
        sdk.startShowInstianAdLevelNum = 3;
        return sdk.gameObject;
    }

    static GameObject NumberFont()
    {
        ImageNumberFontData font = Add<ImageNumberFontData>("NumberFont");
        // The ten Number sprites come first, so Dollar lands at index 10 and Dot at index 11.
        font.sprites = Sprites("Number", 10);
        font.sprites.Add(Sprite("Dollar"));
        font.sprites.Add(Sprite("Dot"));
        return font.gameObject;
    }

    public static ImageNumberFont Digits(string name, Component parent)
    {
        // Every counter shares the data of the NumberFont prefab, loaded by its registered key, so
        // that prefab must be registered before this runs.
        ImageNumberFont digits = Add<ImageNumberFont>(name, parent);
        digits.fontData = Load<ImageNumberFontData>("NumberFont");
        return digits;
    }

    static GameObject Loading()
    {
        Loading loading = UiRoot<Loading>("Loading");
        loading.loadingRoot = (RectTransform)loading.transform;
        // Masks and their position limits are parallel arrays; the one bar mask has the limit
        // (-400, 0).
        loading.maskers = new[] { Ui("BarMask", loading) };
        loading.maskerLocalPositionLimit = new[] { new Vector2(-400, 0) };
        loading.percentText = Add<Text>("Percent", loading);
        return Fill(loading.gameObject);
    }

    static GameObject Dialog()
    {
        Dialog dialog = UiRoot<Dialog>("Dialog");
        dialog.backdropButton = Button("Backdrop", dialog, dialog, "Shake");
        dialog.messageRoot = Ui("MessageRoot", dialog);
        dialog.messageFrameBg = Add<Image>("MessageFrame", dialog.messageRoot).rectTransform;
        dialog.messageTextMesh = Add<Text>("Message", dialog.messageRoot);
        dialog.warnMessageTextMesh = Add<Text>("Warning", dialog.messageRoot);
        // All three buttons are wired to the same OnButtonClick method of the dialog.
        dialog.yesButton = SelfButton("Yes", dialog.messageRoot, dialog, "OnButtonClick").At(100, -100);
        dialog.noButton = SelfButton("No", dialog.messageRoot, dialog, "OnButtonClick").At(-100, -100);
        dialog.okButton = SelfButton("Ok", dialog.messageRoot, dialog, "OnButtonClick").At(0, -100);
        dialog.yesButtonRectTransform = (RectTransform)dialog.yesButton.transform;
        dialog.noButtonRectTransform = (RectTransform)dialog.noButton.transform;
        dialog.okButtonRectTransform = (RectTransform)dialog.okButton.transform;
        dialog.warningMessageDuration = 1.5f;
        dialog.warnNormalColor = Color.white;
        dialog.warnHighLightColor = Color.red;
        dialog.warnFlashHighLightInterval = 0.2f;
        dialog.warnFlashNormalInterval = 0.2f;
        return Fill(dialog.gameObject);
    }

    public static StoreItem StoreItem(string name, Component parent, StoreItemType type, string goodId, int count)
    {
        // With no parent the item is its own root, as for the SpecialOfferItem prefab; with one it
        // is a child, as in the store and the garage.
        StoreItem item = parent == null ? UiRoot<StoreItem>(name) : Add<StoreItem>(name, parent);
        item.gameObject.AddComponent<Image>();
        item.itemType = type;
        item.goodId = goodId;
        item.targetNumber = count;
        // The buy button is named after the item with "Buy" added and calls OnBuyItem on the item,
        // so "StoreItem1" gets "StoreItem1Buy".
        Button(name + "Buy", item, item, "OnBuyItem");
        return item;
    }

    // A menu's special offer: every showInterval-th time it puts the SpecialOfferItem prefab in its place.
    public static SpecialOffer SpecialOffer(string name, Component parent, SpecialOfferType type)
    {
        SpecialOffer offer = Add<SpecialOffer>(name, parent);
        offer.offerType = type;
        offer.specialOfferStoreItemPrefab = (GameObject)Resources.Load("SpecialOfferItem");
        offer.loaderImageFrame = offer.gameObject.AddComponent<Image>();
        return offer;
    }

    // The store: as the prefab that shows in place, or (with its parent given) as the Store scene's own.
    public static StoreControl Store(Component parent)
    {
        StoreControl store = parent == null ? UiRoot<StoreControl>("StoreControl") : Add<StoreControl>("StoreControl", parent);
        store.itemsParent = Go("Items", store);
        store.itemsBgs = Sprites("StoreItemBg", 3);
        // Each item is built with an empty good id and a count of 0; what each one sells is set in
        // the parallel arrays below.
        store.items = new[]
        {
            StoreItem("StoreItem1", store.itemsParent.transform, StoreItemType.CoinOnly, "", 0),
            StoreItem("StoreItem2", store.itemsParent.transform, StoreItemType.CoinOnly, "", 0),
            StoreItem("StoreItem3", store.itemsParent.transform, StoreItemType.CoinAndRemoveAds, "", 0)
        };
        // The arrays are parallel by index 0 to 2: item 2, of type CoinAndRemoveAds, sells
        // "coins30000noads" for 30000 coins at 4.99, with its texts at coinCountTexts[2] and
        // priceTexts[2].
        store.itemsIds = new[] { "coins3000", "coins10000", "coins30000noads" };
        store.coinCounts = new[] { 3000, 10000, 30000 };
        store.prices = new[] { 0.99f, 2.99f, 4.99f };
        store.coinCountTexts = new Text[3];
        store.priceTexts = new ImageNumberFont[3];
        for (int i = 0; i < 3; i++)
        {
            // One coin text and one digit price counter per item, each a child of the item with
            // the same index.
            store.coinCountTexts[i] = Add<Text>("CoinText", store.items[i]);
            store.priceTexts[i] = Digits("PriceText", store.items[i]);
        }
        // FillItemInfo is called only after the ids, counts, prices and both text arrays are in
        // place.
        store.FillItemInfo();
        store.enableGameCoinButtonFlag = false;
        // True only for the standalone prefab built with no parent; the Store scene's own store
        // gets false.
        store.stateInCurrentWhenComeFromUIMenu = parent == null;
        store.stateInCurrentWhenComeFromUILevel = false;
        Button("StoreBack", store, store, "Hide");
        store.gameCoinButton = Scenes.Coins(store).addCoinButtonComponent;
        Fill(store.gameObject);
        return store;
    }
}
