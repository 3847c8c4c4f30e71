// The editor scene: a small buoy track and the makers that the [ContextMenu] commands build levels with. It plays as a level
// (a boat loader and the level UI), so that the circles and fly items it makes run as in a race.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Editor
{
    /// <summary>
    /// Builds the editor scene in an order that matters: Track returns the BuoyMaker that Makers
    /// then links to the circle and fly-item makers. The boat loader from Level.Start sits 6 units
    /// behind the origin, and Track hands it to that maker.
    /// </summary>
    public static void Scene()
    {
        Transform world = Go("Editor").transform;
        // Level.Start adds a BoatLoader to the world and fills it with the prefabs "Boat0" to
        // "Boat2". Track stores this loader in the buoy maker.
        BoatLoader boats = Level.Start(world).At(0, 0, -6);
        Add<LevelPrefabMaker>("LevelPrefabMaker", world);
        BuoyMaker maker = Track(world, boats);
        Makers(world, maker);
        Layout(world);

        // The search targets the BuoyIcon sprite. BuoyIcon1 takes that sprite through the search's
        // own field and BuoyIcon2 asks Sprite for the same name, while IslandIcon uses another
        // sprite, so two images match the target and one does not.
        ImageSpriteSearch search = Add<ImageSpriteSearch>("ImageSpriteSearch");
        search.searchTargetSprite = Sprite("BuoyIcon");
        RectTransform icons = Ui("EditorIcons");
        Add<Image>("BuoyIcon1", icons).sprite = search.searchTargetSprite;
        Add<Image>("BuoyIcon2", icons).sprite = Sprite("BuoyIcon");
        Add<Image>("IslandIcon", icons).sprite = Sprite("IslandIcon");
        // MapSprite carries a 2D Toolkit sprite rather than a UI Image.
        Add<tk2dSprite>("MapSprite", icons);
    }

    /// <summary>
    /// Registers the builder under a resource path with Player.AddPrefab, then loads that path back
    /// from Resources. Callers keep the loaded object, not the object the builder returns.
    /// </summary>
    static GameObject Prefab(string path, System.Func<GameObject> build)
    {
        Player.AddPrefab(path, build);
        return (GameObject)Resources.Load(path);
    }

    // The start gate, a straight, a right corner (its points laid on its arc) and a new straight not yet snapped to it;
    // the side splines and their buoys are still to be made. The finish gate is kept as a configured prefab.
    static BuoyMaker Track(Transform world, BoatLoader boats)
    {
        BuoyMaker maker = Add<BuoyMaker>("BuoyMaker", world);
        maker.boatLoader = boats;
        // A named object with a MeshRenderer serves as the buoy prefab. Every section's left and
        // right clone builders use it as their source.
        GameObject buoy = Prefab("Editor/Buoy", () => Go("Buoy", null, typeof(MeshRenderer)));
        // With its single middle point, the End section gets only its two cubes and no path maker,
        // and its end cube sits 1 unit ahead. Placing it at z -1 puts that end cube on the origin,
        // where the straight starts.
        Section(maker, BuoySectionType.End, buoy, new Vector3(0, 0, 1)).At(0, 0, -1);
        // The Straight30 has three middle points from z 0 to 30, so its end cube is at z 30. The
        // corner is placed there.
        BuoyGroupPainter straight = Section(maker, BuoySectionType.Straight30, buoy, Vector3.zero, new Vector3(0, 0, 15), new Vector3(0, 0, 30));
        // Five points at even angle steps of PI/8 trace a quarter circle of radius 10 centred 10
        // units to the right. For example, i 0 gives (0,0,0), i 2 gives about (2.93,0,7.07) and i
        // 4 gives (10,0,10).
        Vector3[] arc = new Vector3[5];
        for (int i = 0; i < arc.Length; i++)
        {
            float angle = Mathf.PI / 2 * i / (arc.Length - 1);
            arc[i] = new Vector3(10 - 10 * Mathf.Cos(angle), 0, 10 * Mathf.Sin(angle));
        }
        // The corner starts at z 30, where the straight ends. Its end cube at local (10,0,10)
        // therefore lands at (10,0,40).
        BuoyGroupPainter corner = Section(maker, BuoySectionType.Corner90, buoy, arc).At(0, 0, 30);
        // Turning the end cube 90 degrees about Y points it along the corner's exit, the +x
        // direction.
        corner.GetComponent<BuoyGroupControl>().endCubeTransform.localRotation = Quaternion.Euler(0, 90, 0);
        // The corner control's radius 10 and 90 degrees match the arc computed above. It reads the
        // corner's own middle spline, and its rotation root and point target are new empty
        // children of the corner.
        BuoyCornerControl control = corner.gameObject.AddComponent<BuoyCornerControl>();
        control.targetCurvySpline = corner.GetComponent<BuoyPathMaker>().middleCurvySpline;
        control.radiu = 10;
        control.degree = 90;
        control.rotationRoot = Go("RotationRoot", corner).transform;
        control.pointTargetTransform = Go("PointTarget", corner).transform;
        // At (14,0,44) and heading 60 degrees, this straight is 4 units off the corner's end in
        // both x and z and 30 degrees off its heading.
        Section(maker, BuoySectionType.Straight30, buoy, Vector3.zero, new Vector3(0, 0, 15), new Vector3(0, 0, 30)).At(14, 0, 44).transform.localRotation = Quaternion.Euler(0, 60, 0);

        // With a null maker, Section names this group plain "BuoyGroupEnd" and records it in no
        // sectionInstance list. The finish is therefore kept only as the prefab at
        // "Editor/BuoyGroupEnd".
        GameObject finish = Prefab("Editor/BuoyGroupEnd", () => Section(null, BuoySectionType.End, buoy, new Vector3(0, 0, 1)).gameObject);
        // The finish is configured to sit at (40,0,40), turned 90 degrees about Y.
        maker.buoyList.Add(new IslandConfigure { islandPrefab = finish, targetPosition = new Vector3(40, 0, 40), targetRotation = new Vector3(0, 90, 0) });

        // The loader's section prefabs are the scene's straight and corner painters, not Resources
        // prefabs.
        BuoySectionLoader loader = Add<BuoySectionLoader>("BuoySectionLoader", world);
        loader.sectionPrefab.Add(new BuoySection { sectionType = BuoySectionType.Straight30, direction = 1, sectionPainter = straight });
        loader.sectionPrefab.Add(new BuoySection { sectionType = BuoySectionType.Corner90, direction = 1, sectionPainter = corner });
        // The two ranges split 0 to 1 into 0.7 and 0.3. They are listed in the same order as the
        // two section prefabs above.
        loader.probabilityVactor.Add(new Vector2(0, 0.7f));
        loader.probabilityVactor.Add(new Vector2(0.7f, 1));
        maker.sectionLoader = loader;
        // The path calculator works on the same buoy maker.
        Add<BuoyGroupPathCaculator>("BuoyGroupPathCaculator", world).buoymaker = maker;
        return maker;
    }

    // A section as the section prefabs hold it (the scene's painters hold their maker): painter and group (start cube at its origin, end cube at the end of its
    // middle spline) and, when it has a middle spline, the path maker with the side splines, buoy builders and buoy lines.
    static BuoyGroupPainter Section(BuoyMaker maker, BuoySectionType type, GameObject buoy, params Vector3[] middle)
    {
        // A painter built for a maker gets the maker's current child count as a four-digit prefix.
        // The count is read before Add runs, so the first section under a new maker is named
        // "0000BuoyGroupEnd".
        string name = "BuoyGroup" + type;
        BuoyGroupPainter painter = Add<BuoyGroupPainter>(maker == null ? name : maker.transform.childCount.ToString("D4") + name, maker);
        painter.parentMaker = maker;
        painter.targetNewType = type;
        // The group's end cube sits on the last middle point. cubeRendes lists the start cube's
        // renderer first and the end cube's second.
        BuoyGroupControl group = painter.gameObject.AddComponent<BuoyGroupControl>();
        group.endCubeTransform = Cube("EndCube", painter).transform;
        group.endCubeTransform.localPosition = middle[middle.Length - 1];
        group.cubeRendes = new[] { Cube("StartCube", painter), group.endCubeTransform.GetComponent<MeshRenderer>() };
        // Only sections built for a maker are recorded in its sectionInstance list. Prefab
        // sections built with a null maker skip this step.
        if (maker != null)
        {
            maker.sectionInstance.Add(new BuoySection { sectionType = type, direction = 1, sectionPainter = painter });
        }
        // A single middle point, as in End sections, yields no path maker, splines, buoy builders
        // or buoy lines.
        if (middle.Length > 1)
        {
            BuoyPathMaker path = painter.gameObject.AddComponent<BuoyPathMaker>();
            path.buoyGroup = group;
            path.gap = 2;
            path.buoyGroupRadiu = 4;
            path.middleCurvySpline = Spline("MiddleSpline", painter, middle);
            // Both side splines start collapsed on the first middle point: the left spline has one
            // control point and the right spline has six.
            path.leftCurvySpline = Spline("LeftSpline", painter, middle[0]);
            path.rightCurvySpline = Spline("RightSpline", painter, middle[0], middle[0], middle[0], middle[0], middle[0], middle[0]);
            path.leftCurvySplineCloneBuilder = Clones("LeftBuoys", painter, path.leftCurvySpline, buoy);
            path.rightCurvySplineCloneBuilder = Clones("RightBuoys", painter, path.rightCurvySpline, buoy);
            // Lines start at the normal size of 0.5×2×2. The racing size, 1×4×2 raised 1 unit, is
            // only stored here for the path maker.
            path.normalBuoyLineBoxColliderSize = new Vector3(0.5f, 2, 2);
            path.racingBuoyLineBoxColliderCenter = new Vector3(0, 1, 0);
            path.racingBuoyLineBoxColliderSize = new Vector3(1, 4, 2);
            // Left is created before right, so buoyLineBoxCollider holds the left line at index 0
            // and the right line at index 1.
            foreach (string side in new[] { "BuoyLineLeft", "BuoyLineRight" })
            {
                BoxCollider line = Go(side, painter, typeof(BoxCollider)).GetComponent<BoxCollider>();
                line.size = path.normalBuoyLineBoxColliderSize;
                path.buoyLineBoxCollider.Add(line);
            }
        }
        return painter;
    }

    /// <summary>
    /// The cube is a trigger, so it detects overlaps without blocking the boat. The method returns
    /// the renderer, and callers reach the cube's transform through it.
    /// </summary>
    static MeshRenderer Cube(string name, Component parent)
    {
        GameObject cube = Go(name, parent, typeof(MeshRenderer), typeof(BoxCollider));
        cube.GetComponent<BoxCollider>().isTrigger = true;
        return cube.GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// Adds one CurvySplineSegment child per point, named CP0, CP1 and so on in order, each at its
    /// point's local position.
    /// </summary>
    static CurvySpline Spline(string name, Component parent, params Vector3[] points)
    {
        CurvySpline spline = Add<CurvySpline>(name, parent);
        for (int i = 0; i < points.Length; i++)
        {
            Add<CurvySplineSegment>("CP" + i, spline).transform.localPosition = points[i];
        }
        return spline;
    }

    static SplinePathCloneBuilder Clones(string name, Component parent, CurvySpline spline, GameObject source)
    {
        SplinePathCloneBuilder builder = Add<SplinePathCloneBuilder>(name, parent);
        builder.Spline = spline;
        builder.Source = source;
        return builder;
    }

    // The circle, fly-item and island makers with what they make at start, and the trigger-maker factory.
    static void Makers(Transform world, BuoyMaker maker)
    {
        // The circle prefab is built in normal mode, so its trigger takes the normal size of
        // 12×6×1.
        GameObject circle = Prefab("Editor/Circle", () => Fill(Level.Circle("Circle", null, false).gameObject));
        CircleMaker circles = Add<CircleMaker>("CircleMaker", world);
        maker.circleMaker = circles;
        circles.buoyMaker = maker;
        circles.circleControlPrefab = circle;
        // Makes three circles at z 8, 18 and 28, with one length position of 0 for each of them.
        for (int i = 0; i < 3; i++)
        {
            circles.circleLengthPosition.Add(0);
            circles.circleList.Add(new IslandConfigure { islandPrefab = circle, targetPosition = new Vector3(0, 0, 8 + 10 * i) });
        }

        FlyItemMaker flyItems = Add<FlyItemMaker>("FlyItemMaker", world);
        maker.flyItemMaker = flyItems;
        flyItems.buoyMaker = maker;
        flyItems.flyItemControlPrefab = Prefab("Editor/FlyItem", () => Fill(Level.FlyItem("FlyItem", null).gameObject));
        // Adds two length positions of 0, one for each of the two fly-item instances below.
        flyItems.flyItemLengthPosition.AddRange(new float[] { 0, 0 });
        flyItems.averageInterverAndRandomRange = true;
        // Jump is built first but listed second. The instance list therefore runs Ramp at z 20,
        // then Jump at z 40.
        FlyItem second = Level.FlyItem("Jump", flyItems).At(6, 0, 40);
        flyItems.flyItemInstance.Add(Level.FlyItem("Ramp", flyItems).At(-2, 0, 20).gameObject);
        flyItems.flyItemInstance.Add(second.gameObject);
        // Fill runs only after both items are children of the fly-item maker.
        Fill(flyItems.gameObject);

        GameObject[] islands = new GameObject[2];
        for (int i = 0; i < islands.Length; i++)
        {
            // 'A' plus the index gives IslandA and IslandB. The name is declared inside the loop,
            // so each closure keeps its own copy.
            string name = "Island" + (char)('A' + i);
            islands[i] = Prefab("Editor/" + name, () =>
            {
                GameObject island = Go(name, null, typeof(MeshRenderer), typeof(BoxCollider));
                // Islands go on the "Island" layer, which is the one layer in the trigger-maker
                // factory's mask below.
                island.layer = LayerMask.NameToLayer("Island");
                island.GetComponent<BoxCollider>().size = new Vector3(10, 4, 10);
                return island;
            });
        }
        IsLandsMaker isLands = Add<IsLandsMaker>("IsLandsMaker", world);
        isLands.isLandsLoader = Add<IsLandsLoader>("IsLandsLoader", world);
        isLands.isLandsLoader.isLandPrefabs = islands;
        // IslandA is doubled in x and z, and IslandB is turned 45 degrees.
        isLands.isLandList.Add(new IslandConfigure { islandPrefab = islands[0], targetPosition = new Vector3(-30, 0, 20), targetScale = new Vector3(2, 1, 2) });
        isLands.isLandList.Add(new IslandConfigure { islandPrefab = islands[1], targetPosition = new Vector3(40, 0, 10), targetRotation = new Vector3(0, 45, 0) });

        CircleTriggerMakerFactory factory = Add<CircleTriggerMakerFactory>("CircleTriggerMakerFactory", world);
        // Shifting 1 by the layer index sets only the Island layer's bit in the mask.
        factory.targetLayerMask = 1 << LayerMask.NameToLayer("Island");
    }

    // The layout helpers: rocks to lay in a grid, two markers to copy a place between, and a dock whose planks stay put.
    static void Layout(Transform world)
    {
        // The rocks are laid out with a 2-by-2 count from an offset of (1,0,1).
        ObjectLayout rocks = Add<ObjectLayout>("Rocks", world).At(-40, 0, -20);
        rocks.startOffset = new Vector3(1, 0, 1);
        rocks.interval = new Vector3(4, 3, 5);
        rocks.horizontalEachCount = 2;
        rocks.verticalEachCount = 2;
        // Five rocks are created in the name order 3, 1, 5, 2, 4, so their child order differs
        // from their name order.
        foreach (int n in new[] { 3, 1, 5, 2, 4 })
        {
            Go("Rock" + n, rocks);
        }

        // The first marker sits directly in the world, turned 45 degrees. The second sits under a
        // pier turned 90 degrees, so the two markers have different parents and rotations.
        Add<ComponentCopyAndPaste>("Marker", world).At(5, 0, -5).transform.localRotation = Quaternion.Euler(0, 45, 0);
        Transform pier = Go("Pier", world).transform.At(-20, 0, 0);
        pier.localRotation = Quaternion.Euler(0, 90, 0);
        Add<ComponentCopyAndPaste>("Flag", pier).At(0, 0, 5);

        Transform dock = Go("Dock", world).transform.At(-20, 0, 30);
        // The planks anchor sits at (4,0,2) inside the dock, and its two planks sit at x 1 and 2
        // inside it.
        AnchorPositionToParent planks = Add<AnchorPositionToParent>("Planks", dock).At(4, 0, 2);
        Go("Plank1", planks).transform.At(1, 0, 0);
        Go("Plank2", planks).transform.At(2, 0, 0);
    }
}
