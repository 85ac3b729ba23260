/*
 * Exercises the standalone visual and utility behaviours one at a time. Each test builds a bare
 * object through Place, lets the shared Host advance simulated time with Run or Step, and reads
 * back material values, transforms, animation state or whether the object still exists. Expected
 * numbers follow from the elapsed time and the values the test sets, so changing a rate or a
 * duration in a behaviour means changing the matching figure here. xUnit builds a new instance for
 * every test, so the constructor reloads the scene each time and objects never carry over between
 * tests.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each effect is placed on an object with the parts it reaches, in an otherwise empty level.
public class EffectsTests : Harness
{
    public EffectsTests() => Load("AdScene");

    /// <summary>
    /// Adds each listed component type through the generic AddComponent, picked by reflection
    /// because the types arrive only as runtime values. T is added last, so it starts on an object
    /// that already holds the renderer, animation or image it reaches for. With no parts listed,
    /// the object holds just T and its transform.
    /// </summary>
    static T Place<T>(string name, params System.Type[] parts) where T : Component, new()
    {
        var g = new GameObject(name);
        foreach (var part in parts) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(part).Invoke(g, null);
        return g.AddComponent<T>();
    }

    [Fact]
    public void RimFaderDimsUVScrollerAccumulatesAndMotorturnWraps()
    {
        var rim = Place<SM_TransRimShaderFader>("Rim", typeof(MeshRenderer));
        var scroller = Place<SM_UVScroller>("Scroller", typeof(MeshRenderer));
        scroller.renderer.materials = new[] { new Material(), new Material() };
        scroller.targetMaterialSlot = 1;
        scroller.speedX = 0.25f;
        var motor = Place<motorturn>("Motor", typeof(MeshRenderer));

        // The two readings are 5/6 s apart and differ by 5 (1 at 1/6 s, -4 at 1 s). So the rim
        // power is expected to fall by 6 per second and to keep falling past zero.
        Host.Run(1 / 6f);
        Assert.Equal(1, rim.renderer.material.GetFloat("_AllPower"), 3);
        Host.Run(5 / 6f);
        Assert.Equal(-4, rim.renderer.material.GetFloat("_AllPower"), 3);
        // Only slot 1 scrolls. After 1 s its x equals the set speedX of 0.25, and its y has moved
        // 0.5 although no y speed is set here; slot 0 keeps a zero offset.
        Assert.Equal(0.25f, scroller.renderer.materials[1].GetTextureOffset("_MainTex").x, 3);
        Assert.Equal(0.5f, scroller.renderer.materials[1].GetTextureOffset("_MainTex").y, 3);
        Assert.Equal(0, scroller.renderer.materials[0].GetTextureOffset("_MainTex").y);
        // The motor offset also moves at 0.5 per second.
        Assert.Equal(0.5f, motor.renderer.material.mainTextureOffset.x, 3);
        Host.Run(2.5f);
        // 3.5 s in total at 0.5 per second gives 1.75, and the scroller keeps the whole sum.
        Assert.Equal(1.75f, scroller.renderer.materials[1].GetTextureOffset("_MainTex").y, 3);
        // The motor would also reach 1.75 but reads 0.75, so its offset keeps only the fractional
        // part.
        Assert.Equal(0.75f, motor.renderer.material.mainTextureOffset.x, 3);
    }

    [Fact]
    public void RandomizersPlayAListedClipAndSetASpeedWithinTheirRange()
    {
        var random = Place<SM_animRandomizer>("Crowd", typeof(Animation));
        random.animList = new[] { new AnimationClip { name = "cheer" }, new AnimationClip { name = "wave" }, new AnimationClip { name = "jump" } };
        foreach (var clip in random.animList) random.animation.AddClip(clip, clip.name);
        var speed = Place<SM_animSpeedRandomizer>("Flag", typeof(Animation));
        speed.animation.AddClip(new AnimationClip { name = "flap" }, "flap");
        // One Step is enough, because both randomizers choose and apply their values when they
        // start.
        Host.Step();

        Assert.Contains(random.actualAnim, random.animList);
        Assert.True(random.animation.IsPlaying(random.actualAnim.name));
        Assert.InRange(random.animation[random.actualAnim.name].speed, 0.7f, 1.5f);
        // The default speed of 1 also lies inside 0.7..1.5, so checking that the speed differs
        // from 1 shows it was actually changed.
        Assert.NotEqual(1, random.animation[random.actualAnim.name].speed);
        Assert.InRange(speed.animation["flap"].speed, 0.7f, 1.5f);
        Assert.NotEqual(1, speed.animation["flap"].speed);
    }

    [Fact]
    public void TimedDestroyRemovesTheObjectAfterItsTime()
    {
        var timed = Place<SM_destroyThisTimed>("Smoke");
        timed.destroyTime = 2;
        // 1.9 s is short of the 2 s destroyTime, and 2.1 s is past it.
        Host.Run(1.9f);
        Assert.NotNull(GameObject.Find("Smoke"));
        Host.Run(0.2f);
        Assert.Null(GameObject.Find("Smoke"));
        // A destroyed Unity object converts to false even though this C# reference is still held.
        Assert.False(timed.gameObject);
    }

    [Fact]
    public void FollowCameraSettlesBehindAndAboveItsTargetAndHoldsWhilePaused()
    {
        // The camera is given no target, so it is expected to find the car by its playerControl
        // tag.
        var target = new GameObject("Car") { tag = "playerControl" };
        target.transform.rotation = Quaternion.Euler(0, 90, 0);
        var follow = Place<SmoothFollowCSharp>("MapCamera");
        follow.transform.position = new Vector3(0, 20, -30);
        Host.Run(5);

        // With the target turned 90 degrees its forward is +x, so behind means x = -10. The camera
        // settles 10 back and 5 up and takes the same 90-degree yaw.
        var offset = follow.transform.position - target.transform.position;
        Assert.Equal(-10, offset.x, 1);
        Assert.Equal(5, offset.y, 1);
        Assert.Equal(0, offset.z, 1);
        Assert.Equal(90, follow.transform.eulerAngles.y, 1);

        // While ispause is set, the camera must not move even though the target jumps 50 units.
        follow.ispause = true;
        var still = follow.transform.position;
        target.transform.position = new Vector3(0, 0, 50);
        Host.Run(1);
        Assert.Equal(still, follow.transform.position);
    }

    [Fact]
    public void OrbitSwingsAroundItsTargetAndFlipsSideAfterFourSeconds()
    {
        // This accelerometer reading is the one getAccelerometer is expected to map to z = -1
        // below.
        Host.SetAcceleration(new Vector3(0, -1, 0));
        var target = new GameObject("Car");
        var orbit = Place<SmoothLookAt1>("Orbit", typeof(Rigidbody));
        orbit.target = target.transform;
        orbit.left = true;
        Host.Step();

        // At start the orbit is expected to freeze the body's rotation, keep the screen awake and
        // sit 12.5 units from the target.
        Assert.True(orbit.rigidbody.freezeRotation);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(12.5f, Vector3.Distance(orbit.transform.position, target.transform.position), 3);
        // With left set, the first step turns the yaw down by 0.2 from 360.
        Assert.Equal(359.8f, orbit.transform.eulerAngles.y, 2);
        var calibrated = orbit.getAccelerometer(new Vector3(0, -1, 0));
        Assert.Equal(-1, calibrated.z, 3);

        Host.Run(3.9f);
        // Just before 4 s the orbit is still on the left. Just after, it has flipped to the right,
        // and from then on each step raises the yaw by 0.2.
        Assert.True(orbit.left);
        Host.Run(0.2f);
        Assert.True(orbit.right);
        Assert.False(orbit.left);
        float yaw = orbit.transform.eulerAngles.y;
        Host.Step();
        Assert.Equal(yaw + 0.2f, orbit.transform.eulerAngles.y, 2);
        Host.Run(3.5f);
        Assert.True(orbit.left);
        // ClampAngle limits out-of-range inputs to the bounds: 500 gives the maximum of 80, and
        // -700 gives the minimum of -40.
        Assert.Equal(80, SmoothLookAt1.ClampAngle(500, -40, 80));
        Assert.Equal(-40, SmoothLookAt1.ClampAngle(-700, -40, 80));
    }

    [Fact]
    public void WheelRestsOneRadiusAboveTheGroundOrHangsTurnsWithRpmAndSkidsWhenSliding()
    {
        var ground = new GameObject("Ground");
        // The box is 0.8 high and centred at the origin, so its top is at y 0.4.
        ground.AddComponent<BoxCollider>().size = new Vector3(10, 0.8f, 10);
        var axle = new GameObject("Axle");
        axle.transform.position = new Vector3(0, 1, 0);
        var collider = axle.AddComponent<WheelCollider>();
        collider.radius = 0.5f;
        collider.suspensionDistance = 0.3f;
        collider.rpm = 100;
        collider.steerAngle = 30;
        var wheel = Place<WheelAlignScript>("Wheel");
        wheel.CorrespondingCollider = collider;
        Host.Step();

        // The wheel rests at the contact point plus the radius, 0.4 + 0.5 = 0.9, and its yaw
        // copies steerAngle.
        Assert.Equal(0.9f, wheel.transform.position.y, 3);
        Assert.Equal(30, wheel.transform.eulerAngles.y, 2);
        // 100 rpm is 600 degrees per second. One step adds 10, so a step is 1/60 s, and one more
        // second gives 10 + 600 = 610.
        Assert.Equal(10, wheel.RotationValue, 2);
        Host.Run(1);
        Assert.Equal(610, wheel.RotationValue, 1);

        // The skid prefab is cloned only when the body slides sideways. Straight-ahead velocity
        // makes no clone, while an x component of 3 leaves one at the contact point (x 0, y 0.4).
        wheel.SlipPrefab = new GameObject("Skid");
        var body = axle.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.velocity = new Vector3(0, 0, 8);
        Host.Step();
        Assert.Null(GameObject.Find("Skid(Clone)"));
        body.velocity = new Vector3(3, 0, 8);
        Host.Step();
        var skid = GameObject.Find("Skid(Clone)").transform.position;
        Assert.Equal(0, skid.x, 3);
        Assert.Equal(0.4f, skid.y, 3);

        // Off the box there is no contact, so the wheel hangs at full suspension travel: 1 - 0.3 =
        // 0.7.
        axle.transform.position = new Vector3(20, 1, 0);
        Host.Step();
        Assert.Equal(0.7f, wheel.transform.position.y, 3);
    }

    [Fact]
    public void ButtonBlinksYellowAndLargerEveryHalfSecond()
    {
        var blink = Place<changecolor>("Offer", typeof(Image), typeof(RectTransform));
        var image = blink.GetComponent<Image>();
        var rect = blink.GetComponent<RectTransform>();
        // The image starts white and switches every 0.5 s: yellow at 285 by 55, then white again
        // with a height of 48.
        Host.Run(0.45f);
        Assert.Equal(Color.white, image.color);
        Host.Run(0.1f);
        Assert.Equal(Color.yellow, image.color);
        Assert.Equal(285, rect.sizeDelta.x);
        Assert.Equal(55, rect.sizeDelta.y);
        Host.Run(0.5f);
        Assert.Equal(Color.white, image.color);
        Assert.Equal(48, rect.sizeDelta.y);
        Host.Run(0.5f);
        Assert.Equal(Color.yellow, image.color);
    }

    [Fact]
    public void OverlayCoversTheScreenClearsAndThenStopsFading()
    {
        var overlay = new GameObject("Overlay");
        // The object is built inactive so that the GUITexture and its black colour are in place
        // before the fader first runs, which happens on activation.
        overlay.SetActive(false);
        overlay.AddComponent<GUITexture>().color = Color.black;
        overlay.AddComponent<fader>();
        overlay.SetActive(true);

        // The fader stretches the inset to cover the screen, which is 1280 by 720 here.
        Assert.Equal(1280, overlay.guiTexture.pixelInset.width);
        Assert.Equal(720, overlay.guiTexture.pixelInset.height);
        // Two steps take the alpha from 1 to 0.975.
        Host.Step(2);
        Assert.Equal(0.975f, overlay.guiTexture.color.a, 4);
        Assert.True(Host.RunUntil(() => overlay.guiTexture.color.a == 0, 1.2f));
        Assert.Equal(Color.clear, overlay.guiTexture.color);
        // Once the alpha reaches zero the fader stops, so a colour set afterwards is left alone.
        overlay.guiTexture.color = Color.black;
        Host.Step();
        Assert.Equal(Color.black, overlay.guiTexture.color);
    }

    [Fact]
    public void ListenerRegistersItsObjectsName()
    {
        // The component stores its own object's name in the plugin's static listener field, so the
        // object's name is what gets registered.
        Place<applovinID>("AppLovinListener");
        Host.Step();
        Assert.Equal("AppLovinListener", AppLovin.listener);
    }
}
