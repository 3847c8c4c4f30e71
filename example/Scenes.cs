// The menu scenes as their scene files hold them: boot, gamecover, Garage, levelselect and Store; the levels are in Level.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Scenes
{
    public static void Register()
    {
        Player.AddScene("boot", () => Add<SceneLoad>("SceneLoad"));
        Player.AddScene("gamecover", Cover);
        Player.AddScene("Garage", Garage);
        Player.AddScene("levelselect", LevelSelect);
        Player.AddScene("Store", () => Fill(Prefabs.Store(Music(Ui("Canvas"))).transform.root.gameObject));
        Level.RegisterScenes();
    }

    public static RectTransform Music(RectTransform canvas)
    {
        Add<BgMusicControl>("BgMusic", canvas);
        return canvas;
    }

    public static GameCoins Coins(Component parent)
    {
        GameCoins coins = Add<GameCoins>("Coins", parent);
        coins.coinCountText = Prefabs.Digits("CoinCount", coins);
        coins.addCoinButtonComponent = SelfButton("AddCoins", coins, coins, "OnAddCoin");
        coins.addCoinButtonItem = coins.addCoinButtonComponent.gameObject;
        return coins;
    }

    static void Cover()
    {
        RectTransform canvas = Music(Ui("Canvas"));
        Coins(canvas);
        Button("Play", canvas, Add<LevelSelectCtrl>("LevelSelectCtrl", canvas), "BackGarage");

        Setting setting = Add<Setting>("Setting", canvas);
        Button("Settings", canvas, setting, "Toggle");
        RectTransform panel = Ui("SettingPanel", canvas);
        Tween("Setting", panel);
        setting.music = SoundButton("Music", panel, true);
        setting.sound = SoundButton("Sound", panel, false);

        GameLinkMethod links = Add<GameLinkMethod>("Links", canvas);
        Button("Facebook", canvas, links, "OnShareFaceBook");
        Button("Twitter", canvas, links, "OnShareTwitter");
        Button("MoreGames", canvas, links, "OnMoreGames");
        Add<RemoveAdUImenuAdjustMent>("RemoveAdsMenu", canvas).removeAdsItems = new[] { Button("RemoveAds", canvas, links, "OnRemoveAds").gameObject };

        HighScore board = HighScoreBoard("HighScore", canvas);
        Tween("HighScore", board);
        Button("HighScores", canvas, board, "Show");
        Fill(canvas.gameObject);
    }

    static SoundButton SoundButton(string name, Component parent, bool music)
    {
        Button button = Button(name, parent, null, null);
        SoundButton sound = button.gameObject.AddComponent<SoundButton>();
        button.onClick.AddPersistentListener(sound, "OnClick");
        sound.isMusic = music;
        sound.openSprite = Add<Image>(name + "On", sound);
        sound.closeSprite = Add<Image>(name + "Off", sound);
        return sound;
    }

    public static HighScore HighScoreBoard(string name, Component parent)
    {
        HighScore board = Add<HighScore>(name, parent);
        board.itemsParent = Go("Items", board, typeof(GridLayoutGroup));
        for (int i = 0; i < HighScore.HighScoreRrecordCount; i++)
        {
            board.items.Add(HighScoreItem("Item" + (i + 1), board.itemsParent.transform).At(0, board.firstElementStarPositionY - board.elementInterval * i));
            board.itemRankSprite.Add(Sprite((i + 1).ToString()));
        }
        board.specialItem = HighScoreItem("NewRecord", board);
        board.closeRectTransform = (RectTransform)Button("CloseHighScore", board, board, "Hide").transform;
        return board;
    }

    static HighScoreItem HighScoreItem(string name, Component parent)
    {
        HighScoreItem item = Add<HighScoreItem>(name, parent);
        item.infoRoot = Ui("Info", item);
        item.rankId = Add<Image>("Rank", item.infoRoot);
        item.rankNameTextMesh = Add<Text>("Name", item.infoRoot);
        item.rankScoreTextMesh = Add<Text>("Score", item.infoRoot);
        item.specialFrame = Add<Image>("Frame", item);
        item.emptyScoreSpriteScale = Vector3.one;
        return item;
    }

    static void Garage()
    {
        RectTransform canvas = Music(Ui("Canvas"));
        Coins(canvas);
        GarageControl garage = Add<GarageControl>("GarageControl", canvas);
        Transform boats = Go("Boats").transform;
        garage.boatList = new CarSelectItem[Level.BoatCount];
        for (int i = 0; i < Level.BoatCount; i++)
        {
            CarSelectItem item = Add<CarSelectItem>("GarageBoat" + i, boats);
            item.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            item.targetBoat = Level.Boat(item.gameObject, i);
            item.boatPainter = item.GetComponent<BoatPainter>();
            garage.boatList[i] = item;
        }
        garage.preBoatButton = Button("Previous", canvas, garage, "PreBoat");
        garage.nextBoatButton = Button("Next", canvas, garage, "NextBoat");
        garage.preBoatButtonImage = garage.preBoatButton.GetComponent<Image>();
        garage.nextBoatButtonImage = garage.nextBoatButton.GetComponent<Image>();
        garage.enableColor = Color.white;
        garage.disableColor = Color.gray;
        garage.removeAdsButtonEnableColor = Color.white;
        garage.removeAdsButtonDisableColor = Color.gray;
        garage.maxSpeedSlot = Add<Image>("SpeedBar", canvas);
        garage.handlingSlot = Add<Image>("HandlingBar", canvas);

        garage.boatColors = new Image[Level.ColourCount];
        garage.colorSelectIndexButton = new List<Button>();
        for (int c = 0; c < Level.ColourCount; c++)
        {
            Button pick = SelfButton("Colour" + (c + 1), canvas, garage, "OnColorIndex");
            Button unlock = SelfButton("UnlockColour" + (c + 1), pick, garage, "OnColorlockClick");
            garage.colorSelectIndexButton.Add(pick);
            garage.boatColors[c] = pick.GetComponent<Image>();
            garage.boatColorUnlock.Add(unlock);
            garage.boatColorUnlockCoinCount.Add(Add<Text>("Cost", unlock));
        }

        garage.playButton = Button("Play", canvas, garage, "OnPlay");
        garage.playButtonImage = garage.playButton.GetComponent<Image>();
        Button("Back", canvas, garage, "GoBack");
        Button("Store", canvas, garage, "OnStore");

        RectTransform lockPanel = Ui("LockPanel", canvas);
        garage.lockButtonsPanel = lockPanel.gameObject;
        garage.boatCoinUnlock = SelfButton("Unlock", lockPanel, garage, "OnBoatUnlockClick");
        garage.unlockCoinCountText = Prefabs.Digits("UnlockPrice", garage.boatCoinUnlock);
        garage.boatUnlockStoreItem = Prefabs.StoreItem("BuyBoat", lockPanel, StoreItemType.UnlockCar, "", 0);
        garage.boatUnlockStoreItemPrice = Add<Text>("BuyBoatPrice", garage.boatUnlockStoreItem);

        ScrollInfo tips = Add<ScrollInfo>("Tips", canvas);
        tips.root = (RectTransform)tips.transform;
        tips.infoScrollTween = new UITween[3];
        for (int i = 0; i < 3; i++)
        {
            tips.infoScrollTween[i] = Tween("", Add<Text>("Tip" + (i + 1), tips));
            tips.infoScrollTween[i].GetComponent<Text>().text = new[] { "Pass through the circles for stars.", "Fly items give coins.", "Faster jet skis win more." }[i];
        }
        garage.scrollInfo = tips;
        Fill(canvas.gameObject);
        Fill(boats.gameObject);
    }

    public const int LevelCount = 12;

    static void LevelSelect()
    {
        RectTransform canvas = Music(Ui("Canvas"));
        Coins(canvas);
        LevelSelectCtrl select = Add<LevelSelectCtrl>("LevelSelectCtrl", canvas);
        Button("Back", canvas, select, "GoBack");
        Button("Garage", canvas, select, "BackGarage");

        RectTransform list = Ui("LevelList", canvas);
        SelectType1 pages = list.gameObject.AddComponent<SelectType1>();
        pages.rectTransfrom = list;
        pages.maxPage = 2;

        LevelListMaker maker = Add<LevelListMaker>("LevelListMaker", canvas);
        maker.autoMaker = true;
        maker.makeNumber = LevelCount;
        maker.tileX = 3;
        maker.tileY = 2;
        maker.tileXDistance = 200;
        maker.tileYDistance = -200;
        maker.pagebg = Ui("PageBg", list).gameObject;
        maker.copyLevel = LevelItem(list, select).gameObject;

        PageSelectSave save = Add<PageSelectSave>("PageSelectSave", canvas);
        save.selectType = pages;
        save.pageElementCount = maker.tileX * maker.tileY;

        DotsControl dots = Add<DotsControl>("Dots", canvas);
        dots.pageSelect = pages;
        for (int i = 0; i < 3; i++)
        {
            dots.dots.Add(Add<Image>("Dot", Ui("Element" + (i + 1), dots)));
        }

        FreeModeControl free = Add<FreeModeControl>("FreeMode", canvas);
        free.freeModeButton = SelfButton("FreeModeButton", free, free, "OnFreeMode");
        free.lockImages = Go("Lock", free);
        free.unlockCoin = 3000;
        free.tweenIntervalRandom = new Vector2(2, 4);
        free.tweenDuration = 0.5f;
        Fill(canvas.gameObject);
    }

    static LevelItem LevelItem(Component parent, LevelSelectCtrl select)
    {
        LevelItem item = Add<LevelItem>("LevelItem", parent);
        item.button = Clickable(item.gameObject, select, "OnLevel", item);
        item.levelNumFormatHead = "LevelItem_";
        item.numberSpritArray = Sprites("Number", 10);
        item.levelNumImage = new[] { Add<Image>("Digit", Ui("Tens", item)), Add<Image>("Digit", Ui("Units", item)) };
        item.lockLevel = Add<Image>("Lock", item);
        item.lightStartSprite = Sprite("StarLight");
        item.darkStarSprite = Sprite("StarDark");
        item.starsParent = Ui("Stars", item);
        item.star1 = Add<Image>("Star", Ui("Star1", item.starsParent).At(-40, 0));
        item.star2 = Add<Image>("Star", Ui("Star2", item.starsParent).At(0, 0));
        item.star3 = Add<Image>("Star", Ui("Star3", item.starsParent).At(40, 0));
        return item;
    }
}
