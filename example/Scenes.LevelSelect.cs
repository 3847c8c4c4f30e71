// The levelselect scene as its scene file holds it: the level list in pages, and free mode's lock.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The number of levels, also used for Main's totalLevel and the list maker's makeNumber.
    /// </summary>
    public const int LevelCount = 12;

    static void LevelSelect()
    {
        // As in the other menu scenes, the canvas carries background music and a coin counter.
        RectTransform canvas = Music(Ui("Canvas"));
        Coins(canvas);
        LevelSelectCtrl select = Add<LevelSelectCtrl>("LevelSelectCtrl", canvas);
        Button("Back", canvas, select, "GoBack");
        Button("Garage", canvas, select, "BackGarage");

        RectTransform list = Ui("LevelList", canvas);
        SelectType1 pages = list.gameObject.AddComponent<SelectType1>();
        pages.rectTransfrom = list;
        // Two pages hold all levels: with 3 by 2 tiles, 6 levels fit a page, so the 12 levels fill
        // exactly pages 1 and 2.
        pages.maxPage = 2;

        LevelListMaker maker = Add<LevelListMaker>("LevelListMaker", canvas);
        maker.autoMaker = true;
        maker.makeNumber = LevelCount;
        maker.tileX = 3;
        maker.tileY = 2;
        maker.tileXDistance = 200;
        maker.tileYDistance = -200;
        maker.pagebg = Ui("PageBg", list).gameObject;
        // Only one LevelItem is built here, and it becomes the maker's copyLevel.
        maker.copyLevel = LevelItem(list, select).gameObject;

        PageSelectSave save = Add<PageSelectSave>("PageSelectSave", canvas);
        save.selectType = pages;
        // The page size follows the maker's grid, 3 × 2 = 6.
        save.pageElementCount = maker.tileX * maker.tileY;

        DotsControl dots = Add<DotsControl>("Dots", canvas);
        dots.pageSelect = pages;
        // Three page dots, Element1 to Element3, each holding a Dot image.
        for (int i = 0; i < 3; i++)
        {
            dots.dots.Add(Add<Image>("Dot", Add<LayoutElement>("Element" + (i + 1), dots)));
        }

        FreeModeControl free = Add<FreeModeControl>("FreeMode", canvas);
        free.freeModeButton = SelfButton("FreeModeButton", free, free, "OnFreeMode");
        free.lockImages = Go("Lock", free);
        free.coinText = Add<Text>("Price", free.lockImages.transform);
        free.freeModeText = Add<Text>("FreeModeText", free);
        free.freeModeText.text = "Free Mode";
        free.normalXPosition = 40;
        free.normalFontSize = 28;
        free.unlockFontSize = 36;
        free.unlockCoin = 3000;
        free.tweenIntervalRandom = new Vector2(2, 4);
        free.tweenDuration = 0.5f;
        Fill(canvas.gameObject);
    }

    /// <summary>
    /// The level entry's click is wired to the level select's OnLevel, numberSpritArray holds the
    /// ten Number sprites, and levelNumImage holds the tens digit image first and the units digit
    /// image second.
    /// </summary>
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
