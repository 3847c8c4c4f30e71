/*
 * Drives the game's editor tools through the test harness: Run feeds commands that load a scene,
 * invoke a named object's menu action, wait or print, and Output returns what a command printed.
 * Each test loads a scene, fires menu commands in a fixed order, then checks the fields,
 * transforms and names those actions leave behind. Commands in one Run act on the state left by
 * the ones before them, and later Runs in a test keep working on the same scene objects. The two
 * helpers only shorten the position checks and the lookups.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests : GameTest
{
    /// <summary>
    /// Passes when the two points are less than 0.01 apart, so float rounding in snapped or
    /// computed positions does not fail a check; the message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
    }

    /// <summary>
    /// Shorthand for the Transform of the scene object found by name.
    /// </summary>
    static Transform At(string name)
    {
        return Game.Find(name).transform;
    }

    // Buoy track sections
    [Fact]
    public void ASectionSnapsToThePreviousOneAndItsPainterEditsTheTrackList()
    {
        // Snaps the third section onto the end cube of the corner before it, so it should take
        // that cube's position and the corner's 90° heading.
        Run("load Editor", "menu 0003BuoyGroupStraight30 SnapToPreBuoy");
        Transform cornerEnd = Find<BuoyGroupControl>("0002BuoyGroupCorner90").endCubeTransform;
        BuoyGroupPainter last = Find<BuoyGroupPainter>("0003BuoyGroupStraight30");
        Near(cornerEnd.position, last.transform.position);
        Assert.Equal(90, last.transform.eulerAngles.y, 1);
        Assert.Contains("0003BuoyGroupStraight30 at (10.0, 0.0, 40.0) turned", Output("show 0003BuoyGroupStraight30"));
        // The BuoyMaker's track list shows the corner's entry with direction 1 and its painter.
        Assert.Contains("{sectionType = Corner90, direction = 1, sectionLength = 0, sectionPainter = 0002BuoyGroupCorner90}", Output("show BuoyMaker"));

        // Moves and turns the section away from the track first, so the second snap has to do all
        // the work: its own end cube becomes the target and lands on the corner's end, which turns
        // the section round to 270°.
        last.transform.position = new Vector3(40, 0, 52);
        last.transform.rotation = Quaternion.Euler(0, 250, 0);
        Run("menu 0003BuoyGroupStraight30 SnapToPreBuoyDoubleTimes");
        Assert.Same(last.BuoyGroup.endCubeTransform, last.currentTargetTransform);
        Near(cornerEnd.position, last.BuoyGroup.endCubeTransform.position);
        Assert.Equal(270, last.transform.eulerAngles.y, 1);

        BuoyMaker maker = Find<BuoyMaker>("BuoyMaker");
        // The corner's new type and the loader's weights are set before the edit commands, because
        // the random pick and the type update below use them; the expected lists record the
        // combined result of all eleven commands, run in this order.
        Find<BuoyGroupPainter>("0002BuoyGroupCorner90").targetNewType = BuoySectionType.Straight90;
        maker.sectionLoader.probabilityVactor = new List<Vector2> { Vector2.zero, new Vector2(0, 1) };
        Run("menu 0001BuoyGroupStraight30 MoveForwardWithoutFresh", "menu 0001BuoyGroupStraight30 InverserDirectionWithoutFresh",
            "menu 0002BuoyGroupCorner90 InsertWithoutFresh", "menu 0003BuoyGroupStraight30 RandomNewTargetTypeWithoutFresh",
            "menu 0003BuoyGroupStraight30 UpdateNewTypeWithoutFresh", "menu 0003BuoyGroupStraight30 MoveBackwardWithoutFresh",
            "menu 0000BuoyGroupEnd(Clone) SnapToPreBuoy", "menu 0000BuoyGroupEnd(Clone) RemoveSectionWithoutFresh",
            "menu 0003BuoyGroupStraight30 RemoveSectionWithoutFresh", "menu BuoyMaker GetPathMakers", "menu 0001BuoyGroupStraight30 EnableCubeRender");
        // After the edits, the inserted Straight90 entry shares the corner's painter, and the 0001
        // entry now runs with direction -1 because of the inversion.
        Assert.Equal(new[] { BuoySectionType.End, BuoySectionType.Corner90, BuoySectionType.Straight90, BuoySectionType.Straight30 }, maker.sectionInstance.Select(s => s.sectionType));
        Assert.Equal(new[] { "0000BuoyGroupEnd", "0002BuoyGroupCorner90", "0002BuoyGroupCorner90", "0001BuoyGroupStraight30" }, maker.sectionInstance.Select(s => s.sectionPainter.name));
        Assert.Equal(new[] { 1, 1, 1, -1 }, maker.sectionInstance.Select(s => s.direction));
        // The 0003 section's object is gone while the End clone's object is still in the scene.
        Assert.Null(Game.Find("0003BuoyGroupStraight30"));
        Assert.NotNull(Game.Find("0000BuoyGroupEnd(Clone)"));
        // Only the two remaining path sections are gathered as path makers, and only 0001 had its
        // cube renderers switched on.
        Assert.Equal(new[] { "0001BuoyGroupStraight30", "0002BuoyGroupCorner90" }, maker.buoyPathMakers.Select(p => p.name));
        Assert.All(Find<BuoyGroupControl>("0001BuoyGroupStraight30").cubeRendes, cube => Assert.True(cube.enabled));
        Assert.False(Find<BuoyGroupControl>("0002BuoyGroupCorner90").cubeRendes[0].enabled);
    }

    // Buoy paths
    [Fact]
    public void SideSplinesFollowTheMiddleAndTheTrackGivesItsLengthTimesAndPlaces()
    {
        // Rebuilding the side splines should put every left and right control point 4 units along
        // the middle point's local right axis, on either side of it.
        Run("load Editor", "menu 0001BuoyGroupStraight30 UpdateTwoSideCurvySpline");
        BuoyPathMaker path = Find<BuoyPathMaker>("0001BuoyGroupStraight30");
        List<CurvySplineSegment> middle = path.middleCurvySpline.ControlPoints;
        for (int i = 0; i < middle.Count; i++)
        {
            Near(middle[i].Position - middle[i].Transform.right * 4, path.leftCurvySpline.ControlPoints[i].Position);
            Near(middle[i].Position + middle[i].Transform.right * 4, path.rightCurvySpline.ControlPoints[i].Position);
        }
        Assert.Equal(middle.Count, path.rightCurvySpline.ControlPointCount);
        // The left spline's clone builder lays down 15 buoys, which leaves 14 equal gaps: 29.99 /
        // 14 is about 2.142 units between neighbours, checked to 3 decimals.
        Transform buoys = path.leftCurvySplineCloneBuilder.transform;
        Assert.Equal(15, buoys.childCount);
        for (int i = 1; i < buoys.childCount; i++)
        {
            Assert.Equal(29.99f / 14, Vector3.Distance(buoys.GetChild(i - 1).position, buoys.GetChild(i).position), 3);
        }

        BuoyCornerControl corner = Find<BuoyCornerControl>("0002BuoyGroupCorner90");
        // At 45° the rebuilt arc keeps radius 10 around the corner's local point (10, 0, 0);
        // arc[4] is the 45° end, at local (10 - 10·cos 45°, 0, 10·sin 45°), about (2.93, 0, 7.07).
        corner.degree = 45;
        Run("menu 0002BuoyGroupCorner90 ResetBuoyCorner", "menu 0002BuoyGroupCorner90 GetBuoyLineCollider", "menu BuoyMaker SetRacingBuoyPoint", "menu BuoyMaker GetPathLength");
        List<CurvySplineSegment> arc = corner.targetCurvySpline.ControlPoints;
        Assert.All(arc, p => Assert.Equal(10, Vector3.Distance(corner.transform.TransformPoint(new Vector3(10, 0, 0)), p.Position), 3));
        Near(corner.transform.TransformPoint(new Vector3(10 - 10 * Mathf.Cos(Mathf.PI / 4), 0, 10 * Mathf.Sin(Mathf.PI / 4))), arc[4].Position);
        // The corner gets one box collider for each side line, and every path maker's colliders
        // share the size (1, 4, 2).
        Assert.Equal(new[] { "BuoyLineLeft", "BuoyLineRight" }, corner.GetComponent<BuoyPathMaker>().buoyLineBoxCollider.Select(c => c.name));
        BuoyMaker maker = Find<BuoyMaker>("BuoyMaker");
        Assert.All(maker.buoyPathMakers.SelectMany(p => p.buoyLineBoxCollider), c => Assert.Equal(new Vector3(1, 4, 2), c.size));

        // 60 for the straight parts plus the five-point 45° arc measured as four chords of
        // 2·10·sin(π/32) ≈ 1.96 each: about 67.84 in all.
        Assert.Equal(60 + 80 * Mathf.Sin(Mathf.PI / 32), maker.totalPathlen, 3);
        // needTime holds the track length divided by each of the speeds 15, 18 and 22, in that
        // order.
        Assert.Equal(new[] { 15f, 18f, 22f }.Select(speed => maker.totalPathlen / speed), maker.needTime);
        Vector3 place;
        Quaternion heading;
        // 10 units into the track is (0, 0, 10) facing 0°, so the track starts at the origin
        // heading along +z.
        maker.GetPositionAndRotationByLengthPositionPercent(10 / maker.totalPathlen, out place, out heading);
        Near(new Vector3(0, 0, 10), place);
        Assert.Equal(0, heading.eulerAngles.y, 1);
        // With direction -1 the section is walked from its other end: the same 10 units now land
        // at z = 20 facing back, at 180°.
        maker.sectionInstance[1].direction = -1;
        maker.GetPositionAndRotationByLengthPositionPercent(10 / maker.totalPathlen, out place, out heading);
        Near(new Vector3(0, 0, 20), place);
        Assert.Equal(180, heading.eulerAngles.y, 1);
        // A refreshing lookup measures the track anew: the corner opened to 90° puts the middle of the track on its middle point.
        corner.degree = 90;
        Run("menu 0002BuoyGroupCorner90 ResetBuoyCorner");
        maker.GetPositionAndRotationByLengthPositionPercent(0.5f, out place, out heading, true);
        Near(arc[2].Position, place);

        // The angle a section turns is its corner size signed by its direction, and a straight
        // section turns by 0 whichever way it runs.
        BuoyGroupPathCaculator angles = Find<BuoyGroupPathCaculator>("BuoyGroupPathCaculator");
        Assert.Equal(-90, angles.GetDegreeAngle(new BuoySection { sectionType = BuoySectionType.Corner90, direction = -1 }));
        Assert.Equal(45, angles.GetDegreeAngle(new BuoySection { sectionType = BuoySectionType.Corner45, direction = 1 }));
        Assert.Equal(0, angles.GetDegreeAngle(new BuoySection { sectionType = BuoySectionType.Straight30, direction = -1 }));
    }

    // Scene objects from lists
    [Fact]
    public void ConfiguredPrefabsBecomeObjectsAtStartAndTheMakersSpaceAndNameTheirItems()
    {
        // Loading starts the makers, which turn their configured prefabs into scene objects; the
        // menu commands then pick length positions and rename the fly items.
        Run("load Editor", "menu CircleMaker RangeLengthPosition", "menu FlyItemMaker RangeLengthPosition", "menu FlyItemMaker FreshFlyItemName");
        CircleMaker circles = Find<CircleMaker>("CircleMaker");
        // The circle list is empty afterwards, while three circle instances exist, numbered after
        // "(Clone)" and parented to the maker.
        Assert.Empty(circles.circleList);
        Assert.Equal(new[] { "Circle(Clone)1", "Circle(Clone)2", "Circle(Clone)3" }, circles.circleControlInstance.Select(c => c.name));
        Assert.Same(circles.transform, circles.circleControlInstance[2].transform.parent);
        Near(new Vector3(0, 0, 28), circles.circleControlInstance[2].transform.localPosition);
        // The islands are parented under IsLandsMaker with their set rotation and scale, and the
        // end section's clone sits under BuoyMaker at local (40, 0, 40).
        Assert.Equal("IsLandsMaker", At("IslandB(Clone)").parent.name);
        Assert.Equal(45, At("IslandB(Clone)").localEulerAngles.y, 1);
        Assert.Equal(new Vector3(2, 1, 2), At("IslandA(Clone)").localScale);
        Assert.Equal("BuoyMaker", At("0000BuoyGroupEnd(Clone)").parent.name);
        Near(new Vector3(40, 0, 40), At("0000BuoyGroupEnd(Clone)").localPosition);
        // A prefab is looked up by its name, and a name with no prefab gives null.
        Assert.Equal("IslandB", Find<IsLandsLoader>("IsLandsLoader").GetIsLandPrefab("IslandB").name);
        Assert.Null(Find<IsLandsLoader>("IsLandsLoader").GetIsLandPrefab("IslandC"));

        // Four 0.2 gaps leave 0.2 for three equal slots of about 0.0667. Circle i must fall in a
        // slot that starts at 0.2 + i·0.2667: [0.2, 0.267], [0.467, 0.533] and [0.733, 0.8]. The
        // 1e-5 margin absorbs float rounding.
        float range = (1 - 0.2f * 4) / 3;
        for (int i = 0; i < 3; i++)
        {
            Assert.InRange(circles.circleLengthPosition[i], 0.2f + i * (0.2f + range) - 1e-5f, 0.2f + i * (0.2f + range) + range + 1e-5f);
        }
        FlyItemMaker flyItems = Find<FlyItemMaker>("FlyItemMaker");
        // The two fly items fall in the bands [0.2, 0.4] and [0.6, 0.8], are renamed FlyItem1 and
        // FlyItem2, and the first one is the first sibling.
        Assert.InRange(flyItems.flyItemLengthPosition[0], 0.2f - 1e-5f, 0.4f + 1e-5f);
        Assert.InRange(flyItems.flyItemLengthPosition[1], 0.6f - 1e-5f, 0.8f + 1e-5f);
        Assert.Equal(new[] { "FlyItem1", "FlyItem2" }, flyItems.flyItemInstance.Select(f => f.name));
        Assert.Equal(0, flyItems.flyItemInstance[0].transform.GetSiblingIndex());
    }

    // Layout helpers
    [Fact]
    public void LayoutHelpersLayOutCopyAndAnchorObjectsAndTellWhereMakersCanGo()
    {
        // The pastes run after the copies, and Flag ends up at Marker's world position and its 45°
        // yaw; the Rocks commands gather, sort by name and then lay out.
        Run("load Editor", "menu Rocks GetSortedObjectList", "menu Rocks SortListByName", "menu Rocks SortObjects",
            "menu Marker CopyWorldPosition", "menu Marker CopyWorldRotation", "menu Flag PasteWorldPosition", "menu Flag PasteWorldRotation",
            "menu Planks AnchorLocalPositionToZero", "menu Circle(Clone)1 SetFreeModeCollider");
        Assert.Equal(new[] { "Rock1", "Rock2", "Rock3", "Rock4", "Rock5" }, Find<ObjectLayout>("Rocks").sortedObjectList.Select(r => r.name));
        // These are the places the layout gives the fourth and fifth rocks.
        Near(new Vector3(5, 0, 6), At("Rock4").localPosition);
        Near(new Vector3(1, 3, 1), At("Rock5").localPosition);
        Near(At("Marker").position, At("Flag").position);
        Assert.Equal(45, At("Flag").eulerAngles.y, 1);
        // Planks ends at local zero, with its child Plank1 at world (-15, 0, 32).
        Near(Vector3.zero, At("Planks").localPosition);
        Near(new Vector3(-15, 0, 32), At("Plank1").position);
        CircleControl circle = Find<CircleControl>("Circle(Clone)1");
        // SetFreeModeCollider gives the circle's trigger collider its free-mode size.
        Assert.Equal(circle.freeModeColliderSize, circle.triggerCollider.size);

        CircleTriggerMakerFactory factory = Find<CircleTriggerMakerFactory>("CircleTriggerMakerFactory");
        // The spot at x = -30 is refused and the one at x = -15 is accepted, but passing 6 as the
        // second argument refuses that same spot.
        Assert.False(factory.ISPositionCanPutATriggerMaker(new Vector3(-30, 0, 20)));
        Assert.True(factory.ISPositionCanPutATriggerMaker(new Vector3(-15, 0, 20)));
        Assert.False(factory.ISPositionCanPutATriggerMaker(new Vector3(-15, 0, 20), 6));

        // Saves Marker's transform through the static method, then writes it into Dock's transform
        // passed by ref, so Dock takes Marker's position and 45° yaw.
        BoatLoader.SaveBoadLoaderTransform(At("Marker"));
        Transform dock = At("Dock");
        BoatLoader.LoadBoatLoaderTransform(ref dock);
        Near(At("Marker").position, dock.position);
        Assert.Equal(45, dock.eulerAngles.y, 1);
    }

    // Gathering commands
    [Fact]
    public void GatheringCommandsCollectNameAndSortChildren()
    {
        HighScore board = Find<HighScore>("HighScore");
        HighScoreItem moved = Find<HighScoreItem>("Item3");
        // Scrambles both the item order and the sprite order first, so the commands have to
        // rebuild them: the sprites end up sorted 1 to 10, the moved item is renamed Item1 after
        // its new place, and it shows the first rank sprite.
        moved.transform.SetSiblingIndex(0);
        board.itemRankSprite.Reverse();
        Run("menu HighScore SortRandIdSprite", "menu HighScore GetItems");
        Assert.Equal(Enumerable.Range(1, 10).Select(n => n.ToString()), board.itemRankSprite.Select(s => s.name));
        Assert.Equal("Item1", moved.name);
        Assert.Same(board.itemRankSprite[0], moved.rankId.sprite);

        // In the level select scene the dots and layout elements are gathered in name order, and
        // the reversed number sprites are sorted back so Number0 comes first.
        Run("load levelselect", "menu Dots GetDotImages");
        Assert.Equal(new[] { "Dot1", "Dot2" }, Find<DotsControl>("Dots").dots.Select(d => d.name));
        Assert.Equal(new[] { "Element1", "Element2" }, Find<DotsControl>("Dots").dotLayoutElements.Select(d => d.name));
        LevelItem level = Find<LevelItem>("LevelItem_1");
        level.numberSpritArray.Reverse();
        Run("menu LevelItem_1 SortNumberSprite");
        Assert.Equal("Number0", level.numberSpritArray[0].name);

        Run("load Store");
        StoreControl store = Find<StoreControl>("StoreControl");
        // Even with itemsBgs reversed, the gathered items show backgrounds 0, 1 and 2 in order,
        // and each price text is found under its own item.
        store.itemsBgs.Reverse();
        Run("menu StoreControl GetItems");
        Assert.Equal(new[] { "StoreItemBg0", "StoreItemBg1", "StoreItemBg2" }, store.items.Select(i => i.GetComponent<Image>().sprite.name));
        Assert.Equal("StoreItem3", store.priceTexts[2].transform.parent.name);

        Run("load Level100");
        // Renaming a trigger maker and then gathering the list brings back its numbered name.
        Game.Find("CircleTriggerMaker1").name = "Moved";
        Run("menu CircleTriggerMakerManager GetCircleTriggerMakerList");
        Assert.NotNull(Game.Find("CircleTriggerMaker1"));

        Run("load Level1");
        Transform light = At("LightElement3");
        // Each list is disturbed before its gather command: the light is moved first and the
        // button lists are cleared. The commands rename the moved light and its child, refill
        // every button list and collect the doll's and the boat's parts.
        light.SetSiblingIndex(0);
        Find<pausemenu>("PauseMenu").levelButtons.Clear();
        Find<WinMenu>("WinMenu").levelButtons.Clear();
        RagDollControl rider = Find<RagDollControl>("Rider");
        rider.ShowDoll(Vector3.zero);
        Run("menu GetReady GetElements", "menu PauseMenu GetButtonList", "menu WinMenu GetButtonList", "menu Rider GetDollColliders", "menu Boat0(Clone) GetChildMeshRender");
        Assert.Equal("LightElement1", light.name);
        Assert.Equal("trafficeLights1", light.GetChild(0).name);
        Assert.Equal(Find<pausemenu>("PauseMenu").GetComponentsInChildren<Button>(), Find<pausemenu>("PauseMenu").levelButtons);
        Assert.Contains(Find<Button>("NextLevel"), Find<WinMenu>("WinMenu").levelButtons);
        Assert.Equal(new[] { "DollHead", "DollBody" }, rider.dollColliders.Select(c => c.name));
        Assert.Contains(Find<MeshRenderer>("Body"), DW_BoatController.GetSingle().GetComponent<BoatPainter>().boatRenders);

        // The sprite search finds the images and the tk2d sprite that match its criteria, and
        // leaves IslandIcon out.
        Run("load Editor", "menu ImageSpriteSearch SearchImage", "menu ImageSpriteSearch SearchTk2dSpriteSprite");
        ImageSpriteSearch search = Find<ImageSpriteSearch>("ImageSpriteSearch");
        Assert.Contains(Find<Image>("BuoyIcon1"), search.resultImages);
        Assert.Contains(Find<Image>("BuoyIcon2"), search.resultImages);
        Assert.DoesNotContain(Find<Image>("IslandIcon"), search.resultImages);
        Assert.Contains(Find<tk2dSprite>("MapSprite"), search.result2dSprite);
    }

    // Commands run on a running scene
    [Fact]
    public void TutorialPreviewsShowTheMessagesAndTheLevelReloadsWithTheBoatSaved()
    {
        // Show makes the third message and the mask visible, Hide clears them, and
        // ShowNextLevelMessage shows the second one.
        Run("load Level2", "menu Tutorial ShowAllMessage");
        Transform messages = At("TutorialLevel2");
        Assert.True(messages.GetChild(2).gameObject.activeSelf && At("TutorialMask").gameObject.activeSelf);
        Run("menu Tutorial HideAllMessage");
        Assert.False(messages.GetChild(0).gameObject.activeSelf || At("TutorialMask").gameObject.activeSelf);
        Run("menu Tutorial ShowNextLevelMessage");
        Assert.True(messages.GetChild(1).gameObject.activeSelf);

        // Reloading saves the chosen boat index to PlayerPrefs and spawns that boat; the 0.1 s
        // wait gives the reload time to happen.
        Main.GetSingle().nowBoatIndex = 1;
        Run("menu Main(Clone) ReLoadCurrentLevel", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("BoatIndex"));
        Assert.NotNull(Game.Find("Boat1(Clone)"));
    }
}
