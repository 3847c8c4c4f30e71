// The boat's effects, the HUD's widgets and the scenery of the levels, as the prefabs and scene files hold them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static class Effects
{
    // The rider on the bars, the propeller, the spray, the wind and trails, the old ship camera and the camera's settings.
    public static void Boat(DW_BoatController boat)
    {
        // The body is read from the boat, not added. BoatPrefab gives the boat a Rigidbody before
        // it calls this method.
        Rigidbody body = boat.GetComponent<Rigidbody>();
        Transform bars = Go("Bars", boat).transform.At(0, 1, 0.8f);
        Transform lever = Go("ThrottleLever", bars).transform;
        // The grips sit 0.4 to the left and right of the bars. The IK goals below and the rider's
        // hands follow them.
        Transform[] grips = { Go("LeftGrip", bars, typeof(MeshRenderer)).transform.At(-0.4f, 0), Go("RightGrip", bars, typeof(MeshRenderer)).transform.At(0.4f, 0) };

        RagDollControl rider = Add<RagDollControl>("Rider", boat).At(0, 1.2f);
        Animator animator = Add<Animator>("ActionGirl", rider);
        rider.actionGirlObject = animator.gameObject;
        AnimatorIKControl ik = animator.gameObject.AddComponent<AnimatorIKControl>();
        ik.animator = animator;
        // Entry 0 drives the left hand to the left grip and entry 1 drives the right hand to the
        // right grip.
        ik.ikControls = new IKConfigure[2];
        for (int i = 0; i < 2; i++)
        {
            ik.ikControls[i] = new IKConfigure { ikActive = true, targetIk = i == 0 ? AvatarIKGoal.LeftHand : AvatarIKGoal.RightHand, targetTransform = grips[i] };
        }
        // The doll is a separate Rigidbody under the rider, with a head sphere 0.6 above a body
        // box. Both colliders go into dollColliders.
        rider.dollGirl = Add<Rigidbody>("Doll", rider);
        rider.dollColliders = new List<Collider> { Add<SphereCollider>("DollHead", rider.dollGirl).At(0, 0.6f), Add<BoxCollider>("DollBody", rider.dollGirl) };

        // The steer animation yaws the bars up to 30 degrees, and the rocker animation pitches the
        // throttle lever up to -20 degrees. Both also drive the rider's animator.
        BoatSteerAnimation steer = bars.gameObject.AddComponent<BoatSteerAnimation>();
        steer.targetBoat = boat;
        steer.targetAnimator = animator;
        steer.steerAngleTransform = bars;
        steer.maxOffset = new Vector3(0, 30, 0);
        BoatMotoRockerAnimation rocker = lever.gameObject.AddComponent<BoatMotoRockerAnimation>();
        rocker.targetBoat = boat;
        rocker.targetAnimator = animator;
        rocker.steerAngleTransform = lever;
        rocker.maxOffset = new Vector3(-20, 0, 0);
        BoatAnimatorControl lean = animator.gameObject.AddComponent<BoatAnimatorControl>();
        lean.targetBoatControl = boat;
        lean.shipRigidBody = body;
        lean.speedRange = new Vector2(5, 12);
        lean.maxAnimatorSpeed = 1;
        lean.percentRangeValue = 5;
        // The lean control's trigger is a 4×2×6 box added to the rider's animator object. It
        // starts disabled.
        lean.triggerCollider = animator.gameObject.AddComponent<BoxCollider>();
        lean.triggerCollider.isTrigger = true;
        lean.triggerCollider.enabled = false;
        lean.triggerCollider.size = new Vector3(4, 2, 6);
        lean.targetBodyTransform = animator.transform;
        lean.maxRotationOffset = 20;
        lean.bodyRotationSpeed = 60;

        AirscrewControl airscrew = Add<AirscrewControl>("Propeller", boat).At(0, -0.3f, -1.5f);
        airscrew.boatControl = boat;
        // The propeller turns itself about the forward axis.
        airscrew.root = airscrew.transform;
        airscrew.direction = Vector3.forward;

        BoatJumSprayWater spray = Add<BoatJumSprayWater>("Spray", boat);
        spray.targetBody = boat.transform;
        spray.targetRigidbody = body;
        spray.waterSprayPosition = new Vector2(0, 0.5f);
        spray.sprayTime = 0.5f;
        spray.waterSpray = new List<ParticleSystem> { Add<ParticleSystem>("SprayLeft", spray).At(-0.6f, 0), Add<ParticleSystem>("SprayRight", spray).At(0.6f, 0) };
        // Both spray systems start idle and do not play on awake.
        spray.waterSpray.ForEach(p => p.playOnAwake = false);

        WindControl wind = Add<WindControl>("Wind", boat);
        wind.targetRigidBody = body;
        wind.ship = boat;
        wind.speedRange = new Vector2(5, 20);
        wind.rateRangeLimit = new Vector2(10, 60);
        // The wind particles start at (0,1.5,4), which is also the first of the three target
        // positions.
        wind.windParticleSystem = new[] { Add<ParticleSystem>("WindParticles", wind).At(0, 1.5f, 4) };
        wind.trailRenders = new List<TrailRenderer> { Add<TrailRenderer>("TrailLeft", wind).At(-0.5f, 0, -1.5f), Add<TrailRenderer>("TrailRight", wind).At(0.5f, 0, -1.5f) };
        wind.targetPositions = new List<Vector3> { new Vector3(0, 1.5f, 4), new Vector3(0, 3, 8), new Vector3(0, 1, 2) };

        boat.gameObject.AddComponent<BoatAccelerationTimeCounter>().targetBoat = boat;

        // The old ship camera rides in the boat's prefab, as it looks at a point ahead of the boat; Start sets it free.
        ShipCamera oldCamera = Add<ShipCamera>("OldShipCamera", boat).At(0, 6, -12);
        oldCamera.gameObject.AddComponent<Camera>();
        oldCamera.looktarget = Go("LookTarget", boat).transform.At(0, 1, 10);
        oldCamera.firstCameraTransform = Go("FirstPersonPoint", boat).transform.At(0, 1.8f, 0.6f);
        oldCamera.firstCamera = Add<Camera>("FirstCamera", oldCamera);
        // Copies the first-person point's world position into the first camera at build time. The
        // camera stays disabled until something enables it.
        oldCamera.firstCamera.transform.position = oldCamera.firstCameraTransform.position;
        oldCamera.firstCamera.enabled = false;

        // The view camera is found under boat.shipCamera. BoatPrefab sets that field before
        // calling this method, so calling it on a boat without a ship camera would fail at this
        // line.
        GameObject view = boat.shipCamera.GetComponentInChildren<Camera>().gameObject;
        view.AddComponent<CameraConfig>();
        // The cull arrays are indexed by layer number, so buoys are culled beyond 300 and islands
        // beyond 800.
        CameraCullByDistanceWithLayer cull = view.AddComponent<CameraCullByDistanceWithLayer>();
        cull.layerName[LayerMask.NameToLayer("Buoy")] = "Buoy";
        cull.cullDistance[LayerMask.NameToLayer("Buoy")] = 300;
        cull.layerName[LayerMask.NameToLayer("Island")] = "Island";
        cull.cullDistance[LayerMask.NameToLayer("Island")] = 800;
    }

    // The widgets: the wheel's image and grip, the throttle's press, a 2D Toolkit button, a toggle, the dock.
    public static void Hud(GameRunCtrl run)
    {
        // Hud relies on LevelUi having already created the steering wheel, the throttle, the pause
        // menu and the win menu. LevelUi calls it last for that reason.
        PanCtrl wheel = run.steerAngleControl;
        wheel.sprite = wheel.gameObject.AddComponent<Image>();
        Add<Image>("WheelGrip", wheel).At(100, 0);

        PowerCtrl throttle = run.enginePowerControl;
        throttle.bgSprite = throttle.gameObject.AddComponent<Image>();
        throttle.normalColor = Color.white;
        throttle.pressColor = Color.gray;
        // Pressing the throttle calls its OnDown and releasing it calls its OnUp. The press and
        // release colours above are set alongside.
        EventTrigger press = throttle.gameObject.AddComponent<EventTrigger>();
        press.pointerDown.AddPersistentListener(throttle, "OnDown");
        press.pointerUp.AddPersistentListener(throttle, "OnUp");

        // ShipButton carries a 2D Toolkit button with its own sprite, beside the uGUI widgets.
        ShipCtrlor ship = Add<ShipCtrlor>("ShipButton", run);
        ship.ctrltor = ship.gameObject.AddComponent<tk2dButton>();
        ship.gameObject.AddComponent<tk2dSprite>();

        ONOFF onOff = Add<ONOFF>("OnOff", run);
        onOff.gameObject.AddComponent<Toggle>();
        // The toggle has separate On and Off images, each with its own sprite.
        onOff.on = Add<Image>("On", onOff);
        onOff.on.sprite = Sprite("On");
        onOff.off = Add<Image>("Off", onOff);
        onOff.off.sprite = Sprite("Off");

        // The pause menu and the win menu are given the same Dock instance.
        Dock dock = Add<Dock>("Dock", run);
        dock.tweenName = "Dock";
        Tween("Dock", Ui("DockPanel", dock));
        Button("DockTab", dock, dock, "OnToggle");
        run.pause.dock = dock;
        run.winMenu.dock = dock;
    }

    // The FPS counter that the boot scene holds beside SceneLoad; it stays through every scene.
    public static void Fps()
    {
        // The counter writes to a Text child, and Fill runs once that child exists.
        ShowFps fps = UiRoot<ShowFps>("Fps");
        fps.fpsText = Add<Text>("FpsText", fps);
        Fill(fps.gameObject);
    }

    // Arrows, bonus stars, a road, an Out zone.
    public static void Scenery(Transform world)
    {
        Transform scenery = Go("Scenery", world).transform;
        // All three arrows share one Material, which each ArrowControl also holds. They sit at z
        // 20, 45 and 70.
        Material arrow = new Material("Arrow");
        for (int i = 0; i < 3; i++)
        {
            ArrowControl control = Add<ArrowControl>("Arrow" + (i + 1), scenery).At(6, 0, 20 + 25 * i);
            control.gameObject.AddComponent<MeshRenderer>().sharedMaterials = new[] { arrow };
            control.arrow = arrow;
            control.offsetSpeed = 0.5f;
        }
        for (int i = 0; i < 2; i++)
        {
            // Stars sit 1 unit up at z 12 and z 62. Each has an Outline child and an Inside child.
            ItemCtrl star = Add<ItemCtrl>("BonusStar" + (i + 1), scenery).At(0, 1, 12 + 50 * i);
            star.outline = Go("Outline", star).transform;
            star.inside = Go("Inside", star).transform;
            // The star bobs 5 m up and down: its trigger is tall enough to meet the boat at any height.
            BoxCollider take = star.gameObject.AddComponent<BoxCollider>();
            take.isTrigger = true;
            // A 14-unit-tall box centred 3 units down spans local y from -10 to +4 around the
            // star.
            take.size = new Vector3(3, 14, 3);
            take.center = new Vector3(0, -3, 0);
        }
        MeshRenderer road = Add<MeshRenderer>("Road", scenery).At(30, 0, 50);
        road.transform.localScale = new Vector3(6, 1, 100);
        // One road renderer carries three materials: side, top and line.
        road.sharedMaterials = new[] { new Material("RoadSide"), new Material("RoadTop"), new Material("RoadLine") };
        road.gameObject.AddComponent<RoadControl>();
        // The Out zone is a strip 200 units wide and 10 deep, 30 units behind the origin.
        MeshRenderer outZone = Add<MeshRenderer>("Out", scenery).At(0, 0, -30);
        outZone.transform.localScale = new Vector3(200, 1, 10);
        outZone.gameObject.AddComponent<Out>();
    }
}
