// The Garage scene as its scene file holds it: the boats to browse, buy and paint.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void Garage()
    {
        // The canvas holds the controls, while the boats sit under a separate root object, so both
        // trees are filled at the end.
        RectTransform canvas = Music(Ui("Canvas"));
        Coins(canvas);
        GarageControl garage = Add<GarageControl>("GarageControl", canvas);
        Transform boats = Go("Boats").transform;
        garage.boatList = new CarSelectItem[Level.BoatCount];
        // One CarSelectItem per boat index, so boatList[i] is boat i; its Rigidbody is kinematic
        // and without gravity, so physics leaves the displayed boat where it is placed.
        for (int i = 0; i < Level.BoatCount; i++)
        {
            CarSelectItem item = Add<CarSelectItem>("GarageBoat" + i, boats).At(garage.boatOffset, 1);
            Rigidbody body = item.gameObject.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            item.targetBoat = Level.Boat(item.gameObject, i);
            // The painter is looked up on the item's own object, so it is found only if Level.Boat
            // put a BoatPainter there.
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
        // Index c lines up the pick button, its image in boatColors, its unlock button and that
        // button's cost text; names count from 1, so c = 0 gives "Colour1" and "UnlockColour1",
        // and the unlock button is a child of the pick button.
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
        // Buying the boat outright goes through a store item of type UnlockCar, built with an
        // empty good id and a count of 0.
        garage.boatUnlockStoreItem = Prefabs.StoreItem("BuyBoat", lockPanel, StoreItemType.UnlockCar, "", 0);
        garage.boatUnlockStoreItemPrice = Add<Text>("BuyBoatPrice", garage.boatUnlockStoreItem);

        ScrollInfo tips = Add<ScrollInfo>("Tips", canvas);
        tips.root = (RectTransform)tips.transform;
        tips.infoScrollTween = new UITween[3];
        // Three tips, each a text with a tween on it; tip i takes the i-th of the three fixed
        // sentences.
        for (int i = 0; i < 3; i++)
        {
            tips.infoScrollTween[i] = Tween("", Add<Text>("Tip" + (i + 1), tips));
            tips.infoScrollTween[i].GetComponent<Text>().text = new[] { "Pass through the circles for stars.", "Fly items give coins.", "Faster jet skis win more." }[i];
        }
        garage.scrollInfo = tips;
        Fill(canvas.gameObject);
        Fill(boats.gameObject);
    }
}
