/*
 * Drives a menu scene with four stages: a car showroom, a control-mode panel, a track carousel,
 * and a level grid that ends in an asynchronous scene load. Which stage is active is held in
 * private flags (carSelection, trackSelection, levelselection, selectmode, ishelpScreen), and
 * back() reads them in a fixed priority order to step back one stage. Showroom browsing is timed:
 * MoveCar1 or previouscars advances carcounter, raises a static flag so Update drives the outgoing
 * car forward, and uses Invoke to bring in the next car after 0.8 s and clear the flag after 4 s.
 * Purchases, cash, unlocked levels, the chosen car's stats and control settings all go through
 * PlayerPrefs string and int keys, which Update rereads every frame to refresh the UI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Scene-level MonoBehaviour whose public methods are called by UI buttons; several static fields
/// let other scripts read or set its state without holding a reference.
/// </summary>
public class CarSelection : MonoBehaviour {

    /// <summary>
    /// Showroom order by carNum is orange (1), blue (2), mclaren (3), white (4), yellow (5);
    /// movement is always applied to each car's parent transform.
    /// </summary>
    public GameObject blueCar, orangeCar, yellowCar, whiteCar, mclarenCar;
    public GameObject nextbtn;
    /// <summary>
    /// Index (1 to 5) of the showroom slot being browsed. It changes at once on a button press,
    /// while carNum only follows when the delayed MoveCarN call runs 0.8 s later.
    /// </summary>
    public static int carcounter = 1;

    /// <summary>
    /// Mutually exclusive menu-stage flags; back() checks them in the order levelselection,
    /// trackSelection, selectmode, ishelpScreen, so only the first true one decides what back does.
    /// </summary>
    private bool carSelection, trackSelection, levelselection, loading, ishelpScreen;

    /// <summary>
    /// Car whose specs are on screen. gotoTrackSelection and buy read it, so pressing them during
    /// the 0.8 s hand-over still acts on the previous car.
    /// </summary>
    public int carNum = 0;
    /// <summary>
    /// Non-null only after StartGame; Update uses it to drive the progress bar.
    /// </summary>
    private AsyncOperation async = null;
    /// <summary>
    /// Scene name handed to LoadLevelAsync; every track path in this class assigns the same value.
    /// </summary>
    public static string levelName = null;

    public GameObject carSelectionPanel, carShop, envPanel, levelPanel;
    public GameObject level1objc, level2objc, level3objc, level4objc, level5objc;
    public GameObject level2objc_Lock, level3objc_Lock, level4objc_Lock, level5objc_Lock;
    public GameObject insufficientCashPanel, cashStorePanel;
    public Text maxSpeed, acceleration, carPrice, cash;
    private int max_speed, car_acceleration;
    public GameObject buyBtn, startBtn;
    private string price;
    private int remainingcash;
    public GameObject pricetag;
    public GameObject car1specs, car2specs, car3specs, car4specs, car5specs;
    public GameObject next_carbtn, prev_carbtn;
    public GameObject cashTag_top;
    public GameObject glowindicator;
    public Image level2Poitner;
    public Image level3Poitner;
    public Image level4Poitner;
    public Image level5Poitner;
    public Image progressbar;
    public GameObject progress_bar;
    public Text progress;

    public AudioClip buttonClick;

    public AudioClip levels_slideSound;
    public GameObject next_trackbtn, previous_trackbtn;
    private Vector3 pos;

    public GameObject[] tracks;
    public PathManager path1, path2;

    /// <summary>
    /// Gate the showroom next/previous buttons; each browse step clears both, and Update hides the
    /// buttons until the flags are set true again.
    /// </summary>
    public static bool showNextbtn_car, showPreviousbtn_car;

    public GameObject[] pointer;
    public Sprite yellow_pointer, white_pointer;
    /// <summary>
    /// One flag per car; while a flag is true Update translates that car's parent forward each
    /// frame, and a matching *_Nowbool method invoked 4 s later clears it.
    /// </summary>
    public static bool movewhitecar_Now, moveorangecar_Now, movebluecar_Now, movemclarencar_Now, moveyellocar_Now;
    public GameObject carCam;
    public static bool movecar1;

    public GameObject[] trackPointers;

    public Image[] levelbtn_colors;
    public Text pressAtext_track, pressAtext_level;

    /// <summary>
    /// Set in Awake so other scripts can reach the live instance without searching the scene.
    /// </summary>
    public static CarSelection selfInstance;
    public static bool gamepadConnected;


    /// <summary>
    /// Track-carousel end markers: stopnextbool is true on the last track, stopbackbool on the
    /// first.
    /// </summary>
    public static bool stopnextbool, stopbackbool;
    /// <summary>
    /// Level-slider position guard used by moveslider so each slide animation cannot be replayed
    /// from the position it already reached.
    /// </summary>
    private bool moveright = false, moveleft = true;


    public Image gamepad, tiltbtn;
    public Sprite gamepadpressed, gamepadunpressed, tiltpressed, tiltunpressed;
    public GameObject modeSelectPanel;
    public GameObject InsertPanel;
    public GameObject gamepadpanel;
    public static bool selectmode;

    /// <summary>
    /// Becomes true partway through playlevelAnims; until then Update leaves the level buttons
    /// alone so the staggered entry animation is not overridden.
    /// </summary>
    private bool animComplete;
    /// <summary>
    /// Track carousel index, 1 to 3; reset to 1 whenever the track panel is (re)entered.
    /// </summary>
    private int trackcounter = 1;

    /// <summary>
    /// Resets every static flag because static fields keep their values when the scene is reloaded,
    /// and a stale move flag would make a car drive off as soon as the scene opens.
    /// </summary>
    void Awake()
    {
        cash.text = "$" + PlayerPrefs.GetInt("cashEarned");
        moveyellocar_Now = movemclarencar_Now = movebluecar_Now = moveorangecar_Now = movewhitecar_Now = false;
        movecar1 = false;
        selfInstance = this;
        stopnextbool = stopbackbool = false;
        moveright = false;
        moveleft = true;
        animComplete = false;

        // Replaces the value from the field initializer; the banner is shown on entry and hidden
        // later when the track panel opens.
        manager = AdsManager.SharedObject();
        manager.ShowBanner();
        manager.HideAdmobInterstitial();
    }

    void Start()
    {

        // timeScale persists across scene loads, so it is forced back to normal speed in case the
        // previous scene changed it.
        Time.timeScale = 1;

        // Both counters start at the first car and first track, matching the default car set up
        // below.
        trackcounter = carcounter = 1;
        carSelection = true;
        trackSelection = levelselection = false;
        levelName = "Track1";
        nextbtn.SetActive(true);
        buyBtn.SetActive(false);
        selectmode = false;

        // Mission is reset to 1 every time this screen opens. The Mission check below therefore
        // always passes and level 1 starts highlighted.
        PlayerPrefs.SetInt("Mission", 1);
        PlayerPrefs.Save();

        loading = false;
        showNextbtn_car = showPreviousbtn_car = false;

        // Any value other than "False", including an absent key (which GetString returns as an
        // empty string), is normalised to "True", so music is on by default.
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
      

        }
        else
        {
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
            AudioListener.volume = 1;
  

        }

        // Music is played or stopped on the main camera's AudioSource according to the normalised
        // setting above.
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            Camera.main.audio.Play();
            AudioListener.volume = 1f;

        }

        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            Camera.main.audio.Stop();


        }

        // GetInt returns 0 for a missing key, so on a fresh install the first car is shown
        // straight away rather than after the usual 0.8 s delay.
        if (PlayerPrefs.GetInt("carnum") == 0)
        {
            moveCar1_Default();
            carNum = 1;
        }


        // Saved so back() can restore the camera when leaving level selection.
        pos = Camera.main.transform.position;

        // Keeps the screen awake while the menu is idle, for example during loading.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        // Gives level 1 the same grey highlight and visible child marker that tapToContinue_level
        // applies to a selected button.
        if (PlayerPrefs.GetInt("Mission") == 1)
        {
            level1objc.GetComponent<Image>().color = new Color(112 / 255.0f, 107 / 255.0f, 107 / 255.0f, 1);
            level1objc.transform.GetChild(0).gameObject.SetActive(true);
        }


    }

    /// <summary>
    /// Highlights exactly one level button: every entry in levelbtn_colors is cleared to white with
    /// its child 0 hidden, then the object the EventSystem currently has selected gets the grey
    /// tint and its child 0 shown. The selected object must have an Image and at least one child.
    /// Ignored once loading has begun.
    /// </summary>
    public void tapToContinue_level()
    {
        if (loading) return;

        for (int i = 0; i < levelbtn_colors.Length; i++)
        {
            levelbtn_colors[i].color = Color.white;
            levelbtn_colors[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        EventSystem.current.currentSelectedGameObject.GetComponent<Image>().color = new Color(112 / 255.0f, 107 / 255.0f, 107 / 255.0f, 1);
        EventSystem.current.currentSelectedGameObject.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Modal overlay flags; back() checks them first, so with either overlay open, Escape only
    /// closes that overlay.
    /// </summary>
    private bool cashStore = false;
    private bool insufficientCash = false;

    /// <summary>
    /// Opening the store also dismisses the insufficient-cash popup so only one modal flag is true
    /// at a time.
    /// </summary>
    public void cashStoreFtn()
    {
        cashStorePanel.SetActive(true);
        insufficientCashPanel.SetActive(false);
        insufficientCash = false;
        cashStore = true;
    }

    public void closeCashStoreFtn()
    {
        cashStorePanel.SetActive(false);
        cashStore = false;
    }

    /// <summary>
    /// Field initializer; Awake assigns the same shared object again.
    /// </summary>
    private AdsManager manager = AdsManager.SharedObject();

    /// <summary>
    /// Polls input and PlayerPrefs every frame and redraws the UI that depends on them: car motion,
    /// camera easing, back key, cash label, load progress, nav buttons, control-mode icons, lock
    /// overlays and unlocked levels.
    /// </summary>
    void Update()
    {
        // Treated as connected whenever Unity reports any joystick name, even if it is an empty
        // entry.
        gamepadConnected = Input.GetJoystickNames().Length > 0;

        // 11 units per second along each car's local forward axis; at 60 fps that is about 0.18
        // units per frame, roughly 44 units over the 4 s before the flag is cleared.
        if (movewhitecar_Now) whiteCar.transform.parent.Translate(Vector3.forward * 11 * Time.deltaTime);
        if (moveorangecar_Now) orangeCar.transform.parent.Translate(Vector3.forward * 11 * Time.deltaTime);
        if (movebluecar_Now) blueCar.transform.parent.Translate(Vector3.forward * 11 * Time.deltaTime);
        if (movemclarencar_Now) mclarenCar.transform.parent.Translate(Vector3.forward * 11 * Time.deltaTime);
        if (moveyellocar_Now) yellowCar.transform.parent.Translate(Vector3.forward * 11 * Time.deltaTime);

        // Eases the car camera toward a fixed point by 5% of the remaining gap each frame; after
        // 20 frames it has covered about 64% (1 - 0.95^20). The step is per frame, so it runs
        // faster at higher frame rates.
        if (carcounter == 1 && movecar1)
        {
            carCam.transform.position = Vector3.Lerp(carCam.transform.position, new Vector3(22.5f, 2.3f, -8.4f), 0.05f);
        }

        // Escape (which Android maps to the hardware back key) and gamepad button 11 share the
        // same back handler.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("joystick button 11"))
        {
            back();
        }


        // Refreshed every frame so the top cash label reflects a purchase from buy() or changes
        // made by any other script.
        cash.text = "$" + PlayerPrefs.GetInt("cashEarned");

        // progress runs from 0 to 1; a value of 0.45 fills the bar to 0.45 and shows "45%".
        if (async != null)
        {
            progressbar.fillAmount = async.progress;
            progress.text = Mathf.RoundToInt(async.progress * 100) + "%";
        }

        // Next is hidden on the last car (5) and previous on the first (1) regardless of the
        // flags.
        if (showNextbtn_car && carcounter < 5) next_carbtn.SetActive(true);
        else next_carbtn.SetActive(false);

        if (showPreviousbtn_car && carcounter > 1) prev_carbtn.SetActive(true);
        else prev_carbtn.SetActive(false);

        // Only the exact string "True" shows the pressed sprite; any other value, including a
        // missing key, shows unpressed.
        if (PlayerPrefs.GetString("tiltControl") == "True") tiltbtn.sprite = tiltpressed;
        else tiltbtn.sprite = tiltunpressed;

        if (PlayerPrefs.GetString("GamepadControl") == "True") gamepad.sprite = gamepadpressed;
        else gamepad.sprite = gamepadunpressed;

        // Child 3 of each specs panel is its lock overlay: shown for "False", hidden for "True". A
        // missing key matches neither branch and leaves the overlay as it was.
        if (PlayerPrefs.GetString("car2purchased") == "False")
        {
            car2specs.transform.GetChild(3).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetString("car2purchased") == "True")
        {
            car2specs.transform.GetChild(3).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetString("car3purchased") == "False")
        {
            car3specs.transform.GetChild(3).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetString("car3purchased") == "True")
        {
            car3specs.transform.GetChild(3).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetString("car4purchased") == "False")
        {
            car4specs.transform.GetChild(3).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetString("car4purchased") == "True")
        {
            car4specs.transform.GetChild(3).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetString("car5purchased") == "False")
        {
            car5specs.transform.GetChild(3).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetString("car5purchased") == "True")
        {
            car5specs.transform.GetChild(3).gameObject.SetActive(false);
        }


        // Once the entry animation has finished, this repeats its unlock decisions every frame: a
        // cleared level N shows level N+1 and hides its lock. Levels are never re-locked here.
        if (animComplete)
        {
            if (PlayerPrefs.GetString("Level1Clear") == "True")
            {
                level2objc.SetActive(true);
                level2objc_Lock.SetActive(false);
            }

            if (PlayerPrefs.GetString("Level2Clear") == "True")
            {
                level3objc.SetActive(true);
                level3objc_Lock.SetActive(false);
            }

            if (PlayerPrefs.GetString("Level3Clear") == "True")
            {
                level4objc.SetActive(true);
                level4objc_Lock.SetActive(false);
            }

            if (PlayerPrefs.GetString("Level4Clear") == "True")
            {
                level5objc.SetActive(true);
                level5objc_Lock.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Reads the price back from the on-screen text, so it depends on MoveCar2 to MoveCar5 having
    /// written it. For example "$10,000" is stripped to "10000"; with 12000 cash the purchase
    /// succeeds and 2000 is stored back.
    /// </summary>
    public void buy()
    {
        price = carPrice.text;

        // Removes the currency sign and thousands separators so int.Parse sees plain digits.
        price = price.Replace("$", string.Empty);
        price = price.Replace(",", string.Empty);
        price = price.Trim();

        // A price exactly equal to the cash is accepted, leaving 0.
        if (int.Parse(price) <= PlayerPrefs.GetInt("cashEarned"))
        {
            // The new balance is saved before the car flag, so both are persisted by the Save
            // calls in this branch.
            remainingcash = PlayerPrefs.GetInt("cashEarned") - int.Parse(price);
            PlayerPrefs.SetInt("cashEarned", remainingcash);
            PlayerPrefs.Save();

            // carNum 1 has no purchase key; for it the cash is still deducted but no flag is
            // written.
            if (carNum == 2)
            {
                PlayerPrefs.SetString("car2purchased", "True");
                PlayerPrefs.Save();
                buyBtn.SetActive(false);
                nextbtn.SetActive(true);


            }
            else if (carNum == 3)
            {
                PlayerPrefs.SetString("car3purchased", "True");
                PlayerPrefs.Save();
                buyBtn.SetActive(false);
                nextbtn.SetActive(true);

            }
            else if (carNum == 4)
            {
                PlayerPrefs.SetString("car4purchased", "True");
                PlayerPrefs.Save();
                buyBtn.SetActive(false);
                nextbtn.SetActive(true);

            }
            else if (carNum == 5)
            {
                PlayerPrefs.SetString("car5purchased", "True");
                PlayerPrefs.Save();
                buyBtn.SetActive(false);
                nextbtn.SetActive(true);

            }

            print("cash deducted");


        }
        else
        {
            // Shows the popup for 2.8 s; CancelInsufficientPanel is called by name, so renaming it
            // breaks the timer without a compile error.
            insufficientCashPanel.SetActive(true);
            insufficientCash = true;
            Invoke("CancelInsufficientPanel", 2.8f);

           
        }

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);
            
        }


    }

    /// <summary>
    /// Called by the Invoke in buy() or by back(); both paths clear the modal flag so back()
    /// resumes normal handling.
    /// </summary>
    public void CancelInsufficientPanel()
    {
        insufficientCashPanel.SetActive(false);
        insufficientCash = false;
    }

    /// <summary>
    /// Leaves the showroom for the track carousel and commits the chosen car. All three track
    /// objects are activated and playtrackAnims puts them back in starting positions.
    /// </summary>
    public void gotoTrackSelection()
    {
        foreach (GameObject obj in tracks)
        {
            obj.SetActive(true);
        }

        trackSelection = true;
        carSelection = false;
        cashTag_top.SetActive(false);
        carSelectionPanel.SetActive(false);
        envPanel.SetActive(true);
        levelName = "Track1";
        trackcounter = 1;
        carShop.SetActive(false);
        next_trackbtn.SetActive(true);
        previous_trackbtn.SetActive(false);

        // Exactly one *CarControl key is set "True" per branch. A car that has not been bought
        // matches no branch, so the control keys and stats from the last committed car stay in
        // PlayerPrefs.
        if (carNum == 1)
        {
            PlayerPrefs.SetString("orangeCarControl", "True");
            PlayerPrefs.SetString("blueCarControl", "False");
            PlayerPrefs.SetString("mclarenCarControl", "False");
            PlayerPrefs.SetString("yellowCarControl", "False");
            PlayerPrefs.SetString("whiteCarControl", "False");
            PlayerPrefs.Save();

            maxSpeed.text = "30";
            acceleration.text = "8";

            // The stats are written to the on-screen labels first and parsed back, so the saved
            // ints always equal what is displayed; for car 2 that is maxSpeed 40 and
            // carAcceleration 10.
            max_speed = int.Parse(maxSpeed.text);
            car_acceleration = int.Parse(acceleration.text);

            PlayerPrefs.SetInt("maxSpeed", max_speed);
            PlayerPrefs.SetInt("carAcceleration", car_acceleration);
            PlayerPrefs.Save();
        }
        else if (carNum == 2 && PlayerPrefs.GetString("car2purchased") == "True")
        {
            PlayerPrefs.SetString("blueCarControl", "True");
            PlayerPrefs.SetString("mclarenCarControl", "False");
            PlayerPrefs.SetString("orangeCarControl", "False");
            PlayerPrefs.SetString("yellowCarControl", "False");
            PlayerPrefs.SetString("whiteCarControl", "False");
            PlayerPrefs.Save();

            maxSpeed.text = "40";
            acceleration.text = "10";

            max_speed = int.Parse(maxSpeed.text);
            car_acceleration = int.Parse(acceleration.text);

            PlayerPrefs.SetInt("maxSpeed", max_speed);
            PlayerPrefs.SetInt("carAcceleration", car_acceleration);
            PlayerPrefs.Save();

        }
        else if (carNum == 3 && PlayerPrefs.GetString("car3purchased") == "True")
        {
            PlayerPrefs.SetString("mclarenCarControl", "True");
            PlayerPrefs.SetString("orangeCarControl", "False");
            PlayerPrefs.SetString("blueCarControl", "False");
            PlayerPrefs.SetString("whiteCarControl", "False");
            PlayerPrefs.SetString("yellowCarControl", "False");
            PlayerPrefs.Save();

            maxSpeed.text = "60";
            acceleration.text = "8";

            max_speed = int.Parse(maxSpeed.text);
            car_acceleration = int.Parse(acceleration.text);

            PlayerPrefs.SetInt("maxSpeed", max_speed);
            PlayerPrefs.SetInt("carAcceleration", car_acceleration);
            PlayerPrefs.Save();

        }
        else if (carNum == 4 && PlayerPrefs.GetString("car4purchased") == "True")
        {
            PlayerPrefs.SetString("whiteCarControl", "True");
            PlayerPrefs.SetString("orangeCarControl", "False");
            PlayerPrefs.SetString("blueCarControl", "False");
            PlayerPrefs.SetString("yellowCarControl", "False");
            PlayerPrefs.SetString("mclarenCarControl", "False");
            PlayerPrefs.Save();

            maxSpeed.text = "50";
            acceleration.text = "10";

            max_speed = int.Parse(maxSpeed.text);
            car_acceleration = int.Parse(acceleration.text);

            PlayerPrefs.SetInt("maxSpeed", max_speed);
            PlayerPrefs.SetInt("carAcceleration", car_acceleration);
            PlayerPrefs.Save();

        }
        else if (carNum == 5 && PlayerPrefs.GetString("car5purchased") == "True")
        {
            PlayerPrefs.SetString("yellowCarControl", "True");
            PlayerPrefs.SetString("orangeCarControl", "False");
            PlayerPrefs.SetString("blueCarControl", "False");
            PlayerPrefs.SetString("whiteCarControl", "False");
            PlayerPrefs.SetString("mclarenCarControl", "False");
            PlayerPrefs.Save();

            maxSpeed.text = "30";
            acceleration.text = "8";

            max_speed = int.Parse(maxSpeed.text);
            car_acceleration = int.Parse(acceleration.text);

            PlayerPrefs.SetInt("maxSpeed", max_speed);
            PlayerPrefs.SetInt("carAcceleration", car_acceleration);
            PlayerPrefs.Save();
        }
       


        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);
        }

        // Called last so the carousel starts on track 1 with the first pointer highlighted.
        playtrackAnims();

    }



    /// <summary>
    /// Moves from the track carousel to the level grid. Levels 2 to 5 and their locks are all
    /// hidden first so the coroutine can reveal them one by one.
    /// </summary>
    public void gotoLevelSelection()
    {
        trackSelection = false;
        carSelection = false;

        levelselection = true;
        levelPanel.SetActive(true);
        envPanel.SetActive(false);

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);
        }

        level2objc.SetActive(false);
        level3objc.SetActive(false);
        level4objc.SetActive(false);
        level5objc.SetActive(false);

        level2objc_Lock.SetActive(false);
        level3objc_Lock.SetActive(false);
        level4objc_Lock.SetActive(false);
        level5objc_Lock.SetActive(false);

        // Started by name, so the coroutine's name must stay in step with this string.
        StartCoroutine("playlevelAnims");
    }

    /// <summary>
    /// Reveals levels 2 to 5 at 0.35 s intervals (0.35, 0.70, 1.05 and 1.40 s), each as its open
    /// button if the previous level is cleared or as its lock otherwise, and plays that button's
    /// entry animation.
    /// </summary>
    IEnumerator playlevelAnims()
    {
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(levels_slideSound, 2.0f);
        }

        yield return new WaitForSeconds(0.35f);
        if (PlayerPrefs.GetString("Level1Clear") == "True")
        {
            level2objc.SetActive(true);
            level2objc.animation.Play("level2_loadAnim", PlayMode.StopAll);
        }
        else
        {
            level2objc_Lock.SetActive(true);
            level2objc_Lock.animation.Play("level2_loadAnim", PlayMode.StopAll);
        }

        yield return new WaitForSeconds(0.35f);
        if (PlayerPrefs.GetString("Level2Clear") == "True")
        {
            level3objc.SetActive(true);
            level3objc.animation.Play("level3loadAnim", PlayMode.StopAll);
        }
        else
        {
            level3objc_Lock.SetActive(true);
            level3objc_Lock.animation.Play("level3loadAnim", PlayMode.StopAll);
        }

        yield return new WaitForSeconds(0.35f);
        if (PlayerPrefs.GetString("Level3Clear") == "True")
        {
            level4objc.SetActive(true);
            level4objc.animation.Play("level4_loadAnim", PlayMode.StopAll);
        }
        else
        {
            level4objc_Lock.SetActive(true);
            level4objc_Lock.animation.Play("level4_loadAnim", PlayMode.StopAll);
        }

        yield return new WaitForSeconds(0.35f);
        // Set before level 5 is revealed, so Update starts enforcing unlock state from this point
        // on.
        animComplete = true;

        if (PlayerPrefs.GetString("Level4Clear") == "True")
        {
            level5objc.SetActive(true);
            level5objc.animation.Play("level5_loadAnim", PlayMode.StopAll);
        }
        else
        {
            level5objc_Lock.SetActive(true);
            level5objc_Lock.animation.Play("level5_loadAnim", PlayMode.StopAll);
        }


    }

    /// <summary>
    /// The loading flag makes the load start at most once, even if the button is pressed again or
    /// the delayed call from showInsertScreen also fires.
    /// </summary>
    public void StartGame()
    {
        if (!loading)
        {
            async = Application.LoadLevelAsync(levelName);
            LoadALevel(levelName);
            loading = true;

        }
    }


    /// <summary>
    /// Coroutine wrapper around an async scene load; it yields on the operation until it completes.
    /// </summary>
    IEnumerator LoadALevel(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        yield return async;
    }



    /// <summary>
    /// Steps the carousel right: 1 to 2 slides track 1 out and track 2 in, 2 to 3 slides track 2
    /// out and track 3 in and hides the next button. Past 3 the counter wraps to 1, and neither
    /// branch runs on that press.
    /// </summary>
    public void NextTracks()
    {
        trackcounter++;

        if (trackcounter > 3)
            trackcounter = 1;

        // Showing the previous button here is what lets backTracks be reached from track 2.
        if (trackcounter == 2)
        {
            tracks[2].SetActive(true);
            previous_trackbtn.SetActive(true);
            stopbackbool = false;
            tracks[0].animation.Play("track1_slideAnim", PlayMode.StopAll);
            tracks[1].animation.Play("track2slideanim1", PlayMode.StopAll);
            levelName = "Track1";
            trackPointers[1].GetComponent<Image>().sprite = yellow_pointer;
            trackPointers[0].GetComponent<Image>().sprite = white_pointer;
            trackPointers[2].GetComponent<Image>().sprite = white_pointer;
        }
        else if (trackcounter == 3)
        {
            // On the last track stopnextbool is raised and the next button hidden, so normal UI
            // input cannot step past 3.
            tracks[1].animation.Play("track1_slideAnim", PlayMode.StopAll);
            tracks[2].animation.Play("track2slideanim1", PlayMode.StopAll);
            next_trackbtn.SetActive(false);
            levelName = "Track1";
            trackPointers[2].GetComponent<Image>().sprite = yellow_pointer;
            trackPointers[0].GetComponent<Image>().sprite = white_pointer;
            trackPointers[1].GetComponent<Image>().sprite = white_pointer;
            stopnextbool = true;
        }

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }
    }

    /// <summary>
    /// Steps the carousel left using the reverse slide animations. There is no lower bound check;
    /// the previous button is hidden at 1, which keeps the counter from going below it through the
    /// UI.
    /// </summary>
    public void backTracks()
    {
        trackcounter--;

        // Back at the first track: previous hidden, stopbackbool raised, pointer 0 highlighted.
        if (trackcounter == 1)
        {
            previous_trackbtn.SetActive(false);
            stopbackbool = true;
            tracks[0].animation.Play("track1_slideAnim2", PlayMode.StopAll);
            tracks[1].animation.Play("track2slideanim2", PlayMode.StopAll);
            levelName = "Track1";
            trackPointers[0].GetComponent<Image>().sprite = yellow_pointer;
            trackPointers[1].GetComponent<Image>().sprite = white_pointer;
            trackPointers[2].GetComponent<Image>().sprite = white_pointer;
        }
        else if (trackcounter == 2)
        {
            // Returning from track 3 re-enables the next button and clears stopnextbool.
            tracks[2].animation.Play("track2slideanim2", PlayMode.StopAll);
            tracks[1].animation.Play("track1_slideAnim2", PlayMode.StopAll);
            next_trackbtn.SetActive(true);
            stopnextbool = false;
            levelName = "Track1";
            trackPointers[1].GetComponent<Image>().sprite = yellow_pointer;
            trackPointers[0].GetComponent<Image>().sprite = white_pointer;
            trackPointers[2].GetComponent<Image>().sprite = white_pointer;
        }

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }

    }

    /// <summary>
    /// Track1, Track2 and Track3 only set levelName and play the click; they do not move the
    /// carousel.
    /// </summary>
    public void Track1()
    {
        levelName = "Track1";

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }
    }

    public void Track2()
    {
        levelName = "Track1";

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }
    }

    public void Track3()
    {
        levelName = "Track1";

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }
    }

    /// <summary>
    /// Opens the control-mode panel and hides the whole showroom (panel, shop and cash tag).
    /// </summary>
    public void modeSelectionftn()
    {
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }

        modeSelectPanel.SetActive(true);
        selectmode = true;
        carSelection = false;

        carSelectionPanel.SetActive(false);
        cashTag_top.SetActive(false);
        carShop.SetActive(false);
    }


    /// <summary>
    /// Clearing selectmode matters for back(): with it false, back() falls through to the
    /// ishelpScreen or scene-exit branches.
    /// </summary>
    public void closemodeSelectionftn()
    {

        modeSelectPanel.SetActive(false);
        selectmode = false;
  
    }

    /// <summary>
    /// Level 1 is always playable, so Mission is set unconditionally; Level2 to Level5 set it only
    /// when the previous level is cleared.
    /// </summary>
    public void Level1()
    {
        PlayerPrefs.SetInt("Mission", 1);
        PlayerPrefs.Save();

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }

        showInsertScreen();
        // If the pressed button was the "taptocontinue" prompt, it is hidden so it does not linger
        // behind the insert panel.
        if (EventSystem.current.currentSelectedGameObject.name.Equals("taptocontinue")) {
            EventSystem.current.currentSelectedGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mission is set to 2 only when level 1 is cleared; otherwise Mission keeps whatever it held
    /// (1 from Start unless another level set it), but the insert screen and load still start.
    /// </summary>
    public void Level2()
    {
        if (PlayerPrefs.GetString("Level1Clear") == "True")
        {
            PlayerPrefs.SetInt("Mission", 2);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }
        showInsertScreen();
        if (EventSystem.current.currentSelectedGameObject.name.Equals("taptocontinue"))
        {
            EventSystem.current.currentSelectedGameObject.SetActive(false);
        }
    }

    public void Level3()
    {

        if (PlayerPrefs.GetString("Level2Clear") == "True")
        {
            PlayerPrefs.SetInt("Mission", 3);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }
        showInsertScreen();
        if (EventSystem.current.currentSelectedGameObject.name.Equals("taptocontinue"))
        {
            EventSystem.current.currentSelectedGameObject.SetActive(false);
        }
    }

    public void Level4()
    {

        if (PlayerPrefs.GetString("Level3Clear") == "True")
        {
            PlayerPrefs.SetInt("Mission", 4);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }
        showInsertScreen();
        if (EventSystem.current.currentSelectedGameObject.name.Equals("taptocontinue"))
        {
            EventSystem.current.currentSelectedGameObject.SetActive(false);
        }
    }

    public void Level5()
    {

        if (PlayerPrefs.GetString("Level4Clear") == "True")
        {
            PlayerPrefs.SetInt("Mission", 5);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }

        showInsertScreen();
        if (EventSystem.current.currentSelectedGameObject.name.Equals("taptocontinue"))
        {
            EventSystem.current.currentSelectedGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Steps the showroom forward. The counter moves at once; the car currently shown is driven off
    /// by its move flag, the next car is brought in 0.8 s later by MoveCarN, and the flag is
    /// cleared after 4 s. carcounter 3, for example, drives the blue car (car 2) away and schedules
    /// MoveCar3 for the mclaren.
    /// </summary>
    public void MoveCar1()
    {
        carcounter++;
        // Both nav buttons are hidden during the transition so a second press cannot start another
        // hand-over mid-animation.
        showNextbtn_car = false;
        showPreviousbtn_car = false;
        if (carcounter == 2)
        {
            moveorangecar_Now = true;
            // pointer[carcounter - 1] becomes the yellow pointer and the other four turn white.
            pointer[1].GetComponent<Image>().sprite = yellow_pointer;
            pointer[2].GetComponent<Image>().sprite = white_pointer;
            pointer[3].GetComponent<Image>().sprite = white_pointer;
            pointer[4].GetComponent<Image>().sprite = white_pointer;
            pointer[0].GetComponent<Image>().sprite = white_pointer;
            // Invoked by method name; renaming MoveCar2 or orangecar_Nowbool breaks the call
            // silently at run time.
            Invoke("MoveCar2", 0.8f);
            Invoke("orangecar_Nowbool", 4f);
        }
        else if (carcounter == 3)
        {
            movebluecar_Now = true;
            pointer[2].GetComponent<Image>().sprite = yellow_pointer;
            pointer[3].GetComponent<Image>().sprite = white_pointer;
            pointer[4].GetComponent<Image>().sprite = white_pointer;
            pointer[1].GetComponent<Image>().sprite = white_pointer;
            pointer[0].GetComponent<Image>().sprite = white_pointer;
            Invoke("MoveCar3", 0.8f);
            Invoke("bluecar_Nowbool", 4f);
        }
        else if (carcounter == 4)
        {
            movemclarencar_Now = true;
            pointer[3].GetComponent<Image>().sprite = yellow_pointer;
            pointer[4].GetComponent<Image>().sprite = white_pointer;
            pointer[2].GetComponent<Image>().sprite = white_pointer;
            pointer[1].GetComponent<Image>().sprite = white_pointer;
            pointer[0].GetComponent<Image>().sprite = white_pointer;
            Invoke("MoveCar4", 0.8f);
            Invoke("mclarencar_Nowbool", 4f);
        }
        else if (carcounter == 5)
        {
            movewhitecar_Now = true;
            pointer[4].GetComponent<Image>().sprite = yellow_pointer;
            pointer[3].GetComponent<Image>().sprite = white_pointer;
            pointer[2].GetComponent<Image>().sprite = white_pointer;
            pointer[1].GetComponent<Image>().sprite = white_pointer;
            pointer[0].GetComponent<Image>().sprite = white_pointer;
            Invoke("MoveCar5", 0.8f);
            Invoke("whitecar_Nowbool", 4f);
        }

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }
    }

    /// <summary>
    /// Mirror of MoveCar1 going backward: the car leaving is the one at the old index. From 2 down
    /// to 1 it drives the blue car away and restores the default orange car via moveCar1_Default.
    /// </summary>
    public void previouscars()
    {
        carcounter--;
        showNextbtn_car = false;
        showPreviousbtn_car = false;
        // moveCar1_Default sets the pointers itself, so this branch does not.
        if (carcounter == 1)
        {
            movebluecar_Now = true;
            Invoke("moveCar1_Default", 0.8f);
            Invoke("bluecar_Nowbool", 4f);
        }
        else if (carcounter == 2)
        {
            movemclarencar_Now = true;
            pointer[1].GetComponent<Image>().sprite = yellow_pointer;
            pointer[2].GetComponent<Image>().sprite = white_pointer;
            pointer[3].GetComponent<Image>().sprite = white_pointer;
            pointer[4].GetComponent<Image>().sprite = white_pointer;
            pointer[0].GetComponent<Image>().sprite = white_pointer;
            Invoke("MoveCar2", 0.8f);
            Invoke("mclarencar_Nowbool", 4f);
        }
        else if (carcounter == 3)
        {
            movewhitecar_Now = true;
            pointer[2].GetComponent<Image>().sprite = yellow_pointer;
            pointer[1].GetComponent<Image>().sprite = white_pointer;
            pointer[3].GetComponent<Image>().sprite = white_pointer;
            pointer[4].GetComponent<Image>().sprite = white_pointer;
            pointer[0].GetComponent<Image>().sprite = white_pointer;
            Invoke("MoveCar3", 0.8f);
            Invoke("whitecar_Nowbool", 4f);
        }
        else if (carcounter == 4)
        {
            moveyellocar_Now = true;
            pointer[3].GetComponent<Image>().sprite = yellow_pointer;
            pointer[4].GetComponent<Image>().sprite = white_pointer;
            pointer[2].GetComponent<Image>().sprite = white_pointer;
            pointer[1].GetComponent<Image>().sprite = white_pointer;
            pointer[0].GetComponent<Image>().sprite = white_pointer;
            Invoke("MoveCar4", 0.8f);
            Invoke("yellowcar_Nowbool", 4f);
        }

        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }
    }

    /// <summary>
    /// Timer targets for the 4 s Invoke calls; each stops Update from moving its car further.
    /// </summary>
    void whitecar_Nowbool()
    {
        movewhitecar_Now = false;
    }
    void orangecar_Nowbool()
    {
        moveorangecar_Now = false;
    }
    void bluecar_Nowbool()
    {
        movebluecar_Now = false;
    }
    void mclarencar_Nowbool()
    {
        movemclarencar_Now = false;
    }
    void yellowcar_Nowbool()
    {
        moveyellocar_Now = false;
    }

    /// <summary>
    /// Shows car 2's specs and price and hides the other specs panels, then activates the blue car,
    /// assigns path1 to its parent's hoMove and calls StartMove. The buy button replaces next when
    /// car2purchased is not "True".
    /// </summary>
    public void MoveCar2()
    {

        car2specs.SetActive(true);
        pricetag.SetActive(true);
        carPrice.text = "$10000";

        car3specs.SetActive(false);
        car4specs.SetActive(false);
        car5specs.SetActive(false);
        car1specs.SetActive(false);
  

        blueCar.SetActive(true);
        // The path is assigned before StartMove so the move uses path1.
        blueCar.transform.parent.GetComponent<hoMove>().pathContainer = path1;
        blueCar.transform.parent.GetComponent<hoMove>().StartMove();
        carNum = 2;
        print("moveCar2 " + carNum);
        // Only the exact string "True" counts as owned; a missing key shows the buy button.
        if (PlayerPrefs.GetString("car2purchased") == "True")
        {
            buyBtn.SetActive(false);
            nextbtn.SetActive(true);
        }
        else
        {
            nextbtn.SetActive(false);
            buyBtn.SetActive(true);
        }

        // Static field on flares, written here and in moveCar1_Default with the same value.
        flares.timer = 10;
    }

    /// <summary>
    /// Same pattern as MoveCar2 for car 3: specs, a $50000 price, the mclaren car on path1, and buy
    /// or next according to car3purchased.
    /// </summary>
    public void MoveCar3()
    {
        
        car3specs.SetActive(true);
        pricetag.SetActive(true);
        carPrice.text = "$50000";

        car1specs.SetActive(false);
        car2specs.SetActive(false);
        car4specs.SetActive(false);
        car5specs.SetActive(false);


        mclarenCar.SetActive(true);
        mclarenCar.transform.parent.GetComponent<hoMove>().pathContainer = path1;
        mclarenCar.transform.parent.GetComponent<hoMove>().StartMove();
        carNum = 3;
        print("moveCar3 " + carNum);
        if (PlayerPrefs.GetString("car3purchased") == "True")
        {
            buyBtn.SetActive(false);
            nextbtn.SetActive(true);
        }
        else
        {
            nextbtn.SetActive(false);
            buyBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Car 4: white car on path1, priced $100000, owned when car4purchased is "True".
    /// </summary>
    public void MoveCar4()
    {
  
        car4specs.SetActive(true);
        pricetag.SetActive(true);
        carPrice.text = "$100000";

        car1specs.SetActive(false);
        car2specs.SetActive(false);
        car3specs.SetActive(false);
        car5specs.SetActive(false);

   

        whiteCar.SetActive(true);
        whiteCar.transform.parent.GetComponent<hoMove>().pathContainer = path1;
        whiteCar.transform.parent.GetComponent<hoMove>().StartMove();
        carNum = 4;
        print("moveCar4 : " + carNum);
        if (PlayerPrefs.GetString("car4purchased") == "True")
        {
            buyBtn.SetActive(false);
            nextbtn.SetActive(true);
        }
        else
        {
            nextbtn.SetActive(false);
            buyBtn.SetActive(true);
        }

    }

    /// <summary>
    /// Car 5: yellow car on path1, priced $150000, owned when car5purchased is "True".
    /// </summary>
    public void MoveCar5()
    {

        car5specs.SetActive(true);
        pricetag.SetActive(true);
        carPrice.text = "$150000";

        car1specs.SetActive(false);
        car2specs.SetActive(false);
        car3specs.SetActive(false);
        car4specs.SetActive(false);

      

        yellowCar.SetActive(true);
        yellowCar.transform.parent.GetComponent<hoMove>().pathContainer = path1;
        yellowCar.transform.parent.GetComponent<hoMove>().StartMove();
        carNum = 5;
        print("moveCar5 : " + carNum);
        if (PlayerPrefs.GetString("car5purchased") == "True")
        {
            buyBtn.SetActive(false);
            nextbtn.SetActive(true);
        }
        else
        {
            nextbtn.SetActive(false);
            buyBtn.SetActive(true);
        }

    }

    /// <summary>
    /// Steps back one layer: the cash store, then the insufficient-cash popup, then the first true
    /// stage flag among levelselection, trackSelection, selectmode and ishelpScreen. With none set
    /// it leaves the scene. The click sound plays only when no overlay is open.
    /// </summary>
    public void back()
    {
        if (!cashStore)
        {
            if (!insufficientCash)
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                {
                    audio.PlayOneShot(buttonClick, 0.8f);

                }

                if (levelselection)
                {
                    print("back pressed");
                    // GameObject.Find only returns active objects, so an already hidden prompt is
                    // skipped.
                    if (GameObject.Find("taptocontinue"))
                    {
                        GameObject.Find("taptocontinue").SetActive(false);
                    }
                   
                    for (int i = 0; i < levelbtn_colors.Length; i++)
                    {
                        levelbtn_colors[i].color = Color.white;
                        levelbtn_colors[i].transform.GetChild(0).gameObject.SetActive(false);
                    }

                    levelselection = false;
                    envPanel.SetActive(true);
                    trackSelection = true;
                    playtrackAnims();
                    levelName = "Track1";
                    trackcounter = 1;
                    // Restores the main camera position saved in Start and resets the carousel to
                    // track 1 with previous hidden.
                    Camera.main.transform.position = pos;
                    levelPanel.SetActive(false);
                    next_trackbtn.SetActive(true);
                    previous_trackbtn.SetActive(false);
                    cashTag_top.SetActive(false);
                    // Cleared so Update stops enforcing unlock state until the next level-grid
                    // animation finishes.
                    animComplete = false;
                }
                else if (trackSelection)
                {
                    // Track carousel goes back to the mode panel, not the showroom;
                    // modeSelectionftn sets selectmode so the next back press reaches the
                    // showroom.
                    trackSelection = false;

                    envPanel.SetActive(false);

                    modeSelectionftn();
                    manager.ShowBanner();
                  
                    
                }
                else if (selectmode)
                {
                    // Mode panel back to the showroom: the counter returns to 1, car 1 is shown
                    // again, and the blue car is hidden in case it was left active.
                    closemodeSelectionftn();

                    carSelectionPanel.SetActive(true);
                    carShop.SetActive(true);
                    carSelection = true;
                    cashTag_top.SetActive(true);
                    moveCar1_Default();
                    carcounter = 1;
                    blueCar.SetActive(false);
                    // Sets speed on the orange car's parent Rotatewheels component when returning
                    // to the showroom.
                    orangeCar.transform.parent.GetComponent<Rotatewheels>().speed = 5;
                  
                }
                else if (ishelpScreen)
                {
                    // Help screen back goes to the mode panel; showgamepadscreen already cleared
                    // selectmode, which is why this branch is reached.
                    closegamepadscreenftn();

                    modeSelectionftn();


                }
                else
                {

                    // Loads the scene whose build index is one below the current one, so the build
                    // order of scenes must be kept.
                    carSelection = !carSelection;
                    Application.LoadLevel(Application.loadedLevel - 1);
                }

            }
            else CancelInsufficientPanel();
        }
        else closeCashStoreFtn();
    }

    /// <summary>
    /// Restores the showroom to car 1: its pointer and specs, no price tag, and only the orange car
    /// active (the blue car is left as it is), starting it on path1. Car 1 needs no purchase, so
    /// next is shown and buy hidden.
    /// </summary>
    void moveCar1_Default()
    {
        showNextbtn_car = false;
        showPreviousbtn_car = false;
        pointer[0].GetComponent<Image>().sprite = yellow_pointer;
        pointer[1].GetComponent<Image>().sprite = white_pointer;
        pointer[2].GetComponent<Image>().sprite = white_pointer;
        pointer[3].GetComponent<Image>().sprite = white_pointer;
        pointer[4].GetComponent<Image>().sprite = white_pointer;
        car1specs.SetActive(true);
        pricetag.SetActive(false);
        carPrice.text = "" ;

        car2specs.SetActive(false);
        car3specs.SetActive(false);
        car4specs.SetActive(false);
        car5specs.SetActive(false);

       

        orangeCar.SetActive(true);
        yellowCar.SetActive(false);
        whiteCar.SetActive(false);
        mclarenCar.SetActive(false);
        // Same path setup as MoveCar2 to MoveCar5 so car 1 enters the same way.
        orangeCar.transform.parent.GetComponent<hoMove>().pathContainer = path1;
        orangeCar.transform.parent.GetComponent<hoMove>().StartMove();
        buyBtn.SetActive(false);
        nextbtn.SetActive(true);
        carNum = 1;
        flares.timer = 10;
        print("moveCar1 " + carNum);
    }

    /// <summary>
    /// Puts track 0 at its anchor and parks tracks 1 and 2 1226 units along local x, where the
    /// slide animations expect them, and highlights the first pointer.
    /// </summary>
    void playtrackAnims()
    {
        tracks[0].transform.localPosition = Vector3.zero;
        tracks[1].transform.localPosition = new Vector3(1226, 0, 0);
        tracks[2].transform.localPosition = new Vector3(1226, 0, 0);
        trackPointers[0].GetComponent<Image>().sprite = yellow_pointer;
        trackPointers[1].GetComponent<Image>().sprite = white_pointer;
        trackPointers[2].GetComponent<Image>().sprite = white_pointer;
    }

    public void Onpressed()
    {
        print("m cliked");
    }

    /// <summary>
    /// Entry from the showroom's next/confirm control. If the buy button is showing instead of
    /// next, the press is treated as a purchase attempt and the carousel is not opened; otherwise
    /// it does what gotoTrackSelection does and then hides the banner.
    /// </summary>
    public void gotoTrackSelection_custom()
    {
        // activeInHierarchy also needs the parents active, so with the showroom hidden this check
        // is false and the transition proceeds.
        if (!nextbtn.activeInHierarchy && buyBtn.activeInHierarchy)
        {
            buy();
            return;
        }


        foreach (GameObject obj in tracks)
        {
            obj.SetActive(true);
        }

        trackSelection = true;
        carSelection = false;
        cashTag_top.SetActive(false);
        carSelectionPanel.SetActive(false);
        envPanel.SetActive(true);
        levelName = "Track1";
        trackcounter = 1;
        carShop.SetActive(false);
        next_trackbtn.SetActive(true);
        previous_trackbtn.SetActive(false);

        // Stats per car: 1 is 30/8, 2 is 40/10, 3 is 60/8, 4 is 50/10, 5 is 30/8; a car that has
        // not been bought writes nothing.
        if (carNum == 1)
        {
            PlayerPrefs.SetString("orangeCarControl", "True");
            PlayerPrefs.SetString("blueCarControl", "False");
            PlayerPrefs.SetString("mclarenCarControl", "False");
            PlayerPrefs.SetString("yellowCarControl", "False");
            PlayerPrefs.SetString("whiteCarControl", "False");
            PlayerPrefs.Save();

            maxSpeed.text = "30";
            acceleration.text = "8";

            max_speed = int.Parse(maxSpeed.text);
            car_acceleration = int.Parse(acceleration.text);

            PlayerPrefs.SetInt("maxSpeed", max_speed);
            PlayerPrefs.SetInt("carAcceleration", car_acceleration);
            PlayerPrefs.Save();
        }
        else if (carNum == 2 && PlayerPrefs.GetString("car2purchased") == "True")
        {
            PlayerPrefs.SetString("blueCarControl", "True");
            PlayerPrefs.SetString("mclarenCarControl", "False");
            PlayerPrefs.SetString("orangeCarControl", "False");
            PlayerPrefs.SetString("yellowCarControl", "False");
            PlayerPrefs.SetString("whiteCarControl", "False");
            PlayerPrefs.Save();

            maxSpeed.text = "40";
            acceleration.text = "10";

            max_speed = int.Parse(maxSpeed.text);
            car_acceleration = int.Parse(acceleration.text);

            PlayerPrefs.SetInt("maxSpeed", max_speed);
            PlayerPrefs.SetInt("carAcceleration", car_acceleration);
            PlayerPrefs.Save();

        }
        else if (carNum == 3 && PlayerPrefs.GetString("car3purchased") == "True")
        {
            PlayerPrefs.SetString("mclarenCarControl", "True");
            PlayerPrefs.SetString("orangeCarControl", "False");
            PlayerPrefs.SetString("blueCarControl", "False");
            PlayerPrefs.SetString("whiteCarControl", "False");
            PlayerPrefs.SetString("yellowCarControl", "False");
            PlayerPrefs.Save();

            maxSpeed.text = "60";
            acceleration.text = "8";

            max_speed = int.Parse(maxSpeed.text);
            car_acceleration = int.Parse(acceleration.text);

            PlayerPrefs.SetInt("maxSpeed", max_speed);
            PlayerPrefs.SetInt("carAcceleration", car_acceleration);
            PlayerPrefs.Save();

        }
        else if (carNum == 4 && PlayerPrefs.GetString("car4purchased") == "True")
        {
            PlayerPrefs.SetString("whiteCarControl", "True");
            PlayerPrefs.SetString("orangeCarControl", "False");
            PlayerPrefs.SetString("blueCarControl", "False");
            PlayerPrefs.SetString("yellowCarControl", "False");
            PlayerPrefs.SetString("mclarenCarControl", "False");
            PlayerPrefs.Save();

            maxSpeed.text = "50";
            acceleration.text = "10";

            max_speed = int.Parse(maxSpeed.text);
            car_acceleration = int.Parse(acceleration.text);

            PlayerPrefs.SetInt("maxSpeed", max_speed);
            PlayerPrefs.SetInt("carAcceleration", car_acceleration);
            PlayerPrefs.Save();

        }
        else if (carNum == 5 && PlayerPrefs.GetString("car5purchased") == "True")
        {
            PlayerPrefs.SetString("yellowCarControl", "True");
            PlayerPrefs.SetString("orangeCarControl", "False");
            PlayerPrefs.SetString("blueCarControl", "False");
            PlayerPrefs.SetString("whiteCarControl", "False");
            PlayerPrefs.SetString("mclarenCarControl", "False");
            PlayerPrefs.Save();

            maxSpeed.text = "30";
            acceleration.text = "8";

            max_speed = int.Parse(maxSpeed.text);
            car_acceleration = int.Parse(acceleration.text);

            PlayerPrefs.SetInt("maxSpeed", max_speed);
            PlayerPrefs.SetInt("carAcceleration", car_acceleration);
            PlayerPrefs.Save();
        }
       


        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);
        }

        playtrackAnims();
        // Hidden here because the banner was shown in Awake and by back() from the track panel.
        manager.HideBanner();
    }


    /// <summary>
    /// Hover-style scale up of level button index by 4%; origscale below restores it to 1.
    /// </summary>
    public void Levelscale(int index)
    {
        levelbtn_colors[index].transform.localScale = new Vector3(1.04f, 1.04f, 1.04f);
    }

    public void origscale(int index)
    {
        levelbtn_colors[index].transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Only indices 1 and 3 slide the level strip: 3 plays the left slide, 1 the right slide. The
    /// moveleft/moveright pair alternates, so each slide plays once until the opposite one has
    /// played.
    /// </summary>
    public void moveslider(int index)
    {

        if (index == 3)
        {
            // Compares the parent's local x with 0.5; the animation is skipped only when x is
            // exactly 0.5.
            if (levelbtn_colors[index].transform.parent.localPosition.x != 0.5 && moveleft == true)
            {

                levelbtn_colors[index].transform.parent.animation.Play("moveleft_LevelSlider", PlayMode.StopAll);
                moveleft = false;
                moveright = true;

            }
        }

        if (index == 1)
        {
            if (levelbtn_colors[index].transform.parent.localPosition.x != 0.5 && moveright == true)
            {

                levelbtn_colors[index].transform.parent.animation.Play("moveright_LevelSlider", PlayMode.StopAll);
                moveleft = true;
                moveright = false;

            }
        }

    }


    /// <summary>
    /// Tilt and gamepad are exclusive: choosing one writes "True" for it and "False" for the other,
    /// which Update reflects on the two icons.
    /// </summary>
    public void tiltControl()
    {
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }

   
        PlayerPrefs.SetString("tiltControl", "True");
        PlayerPrefs.SetString("GamepadControl", "False");
        PlayerPrefs.Save();
        print("tiltcontrol : " + PlayerPrefs.GetString("tiltControl"));
        print("gamepadcontrol : " + PlayerPrefs.GetString("GamepadControl"));
    }

    /// <summary>
    /// Swaps the level grid for the insert panel and clears levelselection so back() no longer
    /// treats the screen as the level grid.
    /// </summary>
    public void showInsertScreen()
    {
        InsertPanel.SetActive(true);
        levelPanel.SetActive(false);
        levelselection = false;
        // Loading starts 1 s later via Invoke by name.
        Invoke("StartGame", 1f);
    }

    public void gamepadControlFtn()
    {
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }

  
        PlayerPrefs.SetString("tiltControl", "False");
        PlayerPrefs.SetString("GamepadControl", "True");
        PlayerPrefs.Save();
        print("gamepadcontrol : " + PlayerPrefs.GetString("GamepadControl"));
        print("tiltcontrol : " + PlayerPrefs.GetString("tiltControl"));
    }

    /// <summary>
    /// With gamepad control chosen, the gamepad help panel opens first; otherwise it goes straight
    /// to the track carousel. The mode panel is closed in both cases.
    /// </summary>
    public void showgamepadscreen()
    {
        if (PlayerPrefs.GetString("GamepadControl") == "True")
        {
            ishelpScreen = true;
            gamepadpanel.SetActive(true);

            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                audio.PlayOneShot(buttonClick, 0.8f);

            }

        }
        else
        {
            gotoTrackSelection();
        }

        // Clears selectmode so back() from the help screen reaches the ishelpScreen branch.
        closemodeSelectionftn();
        manager.HideBanner();
    }

    /// <summary>
    /// Hides the help panel and clears its flag; back() calls this before reopening the mode panel.
    /// </summary>
    public void closegamepadscreenftn()
    {
        gamepadpanel.SetActive(false);
        ishelpScreen = false;
    }

    /// <summary>
    /// Plays the shared click when the SoundOn key is "True".
    /// </summary>
    public void buttonClickfunx()
    {
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            audio.PlayOneShot(buttonClick, 0.8f);

        }
    }


}
