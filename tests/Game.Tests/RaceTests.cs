/*
 * Runs races on the track scenes and checks the intro, the start lights, driving, boosts, placing,
 * checkpoints, collisions and the finish. Prefs writes the settings the track reads at load, and
 * Race loads Track1, skips the intro with Space and waits until CarControl is enabled. The other
 * helpers then pin the player with Hold, move it through a gate with Enter, or fix each car's
 * checkpoint with Places before the HUD recomputes the place. Many flags the race code shares are
 * static, such as CarMain.stopContols, AI_Script.stopCarbool and CarControl.switchCounter, and the
 * tests set and read them directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : Harness
{
    static SimpleGUI Hud => SimpleGUI.selfInstance;

    static void Prefs(string car, int mission)
    {
        // Only the chosen car's flag is "True" and the rest are written "False", so exactly one
        // car is selected. Top speed 30 and acceleration 8 give the figures the driving tests
        // expect.
        foreach (var c in new[] { "orange", "blue", "mclaren", "yellow", "white" })
            PlayerPrefs.SetString(c + "CarControl", c == car ? "True" : "False");
        PlayerPrefs.SetInt("maxSpeed", 30);
        PlayerPrefs.SetInt("carAcceleration", 8);
        PlayerPrefs.SetString("tiltControl", "True");
        PlayerPrefs.SetString("SoundOn", "True");
        PlayerPrefs.SetInt("Mission", mission);
    }

    // Loads the track, skips the intro with Space and waits for the lights to release the cars.
    static GameObject Race(string car = "orange", int mission = 1)
    {
        Prefs(car, mission);
        Load("Track1");
        Host.Press(KeyCode.Space);
        var player = GameObject.FindGameObjectWithTag("playerControl");
        // The wait ends when the green light releases the car, and four seconds covers the light
        // sequence.
        Assert.True(Host.RunUntil(() => player.GetComponent<CarControl>().enabled, 4));
        return player;
    }

    // Holds the player car still where the test puts it.
    static void Hold(GameObject player, Vector3 position, float yaw = 0)
    {
        // stopContols keeps player input from moving the car, so the set position and zero
        // velocity hold.
        CarMain.stopContols = true;
        player.rigidbody.velocity = Vector3.zero;
        player.transform.position = position;
        player.transform.rotation = Quaternion.Euler(0, yaw, 0);
    }

    /// <summary>
    /// Gate numbers are 1-based, while checkPointArray is indexed from 0.
    /// </summary>
    static Transform Gate(int number) => GameObject.Find("Main").GetComponent<CarMain>().checkPointArray[number - 1];

    static void Enter(GameObject player, int gate)
    {
        // Entering means standing 3 units past the gate along z for one step, enough for its
        // trigger to fire.
        player.transform.position = Gate(gate).position + new Vector3(0, 0, 3);
        Host.Step();
    }

    // Stops the rivals and puts each on a checkpoint; the player's own checkpoint is 1.
    static void Places(params int[] rivalCheckpoints)
    {
        // Rivals are stopped so their positions stay fixed. The array must hold five values, one
        // per rival in carObjects order, and the final step lets the HUD recompute the place.
        AI_Script.stopCarbool = true;
        GameObject.FindGameObjectWithTag("playerControl").GetComponent<frictionEffect>().checkPoint = 1;
        for (int i = 0; i < 5; i++) Hud.carObjects[i].GetComponent<AI_Script>().checkPoint = rivalCheckpoints[i];
        Host.Step();
    }

    /// <summary>
    /// Reads a public GameObject field of frictionEffect by name, so every name in Effects must
    /// match a field exactly.
    /// </summary>
    static GameObject Effect(GameObject player, string name) =>
        (GameObject)typeof(frictionEffect).GetField(name).GetValue(player.GetComponent<frictionEffect>());

    static readonly string[] Effects = { "friction", "friction1", "friction2", "explosion", "orgfriction", "orgfriction1", "orgfriction2" };

    /// <summary>
    /// Reports whether one body part of the car model is drawn; the reset tests use it to follow
    /// the blink.
    /// </summary>
    static bool Shown(GameObject player, string part) => player.transform.FindChild("prefab").FindChild(part).GetComponent<Renderer>().enabled;

    [Fact]
    public void IntroPicksTheCarPlaysTheTracksClipsThroughFourFaderStagesThenShowsTheHud()
    {
        // Choosing blue on Track2 activates control2 only, and it is frozen in place during the
        // intro.
        Prefs("blue", 1);
        Load("Track2");
        var intro = GameObject.Find("AnimationCamera").GetComponent<cameraAnimate>();
        var fader = intro.fader.GetComponent<faderScreen>();

        Assert.True(intro.control2.activeSelf);
        Assert.False(intro.control1.activeSelf || intro.control3.activeSelf || intro.control4.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeAll, intro.control2.transform.GetChild(1).rigidbody.constraints);
        Assert.True(intro.animation.IsPlaying("track2CamAnim1"));
        Assert.Equal(0.8f, intro.animation["track2CamAnim3"].speed);
        Assert.Contains("ads: HideBanner", Host.Logged);

        // The fader appears about a second in, and its counter counts stages. Stage 1 hides the
        // fader and starts clip 2; stage 3 starts clip 4 with the HUD still hidden; stage 4
        // removes the intro camera and shows the HUD and pickups.
        Host.Run(1.05f);
        Assert.True(intro.fader.activeSelf);
        Assert.True(Host.RunUntil(() => fader.counter == 1, 3));
        Assert.False(intro.fader.activeSelf);
        Assert.True(intro.animation.IsPlaying("track2CamAnim2"));
        Assert.True(Host.RunUntil(() => fader.counter == 3, 6));
        Assert.True(intro.animation.IsPlaying("track2CamAnim4"));
        Assert.False(intro.gui.activeSelf);
        Assert.True(Host.RunUntil(() => fader.counter == 4, 4));
        Assert.Null(GameObject.Find("AnimationCamera"));
        Assert.True(intro.gui.activeSelf);
        Assert.True(intro.pickups.activeSelf);
        Assert.False(intro.skipbtn.activeSelf);
    }

    [Fact]
    public void SpaceSkipsTheIntroAndNoFaderStageFollows()
    {
        Prefs("orange", 1);
        Load("Track1");
        var intro = GameObject.Find("AnimationCamera").GetComponent<cameraAnimate>();
        // Space sets both static skip flags and does at once what stage 4 would do. The fader
        // script is disabled, so no later stage shows the fader.
        Host.Press(KeyCode.Space);

        Assert.True(cameraAnimate.skip);
        Assert.True(CarControl.skip);
        Assert.True(intro.gui.activeSelf);
        Assert.True(intro.pickups.activeSelf);
        Assert.False(intro.skipbtn.activeSelf);
        Assert.Null(GameObject.Find("AnimationCamera"));
        Assert.False(intro.fader.GetComponent<faderScreen>().enabled);
        Host.Run(1.5f);
        Assert.False(intro.fader.activeSelf);
    }

    [Fact]
    public void LightsCountDownThenStartRaceReleasesTheCarsWithTheChosenCarCameraAndMaterial()
    {
        // White in mission 5 uses control1, the mainCamorange camera and the white body material.
        Prefs("white", 5);
        Load("Track1");
        Host.Press(KeyCode.Space);
        var hud = Hud;
        var player = GameObject.FindGameObjectWithTag("playerControl");

        Assert.True(hud.control1.activeSelf);
        Assert.False(hud.control2.activeSelf);
        Assert.True(hud.mainCamorange.activeSelf);
        Assert.Same(hud.mainCamorange, Camera.main.gameObject);
        Assert.Same(hud.whiteColor_Player, hud.player_bodyColorWhite.renderer.material);
        // The red lights come on one after another: light 0 within 2 s while light 2 is still off,
        // then light 5 within the next 2 s. Light 0 then turns green, and the car is released
        // within 1 s after that.
        Assert.True(Host.RunUntil(() => hud.redLights[0].activeSelf, 2));
        Assert.False(hud.redLights[2].activeSelf);
        Assert.True(Host.RunUntil(() => hud.redLights[5].activeSelf, 2));
        Assert.True(Host.RunUntil(() => hud.redLights[0].GetComponent<Image>().sprite == hud.greenLight, 1));
        Assert.False(player.GetComponent<CarControl>().enabled);
        Assert.True(Host.RunUntil(() => player.GetComponent<CarControl>().enabled, 1));

        // The expected value is the bitwise complement of FreezeAll, so none of the freeze bits
        // remain set.
        Assert.Equal(~RigidbodyConstraints.FreezeAll, player.rigidbody.constraints);
        Assert.All(hud.carObjects, r => Assert.True(r.GetComponent<AI_Script>().enabled));
        Assert.True(hud.gamePlayPanel.activeSelf);
        Assert.True(player.transform.FindChild("Audio").gameObject.activeSelf);
        Assert.True(hud.trafficLights[1].animation.IsPlaying("signallightsUp1"));
        Assert.True(hud.healthBarfg.activeSelf);
    }

    [Fact]
    public void TheCarGainsItsAccelerationUpToItsTopSpeedAndTheHudReadsSpeedAndDistance()
    {
        var player = Race();
        // At acceleration 8 the car does about 8 after 1 s and reaches the top speed of 30 at 3.75
        // s. After 5 s it has covered 0.5 × 8 × 3.75² + 30 × 1.25 ≈ 93.8, inside 80..100.
        Host.Run(1);
        Assert.InRange(player.rigidbody.velocity.z, 7.5f, 8.5f);
        // The readouts are 3.7 times the speed: 30 reads 111, and 8 reads about 29.6, which is
        // inside 27..32.
        Assert.InRange(int.Parse(Hud.carspeed_mph_right.text), 27, 32);
        Host.Run(4);
        Assert.Equal(30, player.rigidbody.velocity.z, 3);
        Assert.Equal("111", Hud.carspeed_mph_left.text);
        var travelled = player.GetComponent<CarControl>().distanceTravelled;
        Assert.InRange(travelled, 80, 100);
        // The distance text is the travelled value as a whole number followed by m.
        Assert.EndsWith("m", Hud.distance_right.text);
        Assert.InRange(int.Parse(Hud.distance_right.text.TrimEnd('m')), travelled - 1, travelled + 1);
    }

    [Fact]
    public void SteersByTiltOrGamepadWhileAllowedElseByTouchHalves()
    {
        var player = Race();
        // A sideways tilt of 1 turns the car 25 to 35 degrees in half a second.
        Host.SetAcceleration(new Vector3(1, 0, 0));
        Host.Run(0.5f);
        Assert.InRange(player.transform.eulerAngles.y, 25, 35);

        // With tilt cleared no steering input applies, so the yaw stays at 0.
        CarMain.tilt = false;
        player.transform.rotation = Quaternion.identity;
        Host.Run(0.5f);
        Assert.Equal(0, player.transform.eulerAngles.y);

        // In gamepad mode the Horizontal axis steers, and -1 turns left to 325..335 degrees.
        CarMain.tilt = true;
        PlayerPrefs.SetString("GamepadControl", "True");
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.5f);
        Assert.InRange(player.transform.eulerAngles.y, 325, 335);

        PlayerPrefs.SetString("GamepadControl", "False");
        PlayerPrefs.SetString("tiltControl", "False");
        PlayerPrefs.SetString("tapControl", "True");
        player.transform.rotation = Quaternion.identity;
        // With tap control, a touch on the right half of the screen steers right by the same
        // amount.
        Host.SetTouches(new Touch(new Vector2(1000, 300), TouchPhase.Stationary));
        Host.Run(0.5f);
        Assert.InRange(player.transform.eulerAngles.y, 25, 35);
    }

    [Fact]
    public void PlaceCountsRivalsOnLaterCheckpointsAndThoseAheadOnTheSame()
    {
        var player = Race();
        Hold(player, new Vector3(-7, 0, 20));
        // Rivals are turned to face +z before their places are compared.
        foreach (var r in Hud.carObjects) r.transform.rotation = Quaternion.identity;
        // The player stands at z 20 on checkpoint 1 and every rival is on checkpoint 0, so the
        // player is first.
        Places(0, 0, 0, 0, 0);
        Assert.Equal("1", Hud.playerpos_right.text);

        Hud.carObjects[0].transform.position = new Vector3(0, 0, 10);
        Hud.carObjects[1].transform.position = new Vector3(0, 0, 30);
        Hud.carObjects[2].transform.position = new Vector3(0, 0, 10);
        Hud.carObjects[4].transform.position = new Vector3(3, 0, 25);
        // Rival 0 is ahead by checkpoint (2). Rivals 1 and 4 share checkpoint 1 but are further
        // along z (30 and 25), and rivals 2 and 3 are behind. Three cars ahead puts the player
        // fourth.
        Places(2, 1, 1, 0, 1);
        Assert.Equal("4", Hud.playerpos_right.text);
        Assert.Equal("4", Hud.playerpos_left.text);
    }

    [Fact]
    public void RivalsDriveTheWaypointsAtTheirSpeedsTakeCheckpointsAndStopWhenThePlayerFinishes()
    {
        Race();
        var fast = Hud.carObjects[0];
        var other = Hud.carObjects[1];
        var slow = Hud.carObjects[4];
        // After 3 s the expected z is 25, plus the distance driven at the rival's speed (36 or
        // 20), less the length of an angled first leg whose offset is 3 or 9 across and 25 along.
        Host.Run(3);

        Assert.Equal(0, fast.transform.position.x, 3);
        float fastZ = 25 + 36 * 3 - (float)System.Math.Sqrt(9 + 625), slowZ = 25 + 20 * 3 - (float)System.Math.Sqrt(81 + 625);
        Assert.InRange(fast.transform.position.z, fastZ - 2, fastZ + 0.1f);
        Assert.InRange(slow.transform.position.z, slowZ - 1, slowZ + 0.1f);
        Assert.True(other.transform.position.z > slow.transform.position.z);
        // The fast rival has lined up on x 0 facing +z and passed its second checkpoint, while the
        // slow one is still on its first.
        Assert.Equal(1, fast.transform.forward.z, 3);
        Assert.Equal(2, fast.GetComponent<AI_Script>().checkPoint);
        Assert.Equal(1, slow.GetComponent<AI_Script>().checkPoint);

        // Setting AI_Script1.stopCarbool freezes rival 1 where it stands.
        AI_Script1.stopCarbool = true;
        var stopped = other.transform.position;
        Host.Run(1);
        Assert.Equal(stopped, other.transform.position);
    }

    [Fact]
    public void BoostClicksCycleTheCounterAndAddSpeedUnlessOnTheGround()
    {
        var player = Race();
        // Five seconds bring the car to its top speed of 30 before boosting.
        Host.Run(5);
        player.transform.position = new Vector3(-3, 0, 10);
        Application.platform = RuntimePlatform.WindowsEditor;
        // In the editor the right mouse button boosts; releasing it after one step counts as one
        // click.
        Host.SetMouseButton(1, true);
        Host.Step();
        Host.SetMouseButton(1, false);
        Assert.Equal(1, CarControl.switchCounter);
        Assert.False(CarControl.carBoost);
        Host.Run(1);
        // One second after the click the speed is about 38, roughly 8 above the top speed.
        Assert.InRange(player.rigidbody.velocity.z, 37, 39);

        // A second boost 2 s after the first lasts its own 3 s.
        Host.Run(1);
        Host.SetMouseButton(1, true);
        Host.Step();
        Host.SetMouseButton(1, false);
        // 2.5 s after the second click both boosts count, for about 45. One second later the
        // second boost's 3 s are over as well, and the speed is falling back.
        Host.Run(2.5f);
        Assert.InRange(player.rigidbody.velocity.z, 44.5f, 45.5f);
        Host.Run(1);
        Assert.InRange(player.rigidbody.velocity.z, 31, 44);

        // Two more clicks bring the counter back to 0, and with groundhit set a click no longer
        // counts.
        for (int i = 0; i < 2; i++)
        {
            Host.SetMouseButton(1, true);
            Host.Step();
            Host.SetMouseButton(1, false);
            Host.Step();
        }
        Assert.Equal(0, CarControl.switchCounter);
        CarControl.groundhit = true;
        Host.SetMouseButton(1, true);
        Host.Step();
        Assert.Equal(0, CarControl.switchCounter);
    }

    [Fact]
    public void TapsOnTheBoostCornerAndAPadPressBoostOnce()
    {
        Race();
        PlayerPrefs.SetString("tapControl", "True");
        // Only a touch that begins in the bottom-right corner counts. A moving touch there, and a
        // touch that begins at x 600, are ignored.
        Host.SetTouches(new Touch(new Vector2(1100, 50), TouchPhase.Moved));
        Host.Step();
        Assert.Equal(0, CarControl.switchCounter);
        Host.SetTouches(new Touch(new Vector2(1100, 50), TouchPhase.Began));
        Host.Step();
        Assert.Equal(1, CarControl.switchCounter);
        Host.SetTouches(new Touch(new Vector2(600, 50), TouchPhase.Began));
        Host.Step();
        Assert.Equal(1, CarControl.switchCounter);

        PlayerPrefs.SetString("tapControl", "False");
        PlayerPrefs.SetString("GamepadControl", "True");
        // In gamepad mode, holding button 0 over two steps adds a single click.
        Host.HoldButton("joystick button 0");
        Host.Step(2);
        Assert.Equal(2, CarControl.switchCounter);
    }

    [Fact]
    public void ANitroPickupCountsFlashesBoostsAndIsGone()
    {
        var player = Race();
        // The car starts 2 units short of the nitro pickup at half a lap and drives into it within
        // 0.2 s.
        player.transform.position = new Vector3(-7, 0, Levels.Lap / 2 - 2);
        Host.Run(0.2f);
        Assert.Equal(1, frictionEffect.nitoCount);
        Assert.Null(GameObject.Find("Nitro"));
        Assert.True(CarControl.nitroboost);
        Assert.Contains("sound: boostPickup", Host.Logged);
        var firework = player.GetComponent<frictionEffect>().fireworkEffect;
        Assert.True(firework.activeSelf);
        Assert.Equal(Levels.Lap / 2, firework.transform.position.z);
        // The GUI colour is dimmed to alpha 0.3 as a flash.
        Assert.Equal(0.3f, GUI.color.a);
        var camera = Camera.main.transform;
        // While the shake runs, the camera sits near its (0, 5, -11) offset behind the car but not
        // exactly on it. Pausing the shaker puts it exactly there.
        Assert.InRange((camera.position - player.transform.TransformPoint(new Vector3(0, 5, -11))).magnitude, 0.0001f, 0.2f);
        shakerJS.ispause = true;
        Host.Step();
        Assert.Equal(0, (camera.position - player.transform.TransformPoint(new Vector3(0, 5, -11))).magnitude, 3);
        shakerJS.ispause = false;
        // The firework is gone within a second. Within a further 2.2 s the boost ends and the GUI
        // colour is white again.
        Host.Run(0.8f);
        Assert.False(firework.activeSelf);
        Host.Run(2.2f);
        Assert.False(CarControl.nitroboost);
        Assert.Equal(Color.white, GUI.color);
    }

    [Fact]
    public void EscapePausesAndResumesSwitchCamerasStepsTheViewAndResetPutsTheCarOnItsCheckpoint()
    {
        var player = Race();
        var hud = Hud;
        var map = hud.MapCamera.GetComponent<SmoothFollowCSharp>();
        // Escape pauses by setting timeScale to 0.0001 rather than 0. It swaps the panels, sets
        // the static pause flags, mutes the listener, shows the pause camera and requests an ad,
        // and a second Escape undoes all of it.
        Host.Press(KeyCode.Escape);
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.True(hud.pausePanel.activeSelf);
        Assert.False(hud.gamePlayPanel.activeSelf);
        Assert.True(hud.gamestats_singlepause.activeSelf);
        Assert.True(CarMain.stopContols);
        Assert.True(shakerJS.ispause);
        Assert.True(map.ispause);
        Assert.True(hud.pauseCam.activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("ads: showUnityHeyzap", Host.Logged);

        Host.Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(hud.pausePanel.activeSelf);
        Assert.True(hud.gamePlayPanel.activeSelf);
        Assert.False(CarMain.stopContols || shakerJS.ispause || map.ispause);
        Assert.Equal(1, AudioListener.volume);

        // One camera switch sets the view to counter 2, 1.5 up and 4 behind the car in its local
        // space.
        Click("SwitchCamera", hud.switchCameras);
        var view = Camera.main.GetComponent<CameraControl>();
        Assert.Equal(2, view.counter);
        var offset = player.transform.InverseTransformPoint(view.transform.position);
        Assert.Equal(1.5f, offset.y, 1);
        Assert.Equal(-4, offset.z, 1);

        // After gates 1 and 2, Reset returns the car to gate 2 nearly at rest, even though it
        // stands past that gate at z 69.
        Enter(player, 1);
        Enter(player, 2);
        player.transform.position = new Vector3(-7, 0, 69);
        Click("Reset", hud.ResetButton);
        Assert.Equal(Gate(2).position.z, player.transform.position.z, 1);
        Assert.InRange(player.rigidbody.velocity.magnitude, 0, 0.2f);
    }

    [Fact]
    public void CheckpointsOnlyCountInOrderSoSkippingOneCannotFinish()
    {
        var player = Race();
        Hold(player, new Vector3(-7, 0, 20));
        var effects = player.GetComponent<frictionEffect>();
        // Gate 3 taken before gate 2 updates checkPoint but not check3. Once 2 is taken the later
        // gates still do not count, so the lap cannot finish.
        Enter(player, 1);
        Enter(player, 3);
        Assert.Equal(3, effects.checkPoint);
        Assert.False(effects.check3);
        foreach (var gate in new[] { 2, 4, 5, 6 }) Enter(player, gate);
        Assert.True(effects.check2);
        Assert.False(effects.check4 || effects.check5);
        Assert.False(effects.lapFinished);
        Assert.True(player.GetComponent<CarControl>().enabled);
        AI_Script.stopCarbool = true;
        // The last gate entered still counts for placing: a rival on checkpoint 6 and 10 units
        // further on puts the player second.
        var rival = Hud.carObjects[0];
        rival.GetComponent<AI_Script>().checkPoint = 6;
        rival.transform.position = player.transform.position + new Vector3(14, 0, 10);
        Host.Step(3);
        Assert.Equal("2", Hud.playerpos_right.text);
    }

    [Fact]
    public void FinishingStopsTheRaceRewardsThePlaceShowsTheResultAndGoesToTheAdScene()
    {
        var player = Race();
        var effects = player.GetComponent<frictionEffect>();
        // Left to itself, the car completes the lap within 20 s of simulated time.
        Assert.True(Host.RunUntil(() => effects.lapFinished, 20));
        Host.Step();
        int place = SimpleGUI.playerPosition;
        // The array is indexed by place: first pays 10000, each lower place 2000 less, fifth 2000
        // and sixth nothing. cashEarned starts unset here, so it ends equal to the payout.
        int[] payout = { 0, 10000, 8000, 6000, 4000, 2000, 0 };

        // Finishing stops every car, moves the camera to view 5, makes the player kinematic and
        // removes the hurdles.
        Assert.True(CarMain.stopContols);
        Assert.True(AI_Script.stopCarbool);
        Assert.Equal(5, Camera.main.GetComponent<CameraControl>().counter);
        Assert.False(player.GetComponent<CarControl>().enabled);
        Assert.True(player.rigidbody.isKinematic);
        Assert.Null(GameObject.Find("Hurdles"));
        Assert.Equal(place.ToString(), Hud.playerposText.transform.FindChild("pos").GetComponent<Text>().text);
        Assert.InRange(place, 1, 5);
        Assert.Equal(payout[place], PlayerPrefs.GetInt("cashEarned"));
        Assert.Equal(2, PlayerPrefs.GetInt("Mission"));
        Assert.Equal("True", PlayerPrefs.GetString("Level1Clear"));
        Assert.True(Hud.cashEffect.activeSelf);
        // The finished car is still carried forward more than 15 units in the next second.
        float z = player.transform.position.z;
        Host.Run(1);
        Assert.True(player.transform.position.z > z + 15);

        // Continue shows the result panel with the paid cash, and the AdScene loads within a
        // second.
        Click("Continue", Hud.showdailgueNow);
        Assert.True(Hud.levelClearPanel.activeSelf);
        Assert.True(Hud.gamestats.activeSelf);
        Assert.Equal("$" + payout[place], Hud.CashStat.text);
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "AdScene", 1));
    }

    [Theory]
    [InlineData(1, 5, true, 2000)]
    [InlineData(1, 6, false, 0)]
    [InlineData(2, 4, true, 4000)]
    [InlineData(2, 5, false, 2000)]
    [InlineData(3, 3, true, 6000)]
    [InlineData(3, 4, false, 4000)]
    [InlineData(4, 2, true, 8000)]
    [InlineData(4, 3, false, 6000)]
    [InlineData(4, 1, true, 10000)]
    public void EachMissionNeedsItsPlaceAndEitherWayPaysByThePlaceTable(int mission, int place, bool pass, int paid)
    {
        // Cash starts at 500 so the payout is checked as an addition.
        PlayerPrefs.SetInt("cashEarned", 500);
        var player = Race(mission: mission);
        Hold(player, new Vector3(-7, 0, 20));
        // Rivals before the wanted place go on checkpoint 6, ahead of the player, and the rest on
        // 0; place 4 gives 6, 6, 6, 0, 0.
        Places(Enumerable.Range(0, 5).Select(i => i < place - 1 ? 6 : 0).ToArray());
        // A pass needs fifth or better in mission 1, fourth in mission 2, third in mission 3 and
        // second in mission 4, and the table pays by place either way. A pass moves Mission on and
        // writes the level's Clear flag; a fail leaves both untouched.
        Hud.levelDialogue();

        Assert.Equal(500 + paid, PlayerPrefs.GetInt("cashEarned"));
        Assert.Equal(pass ? mission + 1 : mission, PlayerPrefs.GetInt("Mission"));
        Assert.Equal(pass ? "True" : "", PlayerPrefs.GetString("Level" + mission + "Clear"));
        Assert.Equal(pass, Hud.cashEffect.activeSelf);
        Assert.False(Hud.gamePlayPanel.activeSelf);
        // Calling the dialogue a second time pays nothing more.
        Hud.levelDialogue();
        Assert.Equal(500 + paid, PlayerPrefs.GetInt("cashEarned"));
    }

    [Fact]
    public void ResultButtonsRestartTheSameMissionGoToCarSelectionOrReloadTheTrack()
    {
        var player = Race();
        Hold(player, new Vector3(-7, 0, 20));
        Places(0, 0, 0, 0, 0);
        // Passing mission 1 has already moved Mission to 2. Restart takes it back to 1 and reloads
        // Track1 with its intro.
        Hud.levelDialogue();
        Assert.Equal(2, PlayerPrefs.GetInt("Mission"));
        Hud.Restart();
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
        Assert.Equal("Track1", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("AnimationCamera"));

        Host.Press(KeyCode.Space);
        // LoadNextLevel also brings up a track intro, and MainMenu goes to car selection.
        Hud.LoadNextLevel();
        Host.Step();
        Assert.NotNull(GameObject.Find("AnimationCamera"));
        Host.Press(KeyCode.Space);
        Hud.MainMenu();
        Host.Step();
        Assert.Equal("CarSelection", Application.loadedLevelName);
    }

    [Fact]
    public void MissionFiveEndsInGameOverWhenTheCarFinishesHurt()
    {
        var player = Race(mission: 5);
        Hold(player, new Vector3(-7, 0, 20));
        var rival = Hud.carObjects[0];
        AI_Script.stopCarbool = true;
        // A stopped rival placed 1 unit ahead hits the player and brings its health to 90.
        rival.transform.position = new Vector3(-7, 0, 21);
        Host.Step();
        Assert.Equal(90, player.GetComponent<CarControl>().currentHealth);
        rival.transform.position = new Vector3(20, 0, 0);
        foreach (var gate in new[] { 1, 2, 3, 4, 5, 6 }) Enter(player, gate);

        // Finishing mission 5 with lost health is a game over: time and sound stop, the fail panel
        // shows, and the AdScene loads between 0.9 s and 1.1 s later.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Hud.levelFailPanel.activeSelf);
        Assert.True(Hud.playerposText.activeSelf);
        Host.Run(0.9f);
        Assert.Equal("Track1", Application.loadedLevelName);
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "AdScene", 0.2f));
    }

    [Fact]
    public void AnUnhurtCarFinishesMissionFiveWithoutGameOver()
    {
        var player = Race(mission: 5);
        Hold(player, new Vector3(-7, 0, 20));
        // At full health the same route finishes normally.
        foreach (var gate in new[] { 1, 2, 3, 4, 5, 6 }) Enter(player, gate);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Hud.levelFailPanel.activeSelf);
    }

    [Theory]
    [InlineData(0, "orgfriction", 0.8f)]
    [InlineData(1, "explosion", 0.15f)]
    [InlineData(2, "friction", 0.15f)]
    [InlineData(3, null, 1f)]
    public void ARivalJustAheadShowsTheEffectOfTheStyleAndSoundsOnceAWhile(int style, string effect, float lasts)
    {
        var player = Race();
        Hold(player, new Vector3(-7, 0, 20));
        AI_Script.stopCarbool = true;
        var rival = Hud.carObjects[0];
        rival.transform.position = new Vector3(-7, 0, 25);
        // switchfriction picks the style: 0 shows orgfriction, 1 explosion, 2 friction and 3
        // nothing. lasts is how long the collision sound must stay a single play.
        CarMain.switchfriction = style;
        Host.Step();

        foreach (var name in Effects)
            Assert.Equal(name == effect, Effect(player, name).activeSelf);
        // The rival stopped 5 units ahead counts as a hit, and the effect appears at z 23, between
        // the two cars.
        if (effect != null) Assert.Equal(23, Effect(player, effect).transform.position.z, 1);
        Assert.True(rival.transform.GetChild(0).animation.IsPlaying("opponentCar1Anim1"));
        // The collision sound plays once and not again for lasts - 0.05 s. Once the rival is moved
        // away, every effect is off within 0.2 s.
        Assert.Single(Host.Logged, l => l.StartsWith("sound: collision"));
        Host.Run(lasts - 0.05f);
        Assert.Single(Host.Logged, l => l.StartsWith("sound: collision"));
        rival.transform.position = new Vector3(20, 0, 0);
        Host.Run(0.2f);
        Assert.All(Effects, name => Assert.False(Effect(player, name).activeSelf));
    }

    [Theory]
    [InlineData(1, 10, "orgfriction1")]
    [InlineData(3, 10, "friction1")]
    [InlineData(1, -10, "orgfriction2")]
    [InlineData(3, -10, "friction2")]
    public void AWallBesideTheCarShowsSideSparksAndStopsTheShakeUntilClear(int style, float x, string effect)
    {
        var player = Race();
        var control = player.GetComponent<CarControl>();
        // A wall at x 10 lights the sparks ending in 1 and one at x -10 those ending in 2; style 1
        // uses the org set and style 3 the plain one.
        CarMain.switchfriction = style;
        Hold(player, new Vector3(x, 0, 40));
        Host.Step();
        var sparks = Effect(player, effect);
        Assert.True(sparks.activeSelf);
        // Scraping also sets stopShake, and back in the lane both clear within two steps.
        Assert.True(control.stopShake);

        player.transform.position = new Vector3(-7, 0, 40);
        Host.Step(2);
        Assert.False(sparks.activeSelf);
        Assert.False(control.stopShake);
    }

    [Fact]
    public void AFrontWallStopsTheSpinAboveFiveAndWrecksFromTenAsAFenceDoesFromEight()
    {
        var player = Race();
        var effects = player.GetComponent<frictionEffect>();
        // Facing -x into the wall at x -9, a speed of 4 leaves the spin alone, while 6 stops it
        // without a wreck.
        Hold(player, new Vector3(-9, 0, 40), -90);
        player.rigidbody.angularVelocity = new Vector3(0, 1, 0);
        player.rigidbody.velocity = new Vector3(-4, 0, 0);
        Host.Step();
        Assert.Equal(1, player.rigidbody.angularVelocity.y);
        Hold(player, new Vector3(-9, 0, 40), -90);
        player.rigidbody.velocity = new Vector3(-6, 0, 0);
        Host.Step();
        Assert.Equal(0, player.rigidbody.angularVelocity.y);
        Assert.False(effects.wreck);

        // The fence near half a lap wrecks at 8 but not at 7. The car is moved away between the
        // two hits, so the second contact is a new one.
        Hold(player, new Vector3(9, 0, Levels.Lap / 2 - 2));
        player.rigidbody.velocity = new Vector3(0, 0, 7);
        Host.Step();
        Assert.False(effects.wreck);
        Hold(player, new Vector3(-7, 0, 40));
        Host.Step();
        Hold(player, new Vector3(9, 0, Levels.Lap / 2 - 2));
        player.rigidbody.velocity = new Vector3(0, 0, 8);
        Host.Step();
        Assert.True(effects.wreck);
    }

    [Fact]
    public void AWreckSlowsTimeThenResetsTheCarWithABlinkAndGivesBackCameraAndSound()
    {
        var player = Race();
        var effects = player.GetComponent<frictionEffect>();
        var view = Camera.main.GetComponent<CameraControl>();
        // A nitro boost is started first to show that the wreck cancels it.
        player.GetComponent<CarControl>().nitroBoost();
        Hold(player, new Vector3(-9, 0, 40), -90);
        player.rigidbody.velocity = new Vector3(-12, 0, 0);
        Host.Step();

        // A hit at 12 wrecks: time slows to 0.2, the glass shows, engine audio stops, the camera
        // goes into slow motion and the breaking sound plays.
        Assert.True(effects.wreck);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(effects.glassBreak.activeSelf);
        Assert.False(effects.carAudio.activeSelf);
        Assert.False(CarControl.nitroboost);
        Assert.True(view.slowMotion);
        Assert.Contains("sound: windshieldBreak", Host.Logged);
        player.rigidbody.velocity = Vector3.zero;

        // Within 3 s time is back to 1 and the car sits on gate 1 with view 1. The body then
        // blinks off, on, off and on, slow motion ends during the blink, and engine audio returns
        // within 0.45 s after that.
        Assert.True(Host.RunUntil(() => Time.timeScale == 1, 3));
        Assert.False(effects.wreck || effects.glassBreak.activeSelf);
        Assert.Equal(1, view.counter);
        Assert.Equal(Gate(1).position, player.transform.position);
        Assert.False(Shown(player, "Body_4"));
        Assert.True(Host.RunUntil(() => Shown(player, "Body_4"), 0.25f));
        Assert.True(Host.RunUntil(() => !Shown(player, "Body_4"), 0.25f));
        Assert.True(view.slowMotion);
        Assert.True(Host.RunUntil(() => !view.slowMotion, 0.15f));
        Assert.True(Host.RunUntil(() => Shown(player, "Body_4"), 0.15f));
        Assert.False(effects.carAudio.activeSelf);
        Assert.True(Host.RunUntil(() => effects.carAudio.activeSelf, 0.45f));
    }

    [Fact]
    public void ARolledCarThatStopsIsResetAndAStillCarUnderTiltAfterASecond()
    {
        var player = Race();
        // After 5 s since load, a stopped car turned upside down is reset to gate 1 upright,
        // starting hidden for the blink.
        Assert.True(Host.RunUntil(() => Time.timeSinceLevelLoad > 5, 3));
        Hold(player, new Vector3(-7, 0, 40));
        player.transform.rotation = Quaternion.Euler(0, 0, 180);
        Host.Step();
        Assert.Equal(Gate(1).position, player.transform.position);
        Assert.Equal(0, player.transform.eulerAngles.z);
        Assert.False(Shown(player, "Glass_4"));

        Host.Run(1);
        Hold(player, new Vector3(-7, 0, 40));
        // Held still from 10 s on, the car is reset between 0.9 s and 1.1 s later.
        Assert.True(Host.RunUntil(() => Time.timeSinceLevelLoad > 10, 5));
        Host.Run(0.9f);
        Assert.Equal(40, player.transform.position.z);
        Host.Run(0.2f);
        Assert.Equal(Gate(1).position, player.transform.position);
    }

    [Fact]
    public void FencesShowOnlyWhileOneIsAheadWithinTwentyFiveUnits()
    {
        var player = Race();
        var fence = GameObject.Find("Fence").GetComponent<MeshRenderer>();
        Assert.False(fence.enabled);
        // The fence near half a lap shows from 20 units before it but not from 30.
        Hold(player, new Vector3(9, 0, Levels.Lap / 2 - 20));
        Host.Step();
        Assert.True(fence.enabled);
        Hold(player, new Vector3(9, 0, Levels.Lap / 2 - 30));
        Host.Step();
        Assert.False(fence.enabled);
    }

    [Fact]
    public void RampTakesSteeringAwayUntilLandingAndWrongWayAndCrowdTriggersAct()
    {
        var player = Race();
        var sound = player.GetComponent<CarSound>();
        // Crossing the ramp at two thirds of a lap at speed 20 starts the jump. Tilt steering is
        // switched off, the speed gains 0.1 and the engine pitch is 2 on the next step; landing
        // within 2 s turns tilt back on.
        Hold(player, new Vector3(-7, 0, Levels.Lap * 2 / 3 - 4));
        player.rigidbody.velocity = new Vector3(0, 0, 20);
        Assert.True(Host.RunUntil(() => sound.rampjump, 1));
        Assert.False(CarMain.tilt);
        Assert.Equal(20.1f, player.rigidbody.velocity.z, 2);
        Host.Step();
        Assert.Equal(2, player.transform.FindChild("Audio").audio.pitch);
        Assert.True(Host.RunUntil(() => !sound.rampjump, 2));
        Assert.True(CarMain.tilt);

        // The trigger at 0.3 lap sets waypointtrig to 1 and currentCheckpoint to 2. The crowd
        // sound is enabled only near the end of the lap.
        Hold(player, new Vector3(-7, 0, Levels.Lap * 0.3f - 1));
        Host.Step();
        Assert.Equal(1, SimpleGUI.waypointtrig);
        Assert.Equal(2, CarMain.currentCheckpoint);
        var crowd = GameObject.Find("CrowdCheers").GetComponent<AudioSource>();
        Assert.False(crowd.enabled);
        Hold(player, new Vector3(-7, 0, Levels.Lap - 21));
        Host.Step();
        Assert.True(crowd.enabled);
    }

    [Fact]
    public void LapsCountAtTheFirstCheckpointAndOnlyTheExpectedCheckpointAdvances()
    {
        var player = Race();
        // Lap 1 and checkpoint 1 are set at the start. Gate 3 taken out of order leaves the
        // checkpoint at 1, and gate 2 advances it.
        Host.Run(1);
        Assert.Equal(1, CarMain.currentLap);
        Assert.Equal(1, CarMain.currentCheckpoint);
        Hold(player, new Vector3(-7, 0, 20));
        Enter(player, 3);
        Assert.Equal(1, CarMain.currentCheckpoint);
        Enter(player, 2);
        Assert.Equal(2, CarMain.currentCheckpoint);

        // After gate 6 the checkpoint wraps to 0, and gate 1 then starts lap 2 on checkpoint 1.
        CarMain.currentCheckpoint = 5;
        Enter(player, 6);
        Assert.Equal(0, CarMain.currentCheckpoint);
        Enter(player, 1);
        Assert.Equal(2, CarMain.currentLap);
        Assert.Equal(1, CarMain.currentCheckpoint);
    }

    [Fact]
    public void KeyboardInTheEditorNavigatesPauseAndConfirmsWithE()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        Race();
        var events = GUIEvents.instance;
        Assert.Equal(750, Camera.main.farClipPlane);
        // Pause opens with item 0 highlighted. Item 2 resumes the race, and item 0 restarts it
        // into the intro.
        Host.Press(KeyCode.Escape);
        Assert.True(Interactable(events.pauseItems[0]));
        Axis(1);
        Axis(1);
        Assert.True(Interactable(events.pauseItems[2]));
        Assert.False(Interactable(events.pauseItems[0]));
        Host.Press(KeyCode.E);
        Assert.False(Hud.pausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Host.Press(KeyCode.Escape);
        Assert.True(Interactable(events.pauseItems[0]));
        Host.Press(KeyCode.E);
        Host.Step();
        Assert.NotNull(GameObject.Find("AnimationCamera"));
    }

    [Fact]
    public void APadNavigatesOnlyInGamepadModeAndTouchGetsEveryButtonWithoutOne()
    {
        Host.SetJoysticks("pad");
        Race();
        var events = GUIEvents.instance;
        // A pad connected at load is detected. Axis -1 moves the pause highlight from item 0 to
        // item 2, and the game complete items stay off while only the pause menu is open.
        Assert.True(SimpleGUI.gamepadConnected);
        Hud.pause();
        Host.Step();
        Axis(-1);
        Assert.True(Interactable(events.pauseItems[2]));
        Assert.False(Interactable(events.gameCompleteItems[1]));

        // After GamePadOff, button 0 does nothing and every pause item is interactable. Turning TV
        // and pad mode on lets three downward moves and button 0 resume the race.
        events.GamePadOff();
        Host.PressButton("joystick button 0");
        Assert.True(Hud.pausePanel.activeSelf);
        Assert.All(events.pauseItems, b => Assert.True(Interactable(b)));
        events.AdnroidTVOn();
        events.GamePadOn();
        for (int i = 0; i < 3; i++) Axis(1);
        Host.PressButton("joystick button 0");
        Assert.False(Hud.pausePanel.activeSelf);

        // Without a pad, every pause, game over and game complete button is interactable.
        Host.SetJoysticks();
        Host.Step();
        Assert.All(events.pauseItems.Concat(events.gameOverItems).Concat(events.gameCompleteItems), b => Assert.True(Interactable(b)));
    }
}
