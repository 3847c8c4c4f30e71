// The levels as their scene files hold them ("Level" + n, and free mode at Main.freemodeLevelIndex), the level UI prefab
// that LevelPrefabMaker loads, and the boats, circles and fly items.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static class Level
{
    /// <summary>
    /// The three boats match the three entries of each stat array in Boat. The scene named "Level"
    /// plus FreeModeLevel is "Level100".
    /// </summary>
    public const int BoatCount = 3;
    public const int ColourCount = 4;
    public const int TutorialLevel = 2;
    public const int ParkingLevel = 3;
    public const int FreeModeLevel = 100;
    // The level UI stands apart from the water, so that its colliders never meet the boat's; its camera is at its origin.
    static readonly Vector3 UiOrigin = new Vector3(0, 10000, 0);

    public static void RegisterPrefabs()
    {
        for (int i = 0; i < BoatCount; i++)
        {
            // The loop copies the index so that each closure keeps its own value. C# shares one
            // variable across a for loop, so without the copy every closure would see 3 and the
            // stat arrays would be indexed out of range.
            int index = i;
            Player.AddPrefab("Boat" + i, () => BoatPrefab(index));
        }
        Player.AddPrefab("UI", LevelUi);
        // The free-mode circle prefab is built in free mode and so takes the smaller 4×4×1
        // trigger. FreeMode loads both free-mode prefabs back by these names.
        Player.AddPrefab("FreeModeCircle", () => Fill(Circle("Circle", null, true).gameObject));
        Player.AddPrefab("FreeModeFlyItem", () => Fill(FlyItem("FlyItem", null).gameObject));
    }

    public static void RegisterScenes()
    {
        // Levels are numbered from 1 to Scenes.LevelCount, and each is copied for its closure like
        // the boat index. Free mode gets its own scene.
        for (int n = 1; n <= Scenes.LevelCount; n++)
        {
            int level = n;
            Player.AddScene("Level" + n, () => Race(level));
        }
        Player.AddScene("Level" + FreeModeLevel, FreeMode);
    }

    // A boat's engine and paint: the garage's boats and the level's boat prefabs share them.
    public static DW_BoatController Boat(GameObject go, int index)
    {
        DW_BoatController boat = go.AddComponent<DW_BoatController>();
        // The index picks a column across all three arrays. For example, index 2 gives a top speed
        // of 22, a turn speed of 120 and a movement speed of 9.
        boat.maxRigidbodyVelocity = new[] { 15f, 18f, 22f }[index];
        boat.RotationSpeed = new[] { 90f, 100f, 120f }[index];
        boat.MovementSpeed = new[] { 6f, 7f, 9f }[index];
        boat.body = Go("Body", boat).transform;
        MeshRenderer hull = boat.body.gameObject.AddComponent<MeshRenderer>();
        hull.sharedMaterials = new[] { new Material("Boat" + index + "Hull") };
        BoatPainter painter = go.AddComponent<BoatPainter>();
        painter.boatIndex = index;
        painter.boatRenders = new[] { hull };
        // There are four colours, of which white and red are unlocked. Costs rise with the boat:
        // boat 1 pays 400 and 800, and boat 2 pays 500 and 1000.
        painter.boatColors = new[] { Color.white, Color.red, Color.blue, Color.yellow };
        painter.boatColorsUnlockFlag = new[] { true, true, false, false };
        painter.boatColorsUnlockCost = new[] { 0, 0, 300 + 100 * index, 600 + 200 * index };
        return boat;
    }

    static GameObject BoatPrefab(int index)
    {
        GameObject go = Go("Boat" + index, null, typeof(Rigidbody), typeof(BoxCollider));
        // Boats go on the "Yatch" layer, spelled as it is, with a 1×1×3 box.
        go.layer = LayerMask.NameToLayer("Yatch");
        go.GetComponent<BoxCollider>().size = new Vector3(1, 1, 3);
        DW_BoatController boat = Boat(go, index);

        LookPark look = Add<LookPark>("ParkArrow", boat).At(0, 2);
        look.pointer = Go("Pointer", look).transform;
        boat.boatLookPark = look;

        SmoothFollow follow = Add<SmoothFollow>("ShipCamera", boat);
        follow.target = boat.transform;
        follow.updateType = SmoothFollowUpdateType.LateUpdate;
        Add<Camera>("Camera", Go("AnchorPoint", follow).transform);
        // The camera list must be filled before ChangeCameraByName picks "Camera1". Camera2 and
        // Camera3 are farther and closer views.
        follow.cameraList = new List<SmoothFollowData>
        {
            new SmoothFollowData { name = "Camera1", distance = 8, height = 3 },
            new SmoothFollowData { name = "Camera2", distance = 14, height = 6 },
            new SmoothFollowData { name = "Camera3", distance = 3, height = 1.5f }
        };
        follow.ChangeCameraByName("Camera1");
        boat.shipCamera = follow;

        CameraTurnControl turn = follow.gameObject.AddComponent<CameraTurnControl>();
        turn.cameraFollow = follow;
        turn.winCameraName = "Win";
        turn.overCameraName = "Over";
        // The win view faces the boat from the front, 180 degrees round. The over view is high and
        // far.
        turn.additionView = new List<SmoothFollowData>
        {
            new SmoothFollowData { name = "Win", distance = 6, height = 2, angleOffset = 180 },
            new SmoothFollowData { name = "Over", distance = 12, height = 8 }
        };
        // Effects.Boat runs after shipCamera is set because it looks up the view camera beneath
        // it.
        Effects.Boat(boat);
        return Fill(go);
    }

    /// <summary>
    /// Both trigger sizes are stored on the circle. freeMode only chooses which one the trigger
    /// starts with: 12×6×1 for races, 4×4×1 for free mode.
    /// </summary>
    public static CircleControl Circle(string name, Component parent, bool freeMode)
    {
        CircleControl circle = Add<CircleControl>(name, parent);
        circle.triggerCollider = circle.gameObject.AddComponent<BoxCollider>();
        circle.triggerCollider.isTrigger = true;
        circle.doorRange = 2;
        circle.normalColliderSize = new Vector3(12, 6, 1);
        circle.freeModeColliderSize = new Vector3(4, 4, 1);
        circle.triggerCollider.size = freeMode ? circle.freeModeColliderSize : circle.normalColliderSize;
        circle.archTransform = Go("Arch", circle).transform;
        circle.circleTween = Tween("", circle);
        circle.transform.localScale = Vector3.one;
        return circle;
    }

    public static FlyItem FlyItem(string name, Component parent)
    {
        FlyItem item = Add<FlyItem>(name, parent);
        BoxCollider trigger = item.gameObject.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(4, 2, 4);
        // The ramp pushes up and forward, harder than the fall, while the boat is over it.
        item.triggerTransform = Go("Push", item).transform;
        // Pitching the push point by -60 about x tilts its forward axis upward. The torque value
        // is 20.
        item.triggerTransform.localRotation = Quaternion.Euler(-60, 0, 0);
        item.torqueValue = 20;
        return item;
    }

    /// <summary>
    /// Loads the three boat prefabs by name, in index order, into a new BoatLoader placed in the
    /// world.
    /// </summary>
    public static BoatLoader Start(Transform world)
    {
        BoatLoader loader = Add<BoatLoader>("BoatLoader", world);
        loader.boatPrefabs = new DW_BoatController[BoatCount];
        for (int i = 0; i < BoatCount; i++)
        {
            loader.boatPrefabs[i] = Prefabs.Load<DW_BoatController>("Boat" + i);
        }
        return loader;
    }

    /// <summary>
    /// Only a level equal to ParkingLevel changes the layout.
    /// </summary>
    static void Race(int level)
    {
        Transform world = Go("Level").transform;
        Start(world);
        Transform track = Go("Track", world).transform;
        Transform circles = Go("Circles", track).transform;
        // The circles sit at z 25, 50 and 75, shifted to x 0, 3 and -3.
        float[] sides = { 0, 3, -3 };
        for (int i = 0; i < 3; i++)
        {
            Circle("Circle" + (i + 1), circles, false).At(sides[i], 0, 25 * (i + 1));
        }
        FlyItem("FlyItem", track).At(8, 0, 60);
        Go("Rock", track, typeof(BoxCollider)).transform.At(-12, 0, 40).localScale = new Vector3(4, 4, 4);
        // The finish line is a trigger 40 wide and 6 tall at z 100. The parking zone at z 115 lies
        // past it.
        CircleEndTrigger finish = Add<CircleEndTrigger>("Finish", track).At(0, 0, 100);
        BoxCollider line = finish.gameObject.AddComponent<BoxCollider>();
        line.isTrigger = true;
        line.size = new Vector3(40, 6, 1);
        if (level == ParkingLevel)
        {
            ParkZone park = Add<ParkZone>("ParkZone", track).At(0, 0, 115);
            park.transform.localScale = new Vector3(4, 1, 6);
        }
        Add<WinCamera>("WinCamera", world).gameObject.AddComponent<Camera>();
        Effects.Scenery(world);
        Add<LevelPrefabMaker>("LevelPrefabMaker", world);
        // Fill runs last, after every object is in the world.
        Fill(world.gameObject);
    }

    static void FreeMode()
    {
        Transform world = Go("Level").transform;
        Start(world);
        // The manager's prefabs are the free-mode ones that RegisterPrefabs names. It keeps makers
        // at least 10 apart.
        CircleTriggerMakerManager manager = Add<CircleTriggerMakerManager>("CircleTriggerMakerManager", world);
        manager.circlePrefab = (GameObject)Resources.Load("FreeModeCircle");
        manager.flyItemPrefab = (GameObject)Resources.Load("FreeModeFlyItem");
        manager.minPositionDistance = 10;
        // Makers every 30 m, ahead as far as the fastest boat (22 m/s) goes in the longest round (50 s) while each maker
        // on its way adds a second: 22 × 50 / (1 - 22 × 1 / 30) = 4125 m.
        for (int x = -2; x <= 2; x++)
        {
            // Five columns of 140 makers span z 30 to 4200. In each column exactly 35 of 140
            // consecutive z values give a sum divisible by 4, so there are 175 fly-item makers and
            // 525 circle makers. For example, x -2 with z 2 makes a fly item, and x -2 with z 1
            // gives -1 and makes a circle.
            for (int z = 1; z <= 140; z++)
            {
                bool flyItem = (x + z) % 4 == 0;
                Component maker = flyItem ? (Component)Add<FlyItemFreemodeMaker>("FlyItemFreemodeMaker", manager) : Add<CircleTriggerMaker>("CircleTriggerMaker", manager);
                maker.At(x * 30, 0, z * 30);
                // Each maker gets a trigger sphere of radius 2. The cast matches the component
                // type chosen above.
                SphereCollider sphere = maker.gameObject.AddComponent<SphereCollider>();
                sphere.isTrigger = true;
                sphere.radius = 2;
                if (flyItem)
                {
                    ((FlyItemFreemodeMaker)maker).triggerCollider = sphere;
                }
                else
                {
                    ((CircleTriggerMaker)maker).triggerCollider = sphere;
                }
            }
        }
        // The lists are gathered only after all 700 makers exist.
        manager.GetCircleTriggerMakerList();
        manager.GetFlyItemFreemodeMakerList();

        BoatAreaTrigger area = Add<BoatAreaTrigger>("BoatAreaTrigger", world);
        area.gameObject.layer = LayerMask.NameToLayer("BoatAreaTrigger");
        // The sphere and the rigidbody are read with GetComponent rather than added, so they must
        // already be on the object once BoatAreaTrigger is added. The radius of 45 reaches past
        // the 30-unit spacing.
        area.areaColliderTrigger = area.GetComponent<SphereCollider>();
        area.areaColliderTrigger.isTrigger = true;
        area.areaColliderTrigger.radius = 45;
        area.GetComponent<Rigidbody>().isKinematic = true;
        Add<LevelPrefabMaker>("LevelPrefabMaker", world);
        Fill(world.gameObject);
    }

    // The level UI: the race control with its menus, clock, get-ready lights and the rest of the HUD.
    static GameObject LevelUi()
    {
        GameRunCtrl run = UiRoot<GameRunCtrl>("UI");
        // The menus below are built relative to UiOrigin because the whole UI moves there.
        run.transform.position = UiOrigin;
        Scenes.Music((RectTransform)run.transform);
        run.buttonDownColor = Color.gray;
        run.buttonUpColor = Color.white;
        // Each direction has its own held button, wrapped in a one-element array. Brake gets its
        // events but is kept in no field.
        run.leftImage = new[] { Hold("Left", run, "OnLeftDown", "OnLeftUp") };
        run.rightImage = new[] { Hold("Right", run, "OnRightDown", "OnRightUp") };
        run.forwardImage = new[] { Hold("Forward", run, "OnForwardDown", "OnForwardUp") };
        run.backwardImage = new[] { Hold("Backward", run, "OnBackwardDown", "OnBackwardUp") };
        Hold("Brake", run, "OnBrakeDown", "OnBrakeUp");
        Button("Pause", run, run, "ShowPause");
        Button("ChangeView", run, run, "ChangeView");

        run.steerAngleControl = Add<PanCtrl>("SteeringWheel", run);
        // The wheel takes clicks through a 300×300 box collider and reads them with its own UI
        // camera.
        run.steerAngleControl.gameObject.AddComponent<BoxCollider>().size = new Vector3(300, 300, 10);
        run.steerAngleControl.panRectTransform = (RectTransform)run.steerAngleControl.transform;
        run.steerAngleControl.UIcamera = Add<Camera>("UICamera", run);
        run.enginePowerControl = Add<PowerCtrl>("Throttle", run);
        run.enginePowerControl.powerSlider = run.enginePowerControl.gameObject.AddComponent<Slider>();

        run.timeInfo = Add<TimeInfo>("Time", run);
        run.timeInfo.TimetextAll = Add<Text>("TimeText", run.timeInfo);
        run.timeInfo.normalColor = Color.white;
        run.timeInfo.warningColor = Color.red;
        // The clock text pulses between 1.3 and 1 times its size over 0.2 s. It starts at scale 1.
        UITween pulse = Tween("Time", run.timeInfo.TimetextAll, 0.2f);
        pulse.showScale = Vector3.one * 1.3f;
        pulse.hideScale = Vector3.one;
        pulse.transform.localScale = Vector3.one;

        run.getReady = Add<GetReady>("GetReady", run);
        run.getReady.lightsParent = Ui("Lights", run.getReady);
        run.getReady.lightElements = new List<LayoutElement>();
        // Each of the three lights is a LayoutElement holding an Image. The lights' parent starts
        // at scale zero, so they are hidden until it is scaled up.
        for (int i = 0; i < 3; i++)
        {
            LayoutElement light = Add<LayoutElement>("LightElement" + (i + 1), run.getReady.lightsParent);
            run.getReady.lightElements.Add(light);
            run.getReady.trafficeLights.Add(Add<Image>("trafficeLights" + (i + 1), light));
        }
        run.getReady.lightsParent.localScale = Vector3.zero;

        run.speedInfo = Add<SpeedInfo>("Speedometer", run);
        run.speedInfo.useShipMaxSpeed = true;
        run.speedInfo.fillSpeed = 2;
        // The speedometer pointer turns from 120 to -120 degrees.
        run.speedInfo.pointerRotationLimit = new Vector2(120, -120);

        run.cirlceGradeInfos = Ui("CircleGrade", run);
        run.completeCircleCountText = Add<Text>("CircleCount", run.cirlceGradeInfos);
        run.circleStars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            run.circleStars[i] = Add<Image>("CircleStar" + (i + 1), run.cirlceGradeInfos);
        }
        run.circleStarLightSprite = Sprite("StarLight");
        run.circleStarDarkSprite = Sprite("StarDark");
        run.cirlceScoreInfos = Ui("CircleScore", run);
        run.circleTotalScoreText = Add<Text>("Score", run.cirlceScoreInfos);
        // The score text starts with "Score " and the single award with "+".
        run.circleTotalScoreTextHead = "Score ";
        run.circleAwardSingleScoreText = Add<Text>("CircleAward", run);
        run.circleAwardSingleScoreTextHead = "+";
        Tween("CircleAwadeScore", run.circleAwardSingleScoreText, 0.5f);

        TimeReduce reduce = Add<TimeReduce>("TimeReduce", run);
        reduce.textItem = Add<Text>("Text", reduce);
        // TimeReduce is given the values 2, 3 and 5.
        reduce.timeReduceValue = new[] { 2, 3, 5 };
        Tween("TimeReduce", reduce, 1);
        TimeIncrease increase = Add<TimeIncrease>("TimeIncrease", run);
        increase.textItem = Add<Text>("Text", increase);
        Tween("TimeIncrease", increase, 1);
        Tween("BlackMask", Add<Image>("BlackMask", run), 0.2f);

        // The pause and game-over menus share the pausemenu type, and only the game-over menu is
        // flagged. Its levelButtons are gathered after MenuButtons has added its buttons, inactive
        // ones included.
        run.pause = Menu<pausemenu>("PauseMenu", "Pause", run);
        Button("Resume", run.pause.root, run, "HidePause");
        MenuButtons("Pause", run.pause.root, run);
        Scenes.Coins(run.pause.root);
        run.pause.pasuseSpecialOffer = Prefabs.SpecialOffer("PauseSpecialOffer", run.pause.root, SpecialOfferType.Pause);
        run.lose = Menu<pausemenu>("GameOverMenu", "GameOver", run);
        run.lose.isGameOverMenu = true;
        MenuButtons("GameOver", run.lose.root, run);
        run.lose.levelButtons = new List<Button>(run.lose.root.GetComponentsInChildren<Button>(true));
        run.winMenu = WinMenu(run);

        run.freeModePause = Menu<FreeModePauseMenu>("FreeModePauseMenu", "FreeModePause", run);
        run.freeModePause.winHighScore = Scenes.HighScoreBoard("PauseHighScore", run.freeModePause.root);
        Button("FreeResume", run.freeModePause.root, run, "HidePause");
        Button("FreePauseMain", run.freeModePause.root, run, "GoMain");

        FreeModeWinMenu roundOver = Menu<FreeModeWinMenu>("FreeModeWinMenu", "FreeModeWin", run);
        run.freeModeWinMenu = roundOver;
        roundOver.winHighScore = Scenes.HighScoreBoard("RoundHighScore", roundOver.root);
        roundOver.continueButton = Button("Continue", roundOver.root, run, "OnNextRound");
        Button("FreeWinMain", roundOver.root, run, "GoMain");
        // Submit is given a RemoveAdEnableControl with the same button and image.
        Button submit = SelfButton("Submit", roundOver.root, roundOver, "OnSubmit");
        roundOver.submitRewRecord = submit.GetComponent<Image>();
        roundOver.submitButtonDisable = submit.gameObject.AddComponent<RemoveAdEnableControl>();
        roundOver.submitButtonDisable.button = submit;
        roundOver.submitButtonDisable.buttonImage = roundOver.submitRewRecord;
        SubmitMenu submitMenu = Add<SubmitMenu>("SubmitMenu", roundOver.root);
        submitMenu.highScore = roundOver.winHighScore;
        submitMenu.freeModeWinMenu = roundOver;
        submitMenu.playerNameInput = Add<InputField>("PlayerName", submitMenu);
        Button("SubmitOk", submitMenu, submitMenu, "OnSubmit");
        // The submit menu starts hidden.
        submitMenu.gameObject.SetActive(false);
        roundOver.submitMenu = submitMenu;

        Tutorial tutorial = Add<Tutorial>("Tutorial", run);
        // The tutorial targets only TutorialLevel. Each of its three messages has a Next button
        // and starts hidden, as does the mask.
        tutorial.tutorialTargetLevel = new List<int> { TutorialLevel };
        Transform messages = Go("TutorialLevel" + TutorialLevel, tutorial).transform;
        tutorial.tutorialMessageParents = new List<Transform> { messages };
        string[] texts = { "Steer with the arrow keys or the left and right buttons.", "Pass through each circle's door.", "Reach the finish before the time runs out." };
        for (int i = 0; i < texts.Length; i++)
        {
            Text message = Add<Text>("Message" + (i + 1), messages);
            message.text = texts[i];
            tutorial.nextStepButton.Add(Button("Next" + (i + 1), message, tutorial, "NextStep"));
            message.gameObject.SetActive(false);
        }
        tutorial.bgMask = Go("TutorialMask", tutorial);
        tutorial.bgMask.SetActive(false);
        // Hud is called last because it reads the wheel, the throttle, the pause menu and the win
        // menu set above.
        Effects.Hud(run);
        return Fill(run.gameObject);
    }

    // An on-screen button held down and let go (pointer down and up), as an event trigger in the scene calls them.
    static Image Hold(string name, GameRunCtrl run, string down, string up)
    {
        Image image = Add<Image>(name, run);
        EventTrigger trigger = image.gameObject.AddComponent<EventTrigger>();
        trigger.pointerDown.AddPersistentListener(run, down);
        trigger.pointerUp.AddPersistentListener(run, up);
        return image;
    }

    /// <summary>
    /// The root is named after the menu, and the root's tween uses tweenName.
    /// </summary>
    static T Menu<T>(string name, string tweenName, GameRunCtrl run) where T : pausemenu
    {
        T menu = Add<T>(name, run);
        menu.tweenName = tweenName;
        menu.root = Ui(name + "Root", menu);
        Tween(tweenName, menu.root);
        return menu;
    }

    /// <summary>
    /// Adds four buttons named with the prefix, all calling methods on the race control.
    /// </summary>
    static void MenuButtons(string prefix, Component parent, GameRunCtrl run)
    {
        Button(prefix + "Retry", parent, run, "ResetLevel");
        Button(prefix + "LevelSelect", parent, run, "LevelSelect");
        Button(prefix + "Garage", parent, run, "OnGarage");
        Button(prefix + "Main", parent, run, "GoMain");
    }

    /// <summary>
    /// Each of the three stars has its own tween, and the buttons panel has a separate tween.
    /// </summary>
    static WinMenu WinMenu(GameRunCtrl run)
    {
        WinMenu win = Add<WinMenu>("WinMenu", run);
        win.root = Ui("WinMenuRoot", win);
        Tween("WinMenuBg", win.root);
        win.starsRectTransform = new RectTransform[3];
        for (int i = 0; i < 3; i++)
        {
            win.starsRectTransform[i] = Ui("Star" + (i + 1), win.root);
            Tween("Star" + (i + 1), win.starsRectTransform[i]);
        }
        RectTransform buttons = Ui("WinButtons", win.root);
        Tween("WinMenu", buttons);
        SelfButton("NextLevel", buttons, run, "NextLevel");
        MenuButtons("Win", buttons, run);
        // levelButtons is gathered after NextLevel and the menu buttons have been added, inactive
        // ones included.
        win.levelButtons = new List<Button>(buttons.GetComponentsInChildren<Button>(true));
        win.tipInfo = Add<MenuTipInfo>("WinTip", win.root);
        win.tipInfo.infoTween = Tween("", win.tipInfo);
        return win;
    }
}
