// The menu scenes as their scene files hold them: boot, gamecover, Garage, levelselect and Store; the levels are in Level.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static void Register()
    {
        // Scenes are registered by name; Level adds the level scenes between the menus and the
        // Editor scene.
        Player.AddScene("boot", () => { Add<SceneLoad>("SceneLoad"); Effects.Fps(); });
        Player.AddScene("gamecover", Cover);
        Player.AddScene("Garage", Garage);
        Player.AddScene("levelselect", LevelSelect);
        // The Store scene passes a canvas, so the store is built as a child with
        // stateInCurrentWhenComeFromUIMenu false; transform.root reaches that canvas, so the whole
        // tree is filled.
        Player.AddScene("Store", () => Fill(Prefabs.Store(Music(Ui("Canvas"))).transform.root.gameObject));
        Level.RegisterScenes();
        Player.AddScene("Editor", Editor.Scene);
    }

    /// <summary>
    /// Adds a BgMusic controller with a looping source whose clip is named "BgMusic", and returns
    /// the same canvas so that a scene can write Music(Ui("Canvas")).
    /// </summary>
    public static RectTransform Music(RectTransform canvas)
    {
        BgMusicControl music = Add<BgMusicControl>("BgMusic", canvas);
        music.bgMusic = Add<AudioSource>("bgMusic", music);
        music.bgMusic.clip = new AudioClip { name = "BgMusic" };
        music.bgMusic.loop = true;
        return canvas;
    }

    /// <summary>
    /// The coin counter shows its count in NumberFont digits, and its add-coins button calls the
    /// counter's own OnAddCoin; the store reuses that button as its game-coin button.
    /// </summary>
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
        // Play calls BackGarage on a LevelSelectCtrl added to the cover canvas for this button.
        Button("Play", canvas, Add<LevelSelectCtrl>("LevelSelectCtrl", canvas), "BackGarage");

        Setting setting = Add<Setting>("Setting", canvas);
        Button("Settings", canvas, setting, "Toggle");
        RectTransform panel = Ui("SettingPanel", canvas);
        Tween("Setting", panel);
        // isMusic is true for the Music button and false for the Sound button.
        setting.music = SoundButton("Music", panel, true);
        setting.sound = SoundButton("Sound", panel, false);

        GameLinkMethod links = Add<GameLinkMethod>("Links", canvas);
        Button("Facebook", canvas, links, "OnShareFaceBook");
        Button("Twitter", canvas, links, "OnShareTwitter");
        Button("MoreGames", canvas, links, "OnMoreGames");
        // The RemoveAds button is the only entry in the menu adjustment's removeAdsItems.
        Add<RemoveAdUImenuAdjustMent>("RemoveAdsMenu", canvas).removeAdsItems = new[] { Button("RemoveAds", canvas, links, "OnRemoveAds").gameObject };

        HighScore board = HighScoreBoard("HighScore", canvas);
        Tween("HighScore", board);
        Button("HighScores", canvas, board, "Show");
        Fill(canvas.gameObject);
    }

    static SoundButton SoundButton(string name, Component parent, bool music)
    {
        // The button is made with no target, and its click is then wired to OnClick on the
        // SoundButton added to the same object.
        Button button = Button(name, parent, null, null);
        SoundButton sound = button.gameObject.AddComponent<SoundButton>();
        button.onClick.AddPersistentListener(sound, "OnClick");
        sound.isMusic = music;
        // The on and off images are children named after the button, such as "MusicOn" and
        // "MusicOff", and each gets the sprite of the same name.
        sound.openSprite = Add<Image>(name + "On", sound);
        sound.openSprite.sprite = Sprite(name + "On");
        sound.closeSprite = Add<Image>(name + "Off", sound);
        sound.closeSprite.sprite = Sprite(name + "Off");
        return sound;
    }

    public static HighScore HighScoreBoard(string name, Component parent)
    {
        HighScore board = Add<HighScore>(name, parent);
        board.itemsParent = Go("Items", board, typeof(GridLayoutGroup));
        // One row per record, each offset by firstElementStarPositionY − i × elementInterval; rank
        // sprite i is named i + 1, so row 0 uses "1".
        for (int i = 0; i < HighScore.HighScoreRrecordCount; i++)
        {
            board.items.Add(HighScoreItem("Item" + (i + 1), board.itemsParent.transform).At(0, board.firstElementStarPositionY - board.elementInterval * i));
            board.itemRankSprite.Add(Sprite((i + 1).ToString()));
        }
        // The new-record row is built outside the items parent, directly under the board.
        board.specialItem = HighScoreItem("NewRecord", board);
        board.closeRectTransform = (RectTransform)Button("CloseHighScore", board, board, "Hide").transform;
        return board;
    }

    static HighScoreItem HighScoreItem(string name, Component parent)
    {
        HighScoreItem item = Add<HighScoreItem>(name, parent);
        item.infoRoot = Ui("Info", item);
        item.rankId = Add<Image>("Rank", item);
        item.rankNameTextMesh = Add<Text>("Name", item);
        item.rankScoreTextMesh = Add<Text>("Score", item);
        item.specialFrame = Add<Image>("Frame", item);
        item.emptyScoreSpriteScale = Vector3.one;
        return item;
    }

}
