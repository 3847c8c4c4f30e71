/*
 * Plays levels through the harness with key presses, drags, clicks and timed waits, then checks
 * the boat's motion effects, the level's widgets, the tips and the cameras. The checks rest on
 * simulated time: the tests wait 4 seconds after loading a level before they steer, and each later
 * check counts on the waits that came before it. Some tests also set component fields or call
 * methods directly to reach states that input alone would not reach quickly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : GameTest
{
    // The boat's motion effects.
    [Fact]
    public void TheRiderBarsPropellerWindAndCounterFollowTheBoat()
    {
        // Full throttle plus left steering for half a second: the bars turn to -30°, the lever to
        // -20°, the animator gets Dir -1 and Moto 1, the body rolls -20°, the left hand is pinned
        // to LeftGrip, and the propeller spins.
        Run("load Level1", "wait 4", "press UpArrow", "press LeftArrow", "wait 0.5");
        Animator rider = Find<Animator>("ActionGirl");
        Assert.Equal(-30, Find<BoatSteerAnimation>("Bars").currentAngle.y, 1);
        Assert.Equal(-20, Find<BoatMotoRockerAnimation>("ThrottleLever").currentAngle.x, 1);
        Assert.Equal(-1, rider.GetFloat("Dir"));
        Assert.Equal(1, rider.GetFloat("Moto"));
        Assert.Equal(-20, Find<BoatAnimatorControl>("ActionGirl").currentBodyRotation.z, 1);
        Assert.True(Find<BoatAnimatorControl>("ActionGirl").triggerCollider.enabled);
        Assert.Equal(Game.Find("LeftGrip").transform.position, rider.ikPositions[AvatarIKGoal.LeftHand]);
        Assert.Equal(1, rider.ikPositionWeights[AvatarIKGoal.RightHand]);
        Assert.False(Find<Renderer>("RightGrip").enabled);
        Assert.True(Find<AirscrewControl>("Propeller").airscrewSpeed > 0);
        Assert.NotEqual(Quaternion.identity, Game.Find("Propeller").transform.localRotation);

        WindControl wind = Find<WindControl>("Wind");
        // While turning, the wind shows nothing: no emission and its trail is off. After 4 s of
        // straight running it emits more than 10 and the trails are on.
        Assert.Equal(0, wind.windParticleSystem[0].emissionRate);
        Assert.False(wind.trailRenders[0].enabled);
        Run("release LeftArrow", "wait 4");
        Assert.True(wind.windParticleSystem[0].emissionRate > 10);
        Assert.True(wind.trailRenders[1].enabled);
        // Switching the view moves the wind effect to its second target position.
        Run("click ChangeView", "wait 0.1");
        Assert.Equal(wind.targetPositions[1], wind.windParticleSystem[0].transform.localPosition);
        BoatAccelerationTimeCounter counter = Find<BoatAccelerationTimeCounter>("Boat0(Clone)");
        // Acceleration timing has stopped by now, and the time it recorded falls between 2.4 and 7
        // s.
        Assert.False(counter.inCount);
        Assert.InRange(counter.useTime, 2.4f, 7);
    }

    // The ramp lifts the boat and it sprays on landing; at rest the hull stays at the water; the wind plays.
    [Fact]
    public void SprayStartsOnLandingAndTheRiderFallsOffWhenTold()
    {
        Run("load Level1", "wait 4", "wait 1");
        Transform boat = DW_BoatController.GetSingle().transform;
        BoatJumSprayWater spray = Find<BoatJumSprayWater>("Spray");
        // After 5 s at rest the hull sits at y = -0.1, with no spray playing and the wind already
        // playing.
        Assert.Equal(-0.1f, boat.position.y, 2);
        Assert.False(spray.waterSpray[0].isPlaying);
        Assert.True(Find<WindControl>("Wind").windParticleSystem[0].isPlaying);
        // A short right turn, a straight run and a short left turn line the boat up for the ramp,
        // and it is more than 1 unit up 1.8 s later.
        Run("press UpArrow", "press RightArrow", "wait 0.1", "release RightArrow", "wait 3.8", "press LeftArrow", "wait 0.1", "release LeftArrow", "wait 1.8");
        Assert.True(boat.position.y > 1);
        // The landing within the next 0.8 s prints waterSpray and starts the second spray, which
        // stops within 0.6 s once the hull is back at water level.
        Assert.Contains("waterSpray", Output("wait 0.8"));
        Assert.True(spray.waterSpray[1].isPlaying);
        Run("wait 0.6");
        Assert.False(spray.waterSpray[1].isPlaying);
        Assert.Equal(-0.1f, boat.position.y, 1);

        RagDollControl doll = Find<RagDollControl>("Rider");
        Assert.False(doll.dollGirl.gameObject.activeSelf);
        Assert.False(doll.dollColliders[0].enabled);
        // ShowDoll unparents the ragdoll, enables its colliders and hides the animated rider; the
        // doll then moves past z = 2 within half a second.
        doll.ShowDoll(new Vector3(0, 2, 5));
        Run("wait 0.5");
        Assert.Null(doll.dollGirl.transform.parent);
        Assert.True(doll.dollGirl.transform.position.z > 2);
        Assert.True(doll.dollColliders[1].enabled);
        Assert.False(doll.actionGirlObject.activeInHierarchy);
    }

    // The level's widgets.
    [Fact]
    public void TheWheelThrottleButtonToggleAndDockAnswerTheFinger()
    {
        // A 100-unit upward drag on the grip turns the wheel to about 45°; after 2 s it has gone
        // back to 0 and its sprite has faded to alpha 0.6.
        Run("load Level1", "wait 4", "drag WheelGrip 0 100");
        PanCtrl wheel = Find<PanCtrl>("SteeringWheel");
        Assert.InRange(wheel.angle, 40, 50);
        Run("wait 2");
        Assert.Equal(0, wheel.angle);
        Assert.Equal(0.6f, wheel.sprite.color.a, 3);

        Run("press ShipButton");
        Assert.True(Find<ShipCtrlor>("ShipButton").isPress);
        Run("release ShipButton");
        Assert.False(Find<ShipCtrlor>("ShipButton").isPress);

        ONOFF toggle = Find<ONOFF>("OnOff");
        Assert.True(toggle.on.enabled && !toggle.off.enabled);
        Run("click OnOff");
        Assert.True(!toggle.on.enabled && toggle.off.enabled);

        // The dock tab toggles the panel's scale between one and zero, and pausing shows the dock.
        Run("click DockTab", "wait 0.5");
        Assert.Equal(Vector3.one, Game.Find("DockPanel").transform.localScale);
        Run("click DockTab", "wait 0.5");
        Assert.Equal(Vector3.zero, Game.Find("DockPanel").transform.localScale);
        Run("click Pause", "wait 0.5");
        Assert.True(Find<Dock>("Dock").inShow);

        // The game hides the throttle (GameRunCtrl.Start); shown, it snaps to zero when let go near it.
        PowerCtrl throttle = Find<PowerCtrl>("Throttle");
        throttle.gameObject.SetActive(true);
        Run("wait 0.1");
        // A value of 0.04 is kept while the throttle is pressed and is dropped to 0 on release;
        // 0.5, set without a press, is left alone.
        throttle.powerSlider.value = 0.04f;
        Run("press Throttle", "wait 0.1");
        Assert.Equal(0.04f, throttle.powerSlider.value);
        Assert.Equal(throttle.pressColor, throttle.bgSprite.color);
        Run("release Throttle", "wait 0.1");
        Assert.Equal(0, throttle.powerSlider.value);
        throttle.powerSlider.value = 0.5f;
        Run("wait 0.1");
        Assert.Equal(0.5f, throttle.powerSlider.value);
    }

    // The FPS counter, the garage's scrolling tips and the win menu's tip.
    [Fact]
    public void TheFpsCounterTipsAndWinTipShowTheirTexts()
    {
        // Time is held at scale 0 for a second and then restored before the FPS text is read.
        TimeManager.scale = 0;
        Run("wait 1");
        TimeManager.scale = 1;
        Run("wait 0.5");
        Assert.Equal("FPS60.00", Find<Text>("FpsText").text);
        // The garage tips take turns: Tip1 is shown at 1 s, Tip2 replaces it by 3 s, and Tip1 is
        // back by 7 s.
        Run("click Play", "wait 1");
        Assert.Equal(Vector3.one, Game.Find("Tip1").transform.localScale);
        Run("wait 2");
        Assert.Equal(Vector3.zero, Game.Find("Tip1").transform.localScale);
        Assert.Equal(Vector3.one, Game.Find("Tip2").transform.localScale);
        Run("wait 4");
        Assert.Equal(Vector3.one, Game.Find("Tip1").transform.localScale);

        // With 1000 extra coins, winning the level makes the win tip name the next boat the player
        // can now afford.
        Main.GetSingle().GainCoin(1000);
        Run("load Level1", "wait 4", "press UpArrow", "wait 15");
        Assert.Equal("You have enough cash to buy Sea Hornet now.", Find<MenuTipInfo>("WinTip").infoTextMesh.text);
        Assert.Equal(Vector3.one, Game.Find("WinTip").transform.localScale);
    }

    // Arrows, bonus stars, road, Out zone, cameras.
    [Fact]
    public void TheSceneryMovesAndTheCamerasFollowTheBoat()
    {
        Run("load Level1", "wait 4");
        // The arrow's texture offset scrolls, and each road material has its own tiling for the
        // main or bump texture.
        Material arrow = Find<ArrowControl>("Arrow1").arrow;
        Assert.NotEqual(Vector2.zero, arrow.mainTextureOffset);
        Material[] road = Find<Renderer>("Road").materials;
        Assert.Equal(new Vector2(2, 50), road[0].mainTextureScale);
        Assert.Equal(new Vector2(6, 100), road[1].textureScales["_BumpMap"]);
        Assert.Equal(new Vector2(1, 100), road[2].mainTextureScale);
        Assert.False(Find<Renderer>("Out").enabled);
        Camera view = Find<Camera>("Camera");
        Assert.Equal(1.6f, view.aspect);
        // The main camera has a fixed aspect and culls the Buoy layer beyond 300 units.
        Assert.Equal(300, view.layerCullDistances[LayerMask.NameToLayer("Buoy")]);

        Transform boat = DW_BoatController.GetSingle().transform;
        ShipCamera old = ShipCamera.GetSingle();
        // The chase camera sits at the scene root and looks at its target within 1°; setting the
        // first-camera flag and calling SetCamera switches to the first-person camera.
        Assert.Null(old.transform.parent);
        Assert.True(Vector3.Angle(old.transform.forward, old.looktarget.position - old.transform.position) < 1);
        GameRunCtrl.GetSingle().isFristCamera = true;
        old.SetCamera(true);
        Run("wait 0.1");
        Assert.True(old.firstCamera.enabled && !old.GetComponent<Camera>().enabled);
        Assert.Equal(old.firstCameraTransform.position.z, old.firstCamera.transform.position.z, 3);

        // The star bobs up and down, shrinks once the boat has taken it, and is destroyed a second
        // later, while the next star stays.
        Transform star = Game.Find("BonusStar1").transform;
        float y = star.position.y;
        Run("wait 0.3");
        Assert.NotEqual(y, star.position.y);
        Run("press UpArrow", "wait 2.3");
        Assert.True(Find<ItemCtrl>("BonusStar1").isover);
        Assert.True(star.localScale.x < 1);
        Run("wait 1");
        Assert.Null(Game.Find("BonusStar1"));
        Assert.NotNull(Game.Find("BonusStar2"));

        Run("wait 8");
        Transform win = Game.Find("WinCamera").transform;
        Assert.True(win.GetComponent<Camera>().enabled);
        Assert.True(Vector3.Angle(win.forward, boat.position - win.position) < 1);

        // Loading another level puts the arrow's offset back to zero and takes its material out of
        // the static list, which otherwise outlives the scene.
        Run("load Level2");
        Assert.Equal(Vector2.zero, arrow.mainTextureOffset);
        Assert.DoesNotContain(arrow, ArrowControl.arrowMaterialList);
    }
}
