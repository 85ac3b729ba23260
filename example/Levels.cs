// The engine host's part: the six levels in build order, each with a builder that makes just the objects
// that level's scripts look up or have wired. There is no art: meshes, sprites, clips and sounds are
// blank placeholders that carry only a name.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every level's scene in code. Each builder creates named objects with the components the
/// scripts read, then hands them to those scripts' fields. Names matter as much as references,
/// because some objects are reached later by name or by child path.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Host.AddLevel takes a name and a builder. The three tracks share RaceLevel, which tells them
    /// apart by Application.loadedLevelName, so these names must match the strings that RaceLevel
    /// compares. AdScene gets an empty builder, so loading it creates no objects at all.
    /// </summary>
    public static void Register()
    {
        Host.AddLevel("MainMenu", MainMenuLevel);
        Host.AddLevel("CarSelection", CarSelectionLevel);
        Host.AddLevel("Track1", RaceLevel);
        Host.AddLevel("Track2", RaceLevel);
        Host.AddLevel("Track3", RaceLevel);
        Host.AddLevel("AdScene", () => { });
    }

    /// <summary>
    /// With active false the object is hidden from GameObject.Find until some script activates it.
    /// Several scripts and Program rely on that, for example by waiting for a hidden button to turn
    /// on.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        // The active flag is applied after parenting. An inactive child stays inactive even under
        // an active parent.
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The Image is added beside the Button so the button has a graphic on the same object. Callers
    /// read that Image back with GetComponent&lt;Image&gt;() for the tap, tilt, gamepad and level
    /// buttons.
    /// </summary>
    static GameObject Button(string name, GameObject parent, bool active = true)
    {
        var g = Make(name, parent, active);
        g.AddComponent<Image>();
        g.AddComponent<Button>();
        return g;
    }

    static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();
    static Image Picture(string name, GameObject parent) => Make(name, parent).AddComponent<Image>();
    /// <summary>
    /// Art and Sound make assets that carry only a name. Scripts that swap sprites or play clips
    /// still get distinct objects.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };

    /// <summary>
    /// One Animation gets a blank clip per name, stored under that same name, so a script that
    /// plays a clip by name finds it. Clips returns the GameObject rather than the Animation, so it
    /// can wrap Make or Button inline.
    /// </summary>
    static GameObject Clips(GameObject g, params string[] names)
    {
        var animation = g.AddComponent<Animation>();
        foreach (var n in names) animation.AddClip(new AnimationClip { name = n }, n);
        return g;
    }

    /// <summary>
    /// With trigger true the box reports overlaps without blocking; that form is used for
    /// checkpoints and markers. With false it is solid, as for walls and car bodies. The size is
    /// local and centred on the object unless the caller moves center.
    /// </summary>
    static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static GameObject MakeCamera(string name, bool main, bool active = true)
    {
        var g = Make(name, null, active);
        // The MainCamera tag is what Camera.main searches for. RaceLevel tags all four player
        // cameras this way but creates them inactive, so a camera is only a candidate once
        // something turns it on.
        if (main) g.tag = "MainCamera";
        g.AddComponent<Camera>();
        return g;
    }

    /// <summary>
    /// Each point becomes a child named by the path name plus its index, placed at that world
    /// position, in argument order. For example, Path("Path2", (0,0,60), (0,0,-30)) makes children
    /// "Path2 0" and "Path2 1". ToArray forces the lazy Select, so the children exist before the
    /// method returns.
    /// </summary>
    static PathManager Path(string name, params Vector3[] points)
    {
        var path = Make(name).AddComponent<PathManager>();
        path.waypoints = points.Select((p, i) =>
        {
            var w = Make(name + " " + i, path.gameObject);
            w.transform.position = p;
            return w.transform;
        }).ToArray();
        return path;
    }

    // ------------------------------------------------------------------ MainMenu

    static void MainMenuLevel()
    {
        var camera = MakeCamera("Main Camera", true);
        var canvas = Make("Canvas");
        var panel = Make("MenuPanel", canvas);
        // Only MenuPanel starts visible. The settings, quit, ad, cash store, splash and progress
        // bar objects all start hidden.
        var settings = Make("SettingPanel", canvas, false);
        var quit = Make("QuitPanel", canvas, false);

        var menu = Make("MainMenu");
        // The MainMenu object carries its own AudioSource, beside the buttonClick clip assigned
        // below.
        menu.AddComponent<AudioSource>();
        var mm = menu.AddComponent<MainMenu>();
        mm.menuPanel = panel;
        mm.settingPanel = settings;
        mm.quitPanel = quit;
        mm.AdPanel = Make("AdPanel", canvas, false);
        mm.cashStorePanel = Make("CashStorePanel", canvas, false);
        mm.splashScreen = Make("SplashScreen", canvas, false);
        mm.progress_bar = Make("ProgressBar", canvas, false);
        // The fill image and the percent label sit under the hidden progress bar, so they appear
        // only when that bar is activated.
        mm.progressbar = Picture("Fill", mm.progress_bar);
        mm.progress = Label("Percent", mm.progress_bar);
        mm.scoreText = Label("Cash", panel);
        mm.socialMediaParent = Make("SocialMedia", panel).transform;
        mm.mail_btn_click = Button("MailLit", panel);
        mm.mail_button_simple = Button("Mail", panel);
        mm.buttonClick = Sound("buttonClick");
        // Play and Settings are kept as locals because GUIEvents lists them as the main menu
        // items. The buttons made in the loop exist only so that lookups by name find them.
        var play = Button("Play", panel);
        var setting = Button("Settings", panel);
        foreach (var name in new[] { "CashStore", "Facebook", "MoreGames", "Share", "Download", "OtherGame1", "OtherGame2" })
            Button(name, panel);
        Button("CloseCashStore", mm.cashStorePanel);
        Button("CloseAd", mm.AdPanel);

        // The music and sound buttons each get a hidden child named "Off" and a separate hidden
        // off button. Program clicks "Music" and "Sound" twice each by name, so those names must
        // belong to buttons that are active.
        mm.musicOnbtn = Button("Music", settings);
        Make("Off", mm.musicOnbtn, false);
        mm.musicOffbtn = Button("MusicOff", settings, false);
        mm.soundOnbtn = Button("Sound", settings);
        Make("Off", mm.soundOnbtn, false);
        mm.soundOffbtn = Button("SoundOff", settings, false);
        var close = Button("CloseSettings", settings);
        var tap = Button("Tap", settings);
        var tilt = Button("Tilt", settings);
        var gamepad = Button("Gamepad", settings);
        var joystick = Button("JoyStick", settings);
        // MainMenu gets the Images of the tap and tilt buttons plus pressed and unpressed sprites
        // for each, so it can swap the button art.
        mm.tapbtn = tap.GetComponent<Image>();
        mm.tiltbtn = tilt.GetComponent<Image>();
        mm.tappressed = Art("tappressed");
        mm.tapunpressed = Art("tapunpressed");
        mm.tiltpressed = Art("tiltpressed");
        mm.tiltunpressed = Art("tiltunpressed");
        mm.gamepad_status = Label("GamepadStatus", settings);
        var no = Button("No", quit);
        var yes = Button("Yes", quit);

        var events = Make("GUIEvents").AddComponent<GUIEvents>();
        // This level has a single camera. SettingsItems lists the music and sound "on" buttons,
        // not their off twins.
        events.cams = new[] { camera.GetComponent<Camera>() };
        events.MainMenuPanel = panel;
        events.MainMenuItems = new[] { play, setting };
        events.Settings = settings;
        events.SettingsItems = new[] { mm.musicOnbtn, mm.soundOnbtn, close, gamepad, joystick };
        events.Quit = quit;
        events.QuitItems = new[] { no, yes };
        events.tapbtn = tap;
        events.tiltbtn = tilt;
        events.JoyStick = joystick.GetComponent<Button>();
        events.Mobile = tap.GetComponent<Button>();

        // The applovinID component gets its own object and no wiring.
        Make("AppLovinListener").AddComponent<applovinID>();
    }

    // ------------------------------------------------------------------ CarSelection

    static void CarSelectionLevel()
    {
        var camera = MakeCamera("Main Camera", true);
        camera.AddComponent<AudioSource>();
        // The camera stands near the showroom's stop trigger at the origin.
        camera.transform.position = new Vector3(6, 2, -6);
        var canvas = Make("Canvas");
        var carPanel = Make("CarSelectionPanel", canvas);
        var shop = Make("CarShop", canvas);
        // The car panel and the shop start visible. The track and level panels start hidden.
        var env = Make("EnvPanel", canvas, false);
        var levels = Make("LevelPanel", canvas, false);

        var selection = Make("CarSelection");
        selection.AddComponent<AudioSource>();
        var cs = selection.AddComponent<CarSelection>();
        cs.carSelectionPanel = carPanel;
        cs.carShop = shop;
        cs.envPanel = env;
        cs.levelPanel = levels;
        cs.carCam = camera;
        cs.buttonClick = Sound("buttonClick");
        cs.levels_slideSound = Sound("levels_slide");
        cs.yellow_pointer = Art("yellow_pointer");
        cs.white_pointer = Art("white_pointer");
        cs.gamepadpressed = Art("gamepadpressed");
        cs.gamepadunpressed = Art("gamepadunpressed");
        cs.tiltpressed = Art("tiltpressed");
        cs.tiltunpressed = Art("tiltunpressed");

        // The showroom: each car's root rides path1 in, slows on the break boxes and stops on "stop".
        cs.path1 = Path("Path1", new Vector3(0, 0, -30), new Vector3(0, 0, 0), new Vector3(0, 0, 60));
        // path2 runs back from z 60 to z -30, the opposite way to path1.
        cs.path2 = Path("Path2", new Vector3(0, 0, 60), new Vector3(0, 0, -30));
        // On path1's run from z -30, a car meets the two break triggers at z -16 and z -9 before
        // the stop at z 0. stop2 sits off that line, at x 40. All four are 6 wide across x.
        Box(Make("break"), new Vector3(6, 3, 1), true).transform.position = new Vector3(0, 0, -16);
        Box(Make("break"), new Vector3(6, 3, 1), true).transform.position = new Vector3(0, 0, -9);
        Box(Make("stop"), new Vector3(6, 3, 1), true).transform.position = new Vector3(0, 0, 0);
        Box(Make("stop2"), new Vector3(6, 3, 1), true).transform.position = new Vector3(40, 0, 0);
        // The five cars are built in the order Orange, Blue, Mclaren, White, Yellow. The index
        // sets the root spacing, with x at 20, 26, 32, 38 and 44 and z at -30. Only index 0 starts
        // with its prefab visible.
        var cars = new[] { "Orange", "Blue", "Mclaren", "White", "Yellow" }.Select((name, i) =>
        {
            var root = Make(name + "Car");
            root.transform.position = new Vector3(20 + 6 * i, 0, -30);
            root.AddComponent<hoMove>();
            // The kinematic Rigidbody lets the car move by script while its solid box still raises
            // trigger events with the break and stop boxes.
            root.AddComponent<Rigidbody>().isKinematic = true;
            Box(root, new Vector3(2, 1.5f, 4), false).center = new Vector3(0, 0.75f, 0);
            // Rotatewheels sits on the root, but the wheels, the smoke and the "break 1" clip live
            // on the prefab child. The cs car fields receive the prefab, not the root.
            var car = Clips(Make("prefab", root, i == 0), "break 1");
            var wheels = root.AddComponent<Rotatewheels>();
            wheels.WheeLF = Make("WheelFL", car);
            wheels.WheelFR = Make("WheelFR", car);
            wheels.WheelRL = Make("WheelRL", car);
            wheels.WheelRR = Make("WheelRR", car);
            wheels.smokeEffect = Make("Smoke", car, false);
            return car;
        }).ToArray();
        cs.orangeCar = cars[0];
        cs.blueCar = cars[1];
        cs.mclarenCar = cars[2];
        cs.whiteCar = cars[3];
        cs.yellowCar = cars[4];

        var specs = Enumerable.Range(1, 5).Select(i =>
        {
            // Only Car1Specs starts visible. Each spec panel gets Speed, Acceleration and Handling
            // children plus a Lock, which is active for cars 2 to 5 (i > 1).
            var s = Make("Car" + i + "Specs", shop, i == 1);
            foreach (var part in new[] { "Speed", "Acceleration", "Handling" }) Make(part, s);
            Make("Lock", s, i > 1);
            return s;
        }).ToArray();
        cs.car1specs = specs[0];
        cs.car2specs = specs[1];
        cs.car3specs = specs[2];
        cs.car4specs = specs[3];
        cs.car5specs = specs[4];
        cs.maxSpeed = Label("MaxSpeed", shop);
        cs.acceleration = Label("Acceleration", shop);
        cs.pricetag = Make("PriceTag", shop, false);
        cs.carPrice = Label("Price", cs.pricetag);
        cs.cash = Label("Cash", canvas);
        cs.cashTag_top = Make("CashTag", canvas);
        cs.nextbtn = Button("Next", shop);
        // Buy, NextCar and PreviousCar start hidden. Program treats next_carbtn turning active as
        // the sign that car 1 has arrived, so it must begin inactive.
        cs.buyBtn = Button("Buy", shop, false);
        cs.startBtn = Button("Start", shop);
        cs.next_carbtn = Button("NextCar", shop, false);
        cs.prev_carbtn = Button("PreviousCar", shop, false);
        cs.glowindicator = Make("Glow", shop);
        cs.pointer = Enumerable.Range(1, 5).Select(i => Picture("Pointer" + i, shop).gameObject).ToArray();
        cs.insufficientCashPanel = Make("InsufficientCash", canvas, false);
        cs.cashStorePanel = Make("CashStorePanel", canvas, false);
        Button("CashStore", canvas);
        Button("Back", canvas);

        // The chained assignment stores the panel in cs and keeps it locally as the parent for the
        // mode buttons.
        var modes = cs.modeSelectPanel = Make("ModeSelectPanel", canvas, false);
        cs.tiltbtn = Button("Tilt", modes).GetComponent<Image>();
        cs.gamepad = Button("Gamepad", modes).GetComponent<Image>();
        Button("Continue", modes);
        cs.gamepadpanel = Make("GamepadHelp", canvas, false);
        Button("HelpContinue", cs.gamepadpanel);

        // Track selection: three slides and their pointers.
        cs.tracks = Enumerable.Range(1, 3).Select(i => Clips(Make("Track" + i, env, i == 1), "track1_slideAnim", "track2slideanim1", "track1_slideAnim2", "track2slideanim2")).ToArray();
        cs.trackPointers = Enumerable.Range(1, 3).Select(i => Picture("TrackPointer" + i, env).gameObject).ToArray();
        cs.next_trackbtn = Button("NextTrack", env);
        cs.previous_trackbtn = Button("PreviousTrack", env, false);
        cs.pressAtext_track = Label("PressA", env);
        var selectTrack = Button("SelectTrack", env);

        // Level selection: five buttons on a slider, each with its own "taptocontinue" button as child 0.
        var slider = Clips(Make("LevelSlider", levels), "moveleft_LevelSlider", "moveright_LevelSlider");
        slider.AddComponent<SwipeLevels>();
        var clipNames = new[] { "level1_loadAnim", "level2_loadAnim", "level3loadAnim", "level4_loadAnim", "level5_loadAnim" };
        // Each level button gets its load clip, then a hidden "taptocontinue" button as its first
        // child. Program reaches that child with GetChild(0), so nothing may be parented to the
        // level button before it.
        var buttons = Enumerable.Range(0, 5).Select(i =>
        {
            var b = Clips(Button("Level" + (i + 1), slider), clipNames[i]);
            Button("taptocontinue", b, false);
            return b;
        }).ToArray();
        // Locks exist only for levels 2 to 5, so locks[0] is level 2. Each lock reuses its level's
        // clip name; for example i = 1 gives "Level2Lock" with "level2_loadAnim".
        var locks = Enumerable.Range(1, 4).Select(i => Clips(Make("Level" + (i + 1) + "Lock", slider, false), clipNames[i])).ToArray();
        cs.level1objc = buttons[0];
        cs.level2objc = buttons[1];
        cs.level3objc = buttons[2];
        cs.level4objc = buttons[3];
        cs.level5objc = buttons[4];
        cs.level2objc_Lock = locks[0];
        cs.level3objc_Lock = locks[1];
        cs.level4objc_Lock = locks[2];
        cs.level5objc_Lock = locks[3];
        // The colour images follow button order, Level1 to Level5.
        cs.levelbtn_colors = buttons.Select(b => b.GetComponent<Image>()).ToArray();
        cs.level2Poitner = Picture("Level2Pointer", levels);
        cs.level3Poitner = Picture("Level3Pointer", levels);
        cs.level4Poitner = Picture("Level4Pointer", levels);
        cs.level5Poitner = Picture("Level5Pointer", levels);
        cs.pressAtext_level = Label("PressA", levels);
        cs.InsertPanel = Make("InsertPanel", canvas, false);
        // The progress bar is active inside the hidden InsertPanel, so it shows as soon as the
        // panel does. Program waits for its percent text to become non-empty.
        cs.progress_bar = Make("ProgressBar", cs.InsertPanel);
        cs.progressbar = Picture("Fill", cs.progress_bar);
        cs.progress = Label("Percent", cs.progress_bar);

        var lights = Make("Flares").AddComponent<flares>();
        // The flares script receives its right and left objects, each carrying a LensFlare.
        lights.flarer = Make("FlareRight", lights.gameObject);
        lights.flarer.AddComponent<LensFlare>();
        lights.flarel = Make("FlareLeft", lights.gameObject);
        lights.flarel.AddComponent<LensFlare>();

        // In this level GUIEvents gets the shop, track and level panels, each with the items it
        // lists for that panel.
        var events = Make("GUIEvents").AddComponent<GUIEvents>();
        events.cams = new[] { camera.GetComponent<Camera>() };
        events.carshop = shop;
        events.carshopItems = new[] { cs.nextbtn };
        events.track1select = env;
        events.track1Items = new[] { selectTrack };
        events.level1select = levels;
        events.level1Items = buttons;
    }

    // ------------------------------------------------------------------ Track1, Track2, Track3

    // The parts frictionEffect's blink reaches on each car, by path from the player car.
    static readonly string[][] CarParts =
    {
        new[] { "prefab/Body_4", "prefab/Glass_4", "prefab/Matte_4", "prefab/Taillights_4", "prefab/Car_04_Interior", "prefab/wheel_FL/mesh",
            "prefab/Wheel_FR/mesh", "prefab/SportCoupe_SteeringWheel/mesh", "prefab/Wheel_RL/mesh", "prefab/Wheel_RR/mesh" },
        new[] { "prefab/Body_22", "Car_22_Interior/Car_22_Interior_D", "prefab/break_L", "prefab/break_R", "prefab/Glass_22", "prefab/Glass_light",
            "prefab/Matte_22", "prefab/Taillights_22", "prefab/front_Lwheel/mesh", "prefab/front_Rwheel/mesh", "prefab/GameObject/mesh",
            "prefab/back_Rwheel/mesh", "prefab/back_Lwheel/mesh" },
        new[] { "prefab/Body_23", "prefab/break_L", "prefab/break_R", "prefab/Glass_23", "prefab/Glass_light", "prefab/Matte_23", "prefab/Taillights_23",
            "prefab/Car_23_Interior/mesh", "prefab/wheelbackL/mesh", "prefab/wheelbackR/mesh", "prefab/wheelfrontL/mesh", "prefab/wheelfrontR/mesh",
            "prefab/steeringwheel/mesh" },
        new[] { "MC fbx/McLaren/polySurface2/polySurface4", "MC fbx/McLaren/polySurface1", "MC fbx/McLaren/polySurface2/polySurface3",
            "MC fbx/Front Glass", "MC fbx/Back Bumper01", "MC fbx/Back Light", "MC fbx/Frunt Right Light", "MC fbx/Frunt Bumper",
            "MC fbx/Back Bumper", "MC fbx/Number Plate", "WheelFL/rim", "WheelFL/rim/tyre", "WheelFR/rim", "WheelFR/rim/tyre",
            "WheelRL/rim", "WheelRL/rim/tyre", "WheelRR/rim", "WheelRR/rim/tyre" },
    };

    /// <summary>
    /// Part walks a slash-separated path from root. It reuses a child found by name with FindChild
    /// and creates missing ones with Make, so shared prefixes such as "prefab" are built once. For
    /// example, "prefab/wheel_FL/mesh" on a fresh player creates prefab, then wheel_FL, then mesh.
    /// </summary>
    static GameObject Part(GameObject root, string path)
    {
        var g = root;
        foreach (var name in path.Split('/'))
        {
            var child = g.transform.FindChild(name);
            g = child != null ? child.gameObject : Make(name, g);
        }
        // The object at the end of the path gets a MeshRenderer if it has none, so every listed
        // part has a renderer.
        if (g.renderer == null) g.AddComponent<MeshRenderer>();
        return g;
    }

    // A straight track along +z: the start line is checkpoint 1 and the finish checkpoint 6.
    public const float Lap = 300;

    static void RaceLevel()
    {
        // The track is read from the loaded level name, so this builder must run after that name
        // is set. Track1 has its own clip list; other tracks build names from the lower-cased
        // track name, so "Track3" gives "track3CamAnim1" to "track3CamAnim4".
        string track = Application.loadedLevelName;
        string[] clips = track == "Track1"
            ? new[] { "camera3", "camera4", "camera5", "cameraAnim_mine1", "cameraAnim_mine2", "cameraAnim_mine3", "cameraAnim_mine4" }
            : Enumerable.Range(1, 4).Select(i => track.ToLower() + "CamAnim" + i).ToArray();

        // Each checkpoint's pose, in the player's lane, is where a reset puts the car; its trigger spans
        // the track a little ahead of that pose.
        var main = Make("Main").AddComponent<CarMain>();
        // Six gates are named "1" to "6" and placed at z (i-1)*300/5, which gives 0, 60, 120, 180,
        // 240 and 300. Each stands at x -7, the player's lane. The box centre offset of (7,1,3)
        // moves the 24-wide trigger to span x -5 to 19 and sit 3 ahead of the pose. Gate 6 falls
        // on Lap.
        main.checkPointArray = Enumerable.Range(1, 6).Select(i =>
        {
            var gate = Make(i.ToString());
            gate.tag = "Checkpoints";
            gate.transform.position = new Vector3(-7, 0, (i - 1) * Lap / 5);
            Box(gate, new Vector3(24, 4, 1), true).center = new Vector3(7, 1, 3);
            gate.AddComponent<Waypoints>();
            return gate.transform;
        }).ToArray();
        // Two solid walls on layer 8, tagged Terrain, stand at x -12 and x 12. Each is centred at
        // z 150 and 400 long, so it runs 50 past each end of the lap.
        foreach (var x in new[] { -12f, 12f })
        {
            var wall = Make("Wall");
            wall.tag = "Terrain";
            wall.layer = 8;
            wall.transform.position = new Vector3(x, 1, Lap / 2);
            Box(wall, new Vector3(1, 3, Lap + 100), false);
        }
        var hurdles = Make("Hurdles");
        // The fence shares the walls' layer. It stands at x 9 mid-lap, out of the player's lane,
        // under the hurdles object that frictionEffect receives.
        var fence = Make("Fence", hurdles);
        fence.tag = "fence";
        fence.layer = 8;
        fence.AddComponent<MeshRenderer>();
        fence.transform.position = new Vector3(9, 1, Lap / 2);
        Box(fence, new Vector3(4, 2, 1), false);
        // The Pickups parent starts inactive, so the nitro stays hidden until a script activates
        // the parent. Both cameraAnimate and faderScreen are given this parent.
        var pickups = Make("Pickups", null, false);
        var nitro = Make("Nitro", pickups);
        nitro.tag = "booster";
        nitro.transform.position = new Vector3(-7, 0.75f, Lap / 2);
        Box(nitro, new Vector3(2, 2, 2), true);
        // The ramp trigger sits in the player's lane at z 200, and the solid Ground-tagged landing
        // is centred 20 beyond it.
        var ramp = Make("rampenter");
        ramp.transform.position = new Vector3(-7, 0.75f, Lap * 2 / 3);
        Box(ramp, new Vector3(4, 2, 1), true);
        var landing = Make("Landing");
        landing.tag = "Ground";
        landing.transform.position = new Vector3(-7, 0, Lap * 2 / 3 + 20);
        Box(landing, new Vector3(4, 0.2f, 10), false);
        // The wrong-direction trigger sits at z 90, between gate "2" at z 60 and gate "3" at z
        // 120, and it shares gate 2's name.
        var wrongWay = Make("2");
        wrongWay.tag = "wrongdirection";
        wrongWay.transform.position = new Vector3(-7, 0.75f, Lap * 0.3f);
        Box(wrongWay, new Vector3(4, 2, 1), true);
        var crowd = Make("CrowdCheers");
        // The crowd trigger sits 20 before the finish with its AudioSource disabled. It is the
        // single entry in each car's crowdSounds.
        crowd.transform.position = new Vector3(-7, 0.75f, Lap - 20);
        crowd.AddComponent<AudioSource>().enabled = false;
        Box(crowd, new Vector3(4, 2, 1), true);
        var waypoints = Make("Waypoints");
        // Fourteen waypoints run along the centre line at z 25, 50 and so on up to 350, so the
        // last two lie past the finish at 300.
        var rivalPath = Enumerable.Range(1, 14).Select(i =>
        {
            var w = Make("Waypoint " + i, waypoints);
            w.transform.position = new Vector3(0, 0, i * 25);
            return w.transform;
        }).ToArray();
        // The finish path runs from z 320 to 360 in the player's lane. Each player car's hoMove
        // follows it.
        var finishPath = Path("FinishPath", new Vector3(-7, 0, Lap + 20), new Vector3(-7, 0, Lap + 60));

        // Rivals in carObjects order: kinds AI_Script1, AI_Script, AI_Script, AI_Script1, AI_Script1.
        float[] speeds = { 36, 33, 28, 25, 20 };
        // The rivals line up on the start line at x -3, 0, 3, 6 and 9, taking speeds 36 down to 20
        // by index. Indices 1 and 2 get AI_Script and the others get AI_Script1; both kinds go
        // into an AI_Script variable. Every AI starts disabled.
        var rivals = Enumerable.Range(0, 5).Select(i =>
        {
            var car = Make("Rival" + (i + 1));
            car.tag = "Opponent";
            car.layer = 9;
            car.transform.position = new Vector3(-3 + 3 * i, 0, 0);
            car.AddComponent<Rigidbody>().isKinematic = true;
            Box(car, new Vector3(2, 1.5f, 4), false).center = new Vector3(0, 0.75f, 0);
            Clips(Make("Body", car), "opponentCar1Anim1");
            AI_Script ai = i == 1 || i == 2 ? car.AddComponent<AI_Script>() : car.AddComponent<AI_Script1>();
            ai.speed = speeds[i];
            ai.enabled = false;
            return car;
        }).ToArray();
        // The split follows the component types: opponents holds the AI_Script cars and opponents1
        // the AI_Script1 cars. The GetComponent calls for allCars and allCars2 depend on this.
        var opponents = new[] { rivals[1], rivals[2] };
        var opponents1 = new[] { rivals[0], rivals[3], rivals[4] };

        // Effects the player car shows, shared by the four cars.
        GameObject Effect(string name) => Make(name, null, false);
        // The nine effects are made once, inactive and unparented, and all four frictionEffect
        // instances reference the same objects.
        var fx = new[] { "friction", "friction1", "friction2", "explosion", "orgfriction", "orgfriction1", "orgfriction2", "GlassBreak", "Firework" }.Select(Effect).ToArray();
        var hud = Make("GUI", null, false);
        var gui = hud.AddComponent<SimpleGUI>();
        var music = Make("Music");
        music.AddComponent<AudioSource>();

        // The four car roots; the player car sits at the child index cameraAnimate uses.
        var controls = new GameObject[4];
        var cameras = new GameObject[4];
        var cameraNames = new[] { "MainCameraOrange", "MainCameraBlue", "MainCameraYellow", "MainCameraMclaren" };
        // Control1 and Control2 get a Trailer. Control1 to Control3 hold the car in a "Player"
        // child, while Control4 is its own player. Every player is tagged playerControl at
        // (-7,0,0), starting at gate 1's pose.
        for (int c = 0; c < 4; c++)
        {
            var root = controls[c] = Make("Control" + (c + 1));
            GameObject player = root;
            if (c < 2) Make("Trailer", root);
            if (c < 3) player = Make("Player", root);
            player.tag = "playerControl";
            player.transform.position = new Vector3(-7, 0, 0);
            player.AddComponent<AudioSource>();
            var body = player.AddComponent<Rigidbody>();
            body.mass = 1000;
            Box(player, new Vector3(2, 1.5f, 4), false).center = new Vector3(0, 0.75f, 0);
            var audio = Make("Audio", player, false);
            audio.AddComponent<AudioSource>();
            // For the first three cars "prefab" is made here, so Part reuses it. The McLaren paths
            // in CarParts[3] hang directly off the root.
            if (c < 3) Make("prefab", player);
            foreach (var path in CarParts[c]) Part(player, path);
            // The camera names run Orange, Blue, Yellow, Mclaren, matching CarParts order by
            // index. Each camera starts inactive.
            var camera = cameras[c] = MakeCamera(cameraNames[c], true, false);
            var view = camera.AddComponent<CameraControl>();
            camera.AddComponent<shakerJS>();
            var control = player.AddComponent<CarControl>();
            // CarControl and the finish-path hoMove start disabled. Program waits for CarControl
            // to become enabled as the sign the lights are out.
            control.enabled = false;
            player.AddComponent<CarSound>();
            var mover = player.AddComponent<hoMove>();
            mover.pathContainer = finishPath;
            mover.speed = 20;
            mover.enabled = false;
            var effects = player.AddComponent<frictionEffect>();
            effects.collisionSound = Sound("collision");
            effects.roadcolSound = Sound("roadcol");
            effects.boostPickup = Sound("boostPickup");
            effects.windshieldBreak = Sound("windshieldBreak");
            effects.crowd_sound = Sound("crowd");
            effects.friction = fx[0];
            effects.friction1 = fx[1];
            effects.friction2 = fx[2];
            effects.explosion = fx[3];
            effects.orgfriction = fx[4];
            effects.orgfriction1 = fx[5];
            effects.orgfriction2 = fx[6];
            effects.glassBreak = fx[7];
            effects.fireworkEffect = fx[8];
            effects.carcontrolScript = control;
            effects.Simplegui_Script = gui;
            effects.carmain_Script = main;
            effects.Camcontrol_script = view;
            effects.hurdles = hurdles;
            effects.carAudio = audio;
            effects.crowdSounds = new[] { crowd };
        }
        var map = MakeCamera("MapCamera", false);
        map.AddComponent<SmoothFollowCSharp>();

        var skip = Button("Skip", null);
        var intro = Clips(MakeCamera("AnimationCamera", false), clips);
        var animate = intro.AddComponent<cameraAnimate>();
        var fade = Make("Fader", null, false);
        fade.AddComponent<GUITexture>().color = Color.clear;
        var fader = fade.AddComponent<faderScreen>();
        animate.fader = fade;
        // The chained assignment makes control1, fader.MainCamera and mainCam all refer to
        // Control1's root.
        animate.control1 = fader.MainCamera = animate.mainCam = controls[0];
        animate.control2 = controls[1];
        animate.control3 = controls[2];
        animate.control4 = controls[3];
        animate.mainCamorange = cameras[0];
        animate.mainCamblue = cameras[1];
        animate.mainCamyellow = cameras[2];
        animate.gui = fader.gui = hud;
        animate.pickups = fader.pickups = pickups;
        animate.skipbtn = fader.skipbtn = skip;
        animate.OpponentCars = fader.OpponentCars = opponents;
        animate.OpponentCars2 = fader.OpponentCars2 = opponents1;
        // These arrays are created empty, with null elements, and sized to the two AI_Script and
        // three AI_Script1 rivals.
        animate.AIScript = new AI_Script[2];
        animate.AIScript1 = new AI_Script1[3];
        fader.AIScript = new AI_Script[2];
        fader.AIScript1 = new AI_Script1[3];
        fader.cam = animate;

        // The race HUD.
        gui.bgMusic = music.transform;
        gui.control1 = controls[0];
        gui.control2 = controls[1];
        gui.control3 = controls[2];
        gui.control4 = controls[3];
        gui.mainCamorange = cameras[0];
        gui.mainCamblue = cameras[1];
        gui.mainCamyellow = cameras[2];
        gui.mainCam_mclaren = cameras[3];
        gui.MapCamera = map;
        gui.whiteColor_Player = new Material { name = "white" };
        // This lookup only works because CarParts[0] begins with "prefab/Body_4" and Part created
        // that chain. Without it, FindChild returns null and the next call throws.
        gui.player_bodyColorWhite = controls[0].transform.FindChild("Player").FindChild("prefab").FindChild("Body_4").gameObject;
        gui.waypoints = rivalPath;
        // allCars takes the AI_Script1 rivals and allCars2 the AI_Script ones. AIScript and
        // AIScript1 share those same arrays.
        gui.allCars = opponents1.Select(r => r.GetComponent<AI_Script1>()).ToArray();
        gui.allCars2 = opponents.Select(r => r.GetComponent<AI_Script>()).ToArray();
        gui.carObjects = rivals;
        gui.OpponentCars = opponents;
        gui.OpponentCars2 = opponents1;
        gui.AIScript = gui.allCars2;
        gui.AIScript1 = gui.allCars;
        gui.greenLight = Art("greenLight");
        gui.color_bluetooth = Art("bluetooth");
        gui.bluetoothTex = Picture("Bluetooth", hud);
        var play = gui.gamePlayPanel = Make("GamePlayPanel", hud, false);
        Button("Pause", play);
        Button("SwitchCamera", play);
        Button("Reset", play);
        gui.needleSprite = Make("Needle", play);
        gui.pausePanel = Make("PausePanel", hud, false);
        var pauseItems = new[] { Button("Restart", gui.pausePanel), Button("MainMenu", gui.pausePanel), Button("Resume", gui.pausePanel) };
        gui.levelClearPanel = Make("LevelClearPanel", hud, false);
        var clearItems = new[] { Button("Restart", gui.levelClearPanel), Button("MainMenu", gui.levelClearPanel), Button("NextLevel", gui.levelClearPanel) };
        gui.levelFailPanel = Make("LevelFailPanel", hud, false);
        var failItems = new[] { Button("Restart", gui.levelFailPanel), Button("MainMenu", gui.levelFailPanel) };
        gui.lapComplete = Make("LapComplete", hud, false);
        gui.playerposText = Make("PlayerPosition", hud, false);
        Label("pos", gui.playerposText);
        Button("Continue", gui.playerposText);
        gui.cashEffect = Make("CashEffect", hud, false);
        gui.pauseCam = MakeCamera("PauseCamera", false, false);
        gui.trafficLights = new[] { Clips(Make("TrafficLight1", hud, false), "signallightsUp"), Clips(Make("TrafficLight2", hud, false), "signallightsUp1") };
        // The red lights alternate between the two traffic lights: 1, 3 and 5 go under
        // TrafficLight1, and 2, 4 and 6 under TrafficLight2. All of them then start hidden.
        gui.redLights = Enumerable.Range(1, 6).Select(i => Picture("RedLight" + i, gui.trafficLights[(i - 1) % 2]).gameObject).ToArray();
        foreach (var light in gui.redLights) light.SetActive(false);
        gui.healthBarbg = Make("HealthBackground", play, false);
        gui.healthBarfg = Make("Health", play, false);
        gui.healthBarbg_left = Make("HealthBackgroundLeft", play, false);
        gui.healthBarfg_left = Make("HealthLeft", play, false);
        gui.playerpos_right = Label("PositionRight", play);
        gui.playerpos_left = Label("PositionLeft", play);
        gui.distance_right = Label("DistanceRight", play);
        gui.distance_left = Label("DistanceLeft", play);
        gui.carspeed_mph_right = Label("SpeedRight", play);
        gui.carspeed_mph_left = Label("SpeedLeft", play);
        gui.gamestats = Make("GameStats", hud, false);
        gui.playerposStat = Label("Position", gui.gamestats);
        gui.playerposStat_left = Label("PositionLeft", gui.gamestats);
        gui.distanceStat = Label("Distance", gui.gamestats);
        gui.distanceStat_left = Label("DistanceLeft", gui.gamestats);
        gui.NitroStat = Label("Nitro", gui.gamestats);
        gui.NitroStat_left = Label("NitroLeft", gui.gamestats);
        gui.CashStat = Label("Cash", gui.gamestats);
        gui.gamestats_singlepause = Make("PauseStats", hud, false);
        gui.playerposStat_pause = Label("Position", gui.gamestats_singlepause);
        gui.distanceStat_pause = Label("Distance", gui.gamestats_singlepause);
        gui.NitroStat_pause = Label("Nitro", gui.gamestats_singlepause);
        gui.CashStat_pause = Label("Cash", gui.gamestats_singlepause);

        var events = Make("GUIEvents").AddComponent<GUIEvents>();
        // cams lists the four player cameras, then the map camera, then the intro camera.
        events.cams = cameras.Concat(new[] { map, intro }).Select(c => c.GetComponent<Camera>()).ToArray();
        events.pause = gui.pausePanel;
        events.pauseItems = pauseItems;
        events.gameOver = gui.levelFailPanel;
        events.gameOverItems = failItems;
        events.gameComplete = gui.levelClearPanel;
        events.gameCompleteItems = clearItems;
        events.SkipButton = skip;
        // GUIEvents receives the health foreground, not the background.
        events.healthPanel = gui.healthBarfg;
    }
}
