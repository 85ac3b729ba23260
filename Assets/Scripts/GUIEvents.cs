/*
 * Turns Horizontal-axis input into single-focus menu navigation: one Button in each open panel is
 * made interactable and treated as the highlighted choice. LateUpdate branches by platform and by
 * the loaded scene's name. For each visible panel it steps focus left or right and, on a confirm
 * press, calls MainMenu, CarSelection or SimpleGUI. The Windows editor confirms with E. Other
 * platforms confirm with joystick button 0, and only while the scene reports a gamepad and
 * SwitchGamePadOn is set. MenuCounter, the Next latch and per-panel first-time flags carry focus
 * state from frame to frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GUIEvents : MonoBehaviour
{
    /// <summary>
    /// Holds whichever GUIEvents last ran Start. A later instance overwrites it, and code that
    /// reads it before any Start has run sees null.
    /// </summary>
    public static GUIEvents instance;
    /// <summary>
    /// EnableCameras copies farClipPlane onto each entry. The array itself may be left unassigned,
    /// but a null element inside it would throw when its far plane is set.
    /// </summary>
    public Camera[] cams;
    public bool place;
    public GameObject GamePadDialogue;
    public GameObject warningStatus;
    public Button  JoyStick;
    public Button  Mobile;
    public GameObject Knife;
    /// <summary>
    /// Root of the main menu list. Its items are navigated only while neither Settings nor Quit is
    /// active, so either of those panels opened on top takes over input.
    /// </summary>
    public GameObject MainMenuPanel;
    /// <summary>
    /// Focus order for the main menu: index 0 confirms to MainMenu.showSplashftn and index 1 to
    /// MainMenu.setting. At least two entries, each carrying a Button component, are required
    /// because both indices are written directly every frame the panel is hidden.
    /// </summary>
    public GameObject[] MainMenuItems;

    /// <summary>
    /// While this panel is active in editor or gamepad mode, tapbtn and tiltbtn are forced
    /// non-interactable so that only SettingsItems look focusable.
    /// </summary>
    public GameObject Settings;
    /// <summary>
    /// Confirm dispatch: index 0 to musicftn, 1 to soundftn, 2 to closesettingPanelFtn. The device
    /// gamepad path's first-open step also writes indices 3 and 4, so on those platforms the array
    /// needs at least five entries with Button components.
    /// </summary>
    public GameObject[] SettingsItems;

    /// <summary>
    /// While active it suspends the main-menu list, and its own two items take the stick.
    /// </summary>
    public GameObject Quit;
    /// <summary>
    /// Index 0 confirms to MainMenu.noquit and index 1 to MainMenu.yesquit. Both indices are
    /// written directly, so at least two entries are needed.
    /// </summary>
    public GameObject[] QuitItems;

    /// <summary>
    /// Car-shop panel. It is handled only while track1select is inactive, so opening track
    /// selection moves input to that panel even if the shop stays visible underneath.
    /// </summary>
    public GameObject carshop;
    /// <summary>
    /// Stepping left or right through this list also cycles the car shown, through CarSelection.
    /// Confirm checks only index 0, which calls gotoTrackSelection_custom.
    /// </summary>
    public GameObject[] carshopItems;

    /// <summary>
    /// Handled only while level1select is inactive. Its being active also removes input from the
    /// car shop.
    /// </summary>
    public GameObject track1select;
    /// <summary>
    /// Index 0 confirms to gotoLevelSelection. Left and right also call backTracks or NextTracks
    /// unless the matching CarSelection stop flag is set.
    /// </summary>
    public GameObject[] track1Items;

    /// <summary>
    /// Handled only while track1select is inactive, so the track panel must be hidden before level
    /// choice takes input.
    /// </summary>
    public GameObject level1select;
    /// <summary>
    /// Indices 0 to 4 confirm to Level1 through Level5, so at least five entries are needed.
    /// Stepping only walks the first PlayerPrefs "Mission" entries: with Mission = 3, focus cycles
    /// over 0, 1 and 2.
    /// </summary>
    public GameObject[] level1Items;

    /// <summary>
    /// Shown by gameplay code; it is checked first of the three gameplay panels each frame.
    /// </summary>
    public GameObject pause;
    /// <summary>
    /// Three entries: index 0 confirms to SimpleGUI.Restart, 1 to MainMenu and 2 to resume.
    /// </summary>
    public GameObject[] pauseItems;

    /// <summary>
    /// Checked after pause in the same frame, using the same MenuCounter and Next latch.
    /// </summary>
    public GameObject gameOver;
    /// <summary>
    /// Two entries: index 0 confirms to Restart and index 1 to MainMenu, both on
    /// SimpleGUI.selfInstance.
    /// </summary>
    public GameObject[] gameOverItems;

    /// <summary>
    /// Checked last of the gameplay panels each frame.
    /// </summary>
    public GameObject gameComplete;
    /// <summary>
    /// Three entries: index 0 to Restart, 1 to MainMenu and 2 to LoadNextLevel.
    /// </summary>
    public GameObject[] gameCompleteItems;

    public GameObject videoFailed;

    public GameObject healthPanel;
    public GameObject SkipButton;

    /// <summary>
    /// Focus index shared by every panel and both input paths. It is not cleared when a panel
    /// opens, except when settings are opened from the main menu. A value left by one panel is
    /// therefore the starting point in the next. For example, leaving pause at 2 and pushing right
    /// on the two-item game-over list gives 3, which wraps to 0.
    /// </summary>
    int MenuCounter;
    /// <summary>
    /// Edge latch for the Horizontal axis. It is set after one focus step and cleared only when the
    /// raw axis reads exactly 0. Holding the stick or key therefore moves focus once per push, not
    /// once per frame.
    /// </summary>
    bool Next;
    /// <summary>
    /// Each ...ForFirstTime flag records that its panel has already received default focus since it
    /// last became visible. The hidden-panel branch clears it, so reopening a panel starts again on
    /// index 0.
    /// </summary>
    bool menuForFirstTime;
    bool QuitForFirstTime;
    bool settingForFirstTime;
    bool pauseForFirstTime;
    bool failedForFirstTime;
    bool completeForFirstTime;
    /// <summary>
    /// Set by the confirm that opens settings from the main menu. It is cleared by the next confirm
    /// inside settings, or by enablemusicbutton 0.6 s later. While it is set, a confirm on
    /// SettingsItems[0] does not call musicftn.
    /// </summary>
    bool settingclicked;

    /// <summary>
    /// These three flags do the same job for the car, track and level selection panels in the
    /// CarSelection scene.
    /// </summary>
    bool carselectForFirstTime;
    bool track1selectForFirstTime;
    bool level1selectForFirstTime;

    /// <summary>
    /// Copied to every camera in cams by EnableCameras. A value set in the inspector replaces this
    /// 750 default.
    /// </summary>
    public float farClipPlane = 750;

    /// <summary>
    /// In editor and gamepad mode, this button and tiltbtn are disabled every frame settings is
    /// open. The device touch fallback makes both interactable again every frame.
    /// </summary>
    public GameObject tapbtn;
    public GameObject tiltbtn;

    /// <summary>
    /// Set when the car shop's confirm calls gotoTrackSelection_custom. The track handler skips
    /// gotoLevelSelection for the first confirm it sees while this is set, then clears it. A press
    /// that reaches track selection in the same frame is therefore absorbed.
    /// </summary>
    bool trackselected;
    /// <summary>
    /// Same guard one step later. It is set when the track confirm calls gotoLevelSelection. The
    /// level handler then skips Level1 for the next confirm it handles and clears the flag after
    /// that confirm.
    /// </summary>
    bool levelselected;

    
    /// <summary>
    /// Gamepad mode switch, read by the device path together with each scene script's
    /// gamepadConnected. It is static, so it keeps its value across scene loads and across
    /// GUIEvents instances. The three mode methods below set it.
    /// </summary>
    public static bool SwitchGamePadOn = true;
    /// <summary>
    /// This class only writes it. GamePadOn and AdnroidTVOn keep it opposite to SwitchGamePadOn,
    /// and GamePadOff clears both.
    /// </summary>
    public static bool AndroidTVOn = true;
    /// <summary>
    /// Runs once before this object's first LateUpdate, so the singleton, guard flags and camera
    /// far planes are in place before any menu handling.
    /// </summary>
    void Start()
    {
        instance = this;
        // These guards begin cleared, so the first confirm in each panel is acted on. Start runs
        // again for each new instance after a scene load.
        settingclicked = false;

        trackselected=false;
        levelselected = false;

        // Applies the far plane once at startup. Cameras added to cams later need another call.
        EnableCameras();
    }

    /// <summary>
    /// Public so other code can reapply farClipPlane. It does nothing when cams is unassigned.
    /// </summary>
    public void EnableCameras()
    {
        if (cams != null)
        {
            foreach (Camera cam in cams)
            {
                // Sets each camera's far clipping distance; objects beyond it are not rendered.
                cam.farClipPlane = farClipPlane;
            }
        }
    }

    public void ClimbNow()
    {
    }

    // ------------------------------------- InApps / VideoAds ---------------------------------//

    public void BuyCash()
    {
    }

    public void PurchaseBundle()
    {
    }

    public void SilencerStatusToggle()
    {
    }

    public void WatchVideoDialog()
    {
    }

    IEnumerator CheckVideoStatus1()
    {
        yield return new WaitForSeconds(0f);
    }


    // -------------------------------- Bomb Placing ------------------------------------ //
    public void placeBomb()
    {
        place = true;
    }

    /// <summary>
    /// Gamepad mode: on non-editor platforms, focus navigation then runs whenever the current
    /// scene's script reports gamepadConnected.
    /// </summary>
    public void GamePadOn()
    {
        SwitchGamePadOn = true;
        AndroidTVOn = false;
    }

    /// <summary>
    /// With both flags false, the non-editor gamepad navigation is skipped and every button is
    /// made interactable for touch.
    /// </summary>
    public void GamePadOff()
    {
        SwitchGamePadOn = false;
        AndroidTVOn = false;
    }

    /// <summary>
    /// Turns gamepad mode off, so the device path falls back to making all buttons interactable,
    /// and sets AndroidTVOn.
    /// </summary>
    public void AdnroidTVOn()
    {
        SwitchGamePadOn = false;
        AndroidTVOn = true;
    }

    IEnumerator ActiveKnife()
    {
        yield return new WaitForSeconds(1f);
        Knife.SetActive(true);
    }

    /// <summary>
    /// Runs after every Update in the frame, so panel visibility changed by other scripts this
    /// frame is already settled when focus is applied. Scene blocks match by substring of the
    /// loaded scene name, so "Track1" also matches a name such as "Track10". The gameplay, car and
    /// main menu checks are independent ifs rather than an else chain.
    /// </summary>
    void LateUpdate()
    {

        // The editor branch ignores gamepadConnected and SwitchGamePadOn entirely: navigation
        // always runs and E is the confirm key.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Gameplay scenes: pause, game over and game complete are checked in that order within
            // one frame, all sharing MenuCounter and Next.
            if (Application.loadedLevelName.Contains("Track1") || Application.loadedLevelName.Contains("Track2") || Application.loadedLevelName.Contains("Track3"))
            {

                // While pause is visible, the stick moves focus across pauseItems. While it is
                // hidden, the else branch re-applies default focus every frame.
                if (pause.activeInHierarchy)
                {

                    // First visible frame: focus goes to item 0. MenuCounter keeps its old value,
                    // so the first step is taken from that number rather than from 0.
                    if (!pauseForFirstTime)
                    {
                        pauseForFirstTime = true;
                        pauseItems[0].GetComponent<Button>().interactable = true;
                        pauseItems[1].GetComponent<Button>().interactable = false;
                        pauseItems[2].GetComponent<Button>().interactable = false;
                    }

                    // Only one step per push. Once Next is set, axis input is ignored until the
                    // axis returns to exactly 0 at the end of this scene block.
                    if (!Next)
                    {
                        // The rightward threshold is 0.11077566 and the leftward one -0.21077566,
                        // so the two directions need different stick deflection before a step is
                        // taken.
                        if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                        {
                            Next = true;

                            MenuCounter++;

                            // Forward wrap: with three items, counter 2 steps to 3, which resets
                            // to 0.
                            if (MenuCounter >= pauseItems.Length)
                            {
                                MenuCounter = 0;
                            }

                            // The item whose index equals MenuCounter becomes interactable and the
                            // other two do not, so the confirm check below finds one focused
                            // button.
                            for (int i = 0; i < pauseItems.Length; i++)
                            {
                                if (MenuCounter == i)
                                {
                                    pauseItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    pauseItems[i].GetComponent<Button>().interactable = false;
                                }
                            }

                        }
                        else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                        {
                            Next = true;


                            // Moving left: decrement first, then wrap.
                            MenuCounter--;

                            // From 0 the counter becomes -1 and moves to the last index, which is
                            // 2 for three items.
                            if (MenuCounter < 0)
                            {
                                MenuCounter = pauseItems.Length - 1;
                            }
                            // Walking the array downward leaves the same end state as the forward
                            // loop; only the order of the writes differs.
                            for (int i = pauseItems.Length - 1; i >= 0; i--)
                            {
                                if (MenuCounter == i)
                                {
                                    pauseItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    pauseItems[i].GetComponent<Button>().interactable = false;
                                }
                            }
                        }
                    }
                    // GetKeyDown is true only in the frame E goes down. The else-if chain acts on
                    // the lowest-index interactable item, so one action fires per press.
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (pauseItems[0].GetComponent<Button>().interactable)
                        {
                            // Restart, MainMenu and resume are called on the SimpleGUI instance
                            // reached through its static selfInstance.
                            SimpleGUI.selfInstance.Restart();
                        }
                        else if (pauseItems[1].GetComponent<Button>().interactable)
                        {
                            SimpleGUI.selfInstance.MainMenu();
                        }
                        else if (pauseItems[2].GetComponent<Button>().interactable)
                        {
                            SimpleGUI.selfInstance.resume();
                        }

                    }
                }
                else if (!pause.activeInHierarchy)
                {
                    // Hidden pause: clear the first-time flag and force item 0 as default focus
                    // every frame. The buttons are therefore already in the default state when the
                    // panel appears.
                    pauseForFirstTime = false;
                    pauseItems[0].GetComponent<Button>().interactable = true;
                    pauseItems[1].GetComponent<Button>().interactable = false;
                    pauseItems[2].GetComponent<Button>().interactable = false;
                }
                // Game over uses the same stepping with a length of 2. Right from 1 goes to 2,
                // which wraps to 0; left from 0 goes to 1.
                if (gameOver.activeInHierarchy)
                {

                    // First visible frame gives focus to Restart.
                    if (!failedForFirstTime)
                    {
                        failedForFirstTime = true;
                        gameOverItems[0].GetComponent<Button>().interactable = true;
                        gameOverItems[1].GetComponent<Button>().interactable = false;
                    }

                    if (!Next)
                    {
                        if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                        {
                            Next = true;

                            MenuCounter++;

                            if (MenuCounter >= gameOverItems.Length)
                            {
                                MenuCounter = 0;
                            }

                            for (int i = 0; i < gameOverItems.Length; i++)
                            {
                                if (MenuCounter == i)
                                {
                                    gameOverItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    gameOverItems[i].GetComponent<Button>().interactable = false;
                                }
                            }

                        }
                        else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                        {
                            Next = true;


                            MenuCounter--;

                            if (MenuCounter < 0)
                            {
                                MenuCounter = gameOverItems.Length - 1;
                            }
                            for (int i = gameOverItems.Length - 1; i >= 0; i--)
                            {
                                if (MenuCounter == i)
                                {
                                    gameOverItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    gameOverItems[i].GetComponent<Button>().interactable = false;
                                }
                            }
                        }
                    }

                    // Index 0 confirms to Restart and index 1 to MainMenu. If pause was still
                    // visible this frame, the same E press was already handled above.
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (gameOverItems[0].GetComponent<Button>().interactable)
                        {
                            SimpleGUI.selfInstance.Restart();
                        }
                        else if (gameOverItems[1].GetComponent<Button>().interactable)
                        {
                            SimpleGUI.selfInstance.MainMenu();
                        }

                    }
                }
                else if (!gameOver.activeInHierarchy)
                {
                    // Hidden game over: reset the flag and keep item 0 focused by default.
                    failedForFirstTime = false;
                    gameOverItems[0].GetComponent<Button>().interactable = true;
                    gameOverItems[1].GetComponent<Button>().interactable = false;
                }


                // Game complete mirrors pause with three items. Right from 2 wraps to 0, and left
                // from 0 wraps to 2.
                if (gameComplete.activeInHierarchy)
                {

                    // First visible frame gives focus to Restart, with MainMenu and LoadNextLevel
                    // cleared.
                    if (!completeForFirstTime)
                    {
                        completeForFirstTime = true;
                        gameCompleteItems[0].GetComponent<Button>().interactable = true;
                        gameCompleteItems[1].GetComponent<Button>().interactable = false;
                        gameCompleteItems[2].GetComponent<Button>().interactable = false;
                    }

                    if (!Next)
                    {
                        if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                        {
                            Next = true;

                            MenuCounter++;

                            if (MenuCounter >= gameCompleteItems.Length)
                            {
                                MenuCounter = 0;
                            }

                            for (int i = 0; i < gameCompleteItems.Length; i++)
                            {
                                if (MenuCounter == i)
                                {
                                    gameCompleteItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    gameCompleteItems[i].GetComponent<Button>().interactable = false;
                                }
                            }

                        }
                        else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                        {
                            Next = true;


                            MenuCounter--;

                            if (MenuCounter < 0)
                            {
                                MenuCounter = gameCompleteItems.Length - 1;
                            }
                            for (int i = gameCompleteItems.Length - 1; i >= 0; i--)
                            {
                                if (MenuCounter == i)
                                {
                                    gameCompleteItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    gameCompleteItems[i].GetComponent<Button>().interactable = false;
                                }
                            }
                        }
                    }

                    // Index 2 confirms to SimpleGUI.LoadNextLevel; indices 0 and 1 act as on the
                    // other gameplay panels.
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (gameCompleteItems[0].GetComponent<Button>().interactable)
                        {
                            SimpleGUI.selfInstance.Restart();
                        }
                        else if (gameCompleteItems[1].GetComponent<Button>().interactable)
                        {
                            SimpleGUI.selfInstance.MainMenu();
                        }
                        else if (gameCompleteItems[2].GetComponent<Button>().interactable)
                        {
                            SimpleGUI.selfInstance.LoadNextLevel();
                        }
                    }
                }
                else if (!gameComplete.activeInHierarchy)
                {
                    // Hidden game complete: reset the flag and the three default states.
                    completeForFirstTime = false;
                    gameCompleteItems[0].GetComponent<Button>().interactable = true;
                    gameCompleteItems[1].GetComponent<Button>().interactable = false;
                    gameCompleteItems[2].GetComponent<Button>().interactable = false;
                }
                // Releasing the stick ends the latch, allowing the next push to step again. A
                // keyboard axis reads exactly 0 with no key held; an analog stick reads 0 only
                // inside its configured dead zone.
                if (Input.GetAxisRaw("Horizontal") == 0)
                {
                    Next = false;
                }
            }
            
            // Car-selection scene: three stacked panels (car shop, track, level). The
            // activeInHierarchy conditions on the other panels decide which one owns input. The
            // blocks run in that order, so a panel opened by an earlier block's confirm can see
            // the same press later in this frame.
            if (Application.loadedLevelName.Contains("CarSelection"))
            {
                // The car shop takes input only while track selection is not shown on top of it.
                if (carshop.activeInHierarchy && !track1select.activeInHierarchy)
                {
                    // First visible frame focuses item 0; this panel's confirm reads only that
                    // item.
                    if (!carselectForFirstTime)
                    {
                        carselectForFirstTime = true;
                        carshopItems[0].GetComponent<Button>().interactable = true;
                    }

                    if (!Next)
                    {
                        // A rightward push also shows the next car through MoveCar1, but only
                        // while CarSelection.showNextbtn_car is set. When that flag is false the
                        // push does nothing and Next stays clear.
                        if (Input.GetAxisRaw("Horizontal") > 0.11077566f && CarSelection.showNextbtn_car)
                        {
                            print("m next");
                            CarSelection.selfInstance.MoveCar1();
                            Next = true;

                            MenuCounter++;

                            // Wraps like the other lists. With a single item the counter always
                            // returns to 0, so item 0 stays focused and confirm keeps working.
                            if (MenuCounter >= carshopItems.Length)
                            {
                                MenuCounter = 0;
                            }

                            for (int i = 0; i < carshopItems.Length; i++)
                            {
                                if (MenuCounter == i)
                                {
                                    carshopItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    carshopItems[i].GetComponent<Button>().interactable = false;
                                }
                            }

                        }
                        else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f) && CarSelection.showPreviousbtn_car)
                        {
                            print("m previous");
                            // Leftward pushes call previouscars, gated by showPreviousbtn_car in
                            // the same way as the rightward gate.
                            CarSelection.selfInstance.previouscars();
                            Next = true;


                            MenuCounter--;

                            if (MenuCounter < 0)
                            {
                                MenuCounter = carshopItems.Length - 1;
                            }
                            for (int i = carshopItems.Length - 1; i >= 0; i--)
                            {
                                if (MenuCounter == i)
                                {
                                    carshopItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    carshopItems[i].GetComponent<Button>().interactable = false;
                                }
                            }
                        }
                    }

                    // Confirm requires item 0 to be focused. trackselected is raised right after,
                    // so the track handler later in this frame ignores this same press if
                    // gotoTrackSelection_custom has already shown that panel.
                    if (Input.GetKeyDown(KeyCode.E) && carshopItems[0].GetComponent<Button>().interactable)
                    {
                        CarSelection.selfInstance.gotoTrackSelection_custom();
                        trackselected = true;
                    }
                }
                else
                {
                    // Car shop hidden or covered by track selection: reset its flag and keep item
                    // 0 focusable for the next time it takes input.
                    carselectForFirstTime = false;
                    carshopItems[0].GetComponent<Button>().interactable = true;
                }
                // Track selection takes input while visible and not covered by level selection.
                if (track1select.activeInHierarchy && !level1select.activeInHierarchy)
                {
                    // First visible frame focuses item 0, which is the item confirm checks.
                    if (!track1selectForFirstTime)
                    {
                        track1selectForFirstTime = true;
                        track1Items[0].GetComponent<Button>().interactable = true;
                    }

                    if (!Next)
                    {
                        // NextTracks runs only when CarSelection.stopnextbool is false. When it is
                        // true, the push is ignored and the latch stays clear.
                        if (Input.GetAxisRaw("Horizontal") > 0.11077566f && !CarSelection.stopnextbool)
                        {
                            print("m forward");
                            CarSelection.selfInstance.NextTracks();
                            Next = true;


                            MenuCounter++;

                            if (MenuCounter >= track1Items.Length)
                            {
                                MenuCounter = 0;
                            }

                            for (int i = 0; i < track1Items.Length; i++)
                            {
                                if (MenuCounter == i)
                                {
                                    track1Items[i].GetComponent<Button>().interactable = true;
                                }

                            }
                        }
                        else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f) && !CarSelection.stopbackbool)
                        {
                            print("m back");
                            // backTracks is gated by stopbackbool, matching the forward gate.
                            CarSelection.selfInstance.backTracks();
                            Next = true;


                            MenuCounter--;

                            if (MenuCounter < 0)
                            {
                                MenuCounter = track1Items.Length - 1;
                            }
                            for (int i = track1Items.Length - 1; i >= 0; i--)
                            {
                                if (MenuCounter == i)
                                {
                                    track1Items[i].GetComponent<Button>().interactable = true;

                                }

                            }

                        }
                    }

                    // gotoLevelSelection runs only when item 0 is focused and trackselected is
                    // clear. trackselected is cleared on every confirm, so the press carried over
                    // from the car shop is consumed and the next one proceeds.
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                       

                        if(track1Items[0].GetComponent<Button>().interactable && !trackselected)
                        {
                            CarSelection.selfInstance.gotoLevelSelection();
                            levelselected = true;
                        }


                        trackselected=false;
                           
                    }
                }
                else
                {
                    // When hidden or covered, the flag resets and item 0 is kept interactable.
                    track1selectForFirstTime = false;
                    track1Items[0].GetComponent<Button>().interactable = true;
                }
                // Level selection takes input while visible and not covered by track selection.
                if (level1select.activeInHierarchy && !track1select.activeInHierarchy)
                {
                    // Five indices are written directly here and in the hidden branch, so
                    // level1Items must hold at least five entries.
                    if (!level1selectForFirstTime)
                    {
                        level1selectForFirstTime = true;
                        level1Items[0].GetComponent<Button>().interactable = true;
                        level1Items[1].GetComponent<Button>().interactable = false;
                        level1Items[2].GetComponent<Button>().interactable = false;
                        level1Items[3].GetComponent<Button>().interactable = false;
                        level1Items[4].GetComponent<Button>().interactable = false;
                    }

                    if (!Next)
                    {
                        if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                        {
                            Next = true;

                            // The range is the stored "Mission" count, not level1Items.Length, and
                            // PlayerPrefs.GetInt returns 0 when the key is missing. With Mission =
                            // 4, counter 3 steps to 4 and wraps to 0. With Mission = 0 the counter
                            // stays 0 and the loop below does nothing.
                            MenuCounter++;
                            // Logs the stored Mission count on each rightward step.
                            print(PlayerPrefs.GetInt("Mission"));
                            if (MenuCounter >= PlayerPrefs.GetInt("Mission"))
                            {
                                MenuCounter = 0;
                            }

                            // The focused item is enlarged through Levelscale and the others go
                            // back through origscale. Items at or beyond Mission are not touched.
                            for (int i = 0; i < PlayerPrefs.GetInt("Mission"); i++)
                            {
                                if (MenuCounter == i)
                                {
                                    level1Items[i].GetComponent<Button>().interactable = true;
                                    CarSelection.selfInstance.Levelscale(i);

                                    // Moving right calls moveslider only when focus lands on index
                                    // 3.
                                    if (i == 3)
                                    {
                                        CarSelection.selfInstance.moveslider(i);
                                    }
                                }
                                else
                                {
                                    level1Items[i].GetComponent<Button>().interactable = false;
                                    CarSelection.selfInstance.origscale(i);

                                }
                            }
                        }
                        else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                        {
                            Next = true;
                            

                            MenuCounter--;

                            if (MenuCounter < 0)
                            {
                                // Leftward wrap lands on Mission - 1: with Mission = 4, counter -1
                                // becomes 3.
                                MenuCounter = PlayerPrefs.GetInt("Mission")-1;
                            }
                            for (int i = PlayerPrefs.GetInt("Mission") -1; i >= 0; i--)
                            {
                                if (MenuCounter == i)
                                {
                                    level1Items[i].GetComponent<Button>().interactable = true;
                                    CarSelection.selfInstance.Levelscale(i);
                                    // Moving left calls moveslider only when focus lands on index
                                    // 1.
                                    if (i == 1)
                                    {
                                        CarSelection.selfInstance.moveslider(i);
                                    }
                                }
                                else
                                {
                                    level1Items[i].GetComponent<Button>().interactable = false;
                                    CarSelection.selfInstance.origscale(i);
                                }
                            }
                        }
                    }

                    // Confirm calls the LevelN for the lowest focused index from 0 to 4. Level1 is
                    // skipped while levelselected is set, which absorbs the press carried over
                    // from track selection. When skipped, the chain moves on, but item 0 is
                    // normally the only focused item then.
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (level1Items[0].GetComponent<Button>().interactable && !levelselected)
                        {
                            CarSelection.selfInstance.Level1();
                        }
                        else if (level1Items[1].GetComponent<Button>().interactable)
                        {
                            CarSelection.selfInstance.Level2();
                        }
                        else if (level1Items[2].GetComponent<Button>().interactable)
                        {

                            CarSelection.selfInstance.Level3();
                        }
                        else if (level1Items[3].GetComponent<Button>().interactable)
                        {
                            CarSelection.selfInstance.Level4();
                        }
                        else if (level1Items[4].GetComponent<Button>().interactable)
                        {
                            CarSelection.selfInstance.Level5();
                        }
                        // Cleared after every confirm, so only one press is ever absorbed.
                        levelselected = false;

                    }
                }
                else
                {
                    // Hidden or covered: reset the flag and restore focus to item 0 with items 1
                    // to 4 cleared.
                    level1selectForFirstTime = false;
                    level1Items[0].GetComponent<Button>().interactable = true;
                    level1Items[1].GetComponent<Button>().interactable = false;
                    level1Items[2].GetComponent<Button>().interactable = false;
                    level1Items[3].GetComponent<Button>().interactable = false;
                    level1Items[4].GetComponent<Button>().interactable = false;
                }
                // Latch release for the car-selection blocks, evaluated once after all three
                // panels.
                if (Input.GetAxisRaw("Horizontal") == 0)
                {
                    Next = false;
                }
            }

            // Main menu scene: the main list, Quit and Settings blocks run in that order each
            // frame.
            if (Application.loadedLevelName.Contains("MainMenu"))
            {
                // The list takes input only when Settings and Quit are both closed, though the
                // panel itself may still be active underneath them.
                if (MainMenuPanel.activeInHierarchy && !Settings.activeInHierarchy && !Quit.activeInHierarchy)
                {
                    
                    // First visible frame focuses item 0, which confirms to showSplashftn.
                    if (!menuForFirstTime)
                    {
                        menuForFirstTime = true;
                        MainMenuItems[0].GetComponent<Button>().interactable = true;
                        MainMenuItems[1].GetComponent<Button>().interactable = false;

                    }

                    if (!Next)
                    {
                        if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                        {
                            Next = true;
                            MenuCounter++;

                            if (MenuCounter >= MainMenuItems.Length)
                            {
                                MenuCounter = 0;
                            }

                            for (int i = 0; i < MainMenuItems.Length; i++)
                            {
                                if (MenuCounter == i)
                                {
                                    MainMenuItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    MainMenuItems[i].GetComponent<Button>().interactable = false;
                                }
                            }

                        }
                        else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                        {
                            Next = true;

                            MenuCounter--;

                            if (MenuCounter < 0)
                            {
                                MenuCounter = MainMenuItems.Length - 1;
                            }
                            for (int i = MainMenuItems.Length - 1; i >= 0; i--)
                            {
                                if (MenuCounter == i)
                                {
                                    MainMenuItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    MainMenuItems[i].GetComponent<Button>().interactable = false;
                                }
                            }
                        }
                    }


                    // Index 0 calls showSplashftn. Index 1 opens settings, resets MenuCounter so
                    // settings stepping counts from 0, and raises settingclicked. Invoke clears
                    // that flag by method name after 0.6 s, so renaming enablemusicbutton silently
                    // stops the timer.
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (MainMenuItems[0].GetComponent<Button>().interactable)
                        {
                            MainMenu.selfInstance.showSplashftn();
                        }
                        else if (MainMenuItems[1].GetComponent<Button>().interactable)
                        {
                            MainMenu.selfInstance.setting();
                            MenuCounter = 0;
                            settingclicked = true;
                            Invoke("enablemusicbutton", 0.6f);
                        }

                    }
                }
                else if (!MainMenuPanel.activeInHierarchy)
                {
                    // This reset runs only when MainMenuPanel itself is inactive. While Settings
                    // or Quit covers it, its item states are left as they were.
                    menuForFirstTime = false;
                    MainMenuItems[0].GetComponent<Button>().interactable = true;
                    MainMenuItems[1].GetComponent<Button>().interactable = false;
                }




                // Quit takes input whenever it is active; its presence also blocks the main list
                // above.
                if (Quit.activeInHierarchy)
                {

                    

                    // First visible frame focuses index 0, so a quick confirm chooses noquit
                    // rather than yesquit.
                    if (!QuitForFirstTime)
                    {
                        QuitForFirstTime = true;
                        QuitItems[0].GetComponent<Button>().interactable = true;
                        QuitItems[1].GetComponent<Button>().interactable = false;
                    }

                    if (!Next)
                    {
                        if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                        {
                            Next = true;

                            MenuCounter++;

                            if (MenuCounter >= QuitItems.Length)
                            {
                                MenuCounter = 0;
                            }

                            for (int i = 0; i < QuitItems.Length; i++)
                            {
                                if (MenuCounter == i)
                                {
                                    QuitItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    QuitItems[i].GetComponent<Button>().interactable = false;
                                }
                            }

                        }
                        else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                        {
                            Next = true;
                            

                            MenuCounter--;

                            if (MenuCounter < 0)
                            {
                                MenuCounter = QuitItems.Length - 1;
                            }
                            for (int i = QuitItems.Length - 1; i >= 0; i--)
                            {
                                if (MenuCounter == i)
                                {
                                    QuitItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    QuitItems[i].GetComponent<Button>().interactable = false;
                                }
                            }
                        }
                    }

                    // Index 0 confirms to noquit and index 1 to yesquit on the MainMenu instance.
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (QuitItems[0].GetComponent<Button>().interactable)
                        {
                            MainMenu.selfInstance.noquit();

                        }
                        else if (QuitItems[1].GetComponent<Button>().interactable)
                        {
                            MainMenu.selfInstance.yesquit();

                        }

                    }
                }
                else if (!Quit.activeInHierarchy)
                {
                    // Hidden quit: reset the flag and put default focus back on noquit.
                    QuitForFirstTime = false;
                    QuitItems[0].GetComponent<Button>().interactable = true;
                    QuitItems[1].GetComponent<Button>().interactable = false;
                }



                // Settings takes input whenever active, independent of MainMenuPanel.
                if (Settings.activeInHierarchy)
                {

                    // Tap and tilt are disabled every frame settings is open. Nothing in the
                    // editor branch turns them back on.
                    tapbtn.GetComponent<Button>().interactable = false;
                    tiltbtn.GetComponent<Button>().interactable = false;


                    // The editor path's first-open step writes indices 0 to 2 only.
                    if (!settingForFirstTime)
                    {
                        settingForFirstTime = true;
                        SettingsItems[0].GetComponent<Button>().interactable = true;
                        SettingsItems[1].GetComponent<Button>().interactable = false;
                        SettingsItems[2].GetComponent<Button>().interactable = false;
                    }

                    if (!Next)
                    {
                        if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                        {
                            Next = true;

                            MenuCounter++;

                            if (MenuCounter >= SettingsItems.Length)
                            {
                                MenuCounter = 0;
                            }

                            for (int i = 0; i < SettingsItems.Length; i++)
                            {
                                if (MenuCounter == i)
                                {
                                    SettingsItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    SettingsItems[i].GetComponent<Button>().interactable = false;
                                }
                            }

                        }
                        else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                        {
                            Next = true;

                            MenuCounter--;

                            if (MenuCounter < 0)
                            {
                                MenuCounter = SettingsItems.Length - 1;
                            }
                            for (int i = SettingsItems.Length - 1; i >= 0; i--)
                            {
                                if (MenuCounter == i)
                                {
                                    SettingsItems[i].GetComponent<Button>().interactable = true;
                                }
                                else
                                {
                                    SettingsItems[i].GetComponent<Button>().interactable = false;
                                }
                            }
                        }
                    }

                    // Items 0 and 1 form an if/else-if pair, but item 2 is a separate check. Music
                    // or sound and then close could therefore all run on one press if item 2 were
                    // also interactable. musicftn is skipped while settingclicked is set, and the
                    // flag is cleared after any confirm here.
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (SettingsItems[0].GetComponent<Button>().interactable && !settingclicked)
                        {
                            MainMenu.selfInstance.musicftn();
                        }
                        else if (SettingsItems[1].GetComponent<Button>().interactable)
                        {
                            MainMenu.selfInstance.soundftn();

                        }

                        if (SettingsItems[2].GetComponent<Button>().interactable)
                        {
                            MainMenu.selfInstance.closesettingPanelFtn();

                        }

                        settingclicked = false;
                    }
                }
                else if (!Settings.activeInHierarchy)
                {
                    // Hidden settings: reset the flag and default focus on item 0. Only indices 0
                    // to 2 are written.
                    settingForFirstTime = false;
                    SettingsItems[0].GetComponent<Button>().interactable = true;
                    SettingsItems[1].GetComponent<Button>().interactable = false;
                    SettingsItems[2].GetComponent<Button>().interactable = false;
                }
                // Latch release for the main menu scene, after all three panels.
                if (Input.GetAxisRaw("Horizontal") == 0)
                {
                    Next = false;
                }
            }
        }
        else
        {
            // Non-editor platforms: the same panels as the editor branch, with joystick button 0
            // replacing E as confirm. Each scene block first requires its own script's
            // gamepadConnected together with SwitchGamePadOn.
            if (Application.loadedLevelName.Contains("MainMenu"))
            {
                // MainMenu.gamepadConnected is maintained by MainMenu. When it is false, or gamepad
                // mode is off, the else branch below makes every button tappable.
                if (MainMenu.gamepadConnected && SwitchGamePadOn)
                {
                    // Same main-list stepping and wrap as the editor branch.
                    if (MainMenuPanel.activeInHierarchy && !Settings.activeInHierarchy && !Quit.activeInHierarchy)
                    {
                        if (!menuForFirstTime)
                        {
                            menuForFirstTime = true;
                            MainMenuItems[0].GetComponent<Button>().interactable = true;
                            MainMenuItems[1].GetComponent<Button>().interactable = false;

                        }

                        if (!Next)
                        {
                            if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                            {
                                Next = true;
                                MenuCounter++;

                                if (MenuCounter >= MainMenuItems.Length)
                                {
                                    MenuCounter = 0;
                                }

                                for (int i = 0; i < MainMenuItems.Length; i++)
                                {
                                    if (MenuCounter == i)
                                    {
                                        MainMenuItems[i].GetComponent<Button>().interactable = true;
                                    }
                                    else
                                    {
                                        MainMenuItems[i].GetComponent<Button>().interactable = false;
                                    }
                                }

                            }
                            else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                            {
                                Next = true;

                                MenuCounter--;

                                if (MenuCounter < 0)
                                {
                                    MenuCounter = MainMenuItems.Length - 1;
                                }
                                for (int i = MainMenuItems.Length - 1; i >= 0; i--)
                                {
                                    if (MenuCounter == i)
                                    {
                                        MainMenuItems[i].GetComponent<Button>().interactable = true;
                                    }
                                    else
                                    {
                                        MainMenuItems[i].GetComponent<Button>().interactable = false;
                                    }
                                }
                            }
                        }


                        // Joystick confirm. Opening settings here also resets MenuCounter and arms
                        // the settingclicked guard with the 0.6 s Invoke.
                        if (Input.GetButtonDown("joystick button 0"))
                        {
                            if (MainMenuItems[0].GetComponent<Button>().interactable)
                            {
                                MainMenu.selfInstance.showSplashftn();
                            }
                            else if (MainMenuItems[1].GetComponent<Button>().interactable)
                            {
                                MainMenu.selfInstance.setting();
                                MenuCounter = 0;
                                settingclicked = true;
                                Invoke("enablemusicbutton", 0.6f);
                            }

                        }
                    }
                    else if (!MainMenuPanel.activeInHierarchy)
                    {
                        // Hidden main panel: reset its flag and default focus.
                        menuForFirstTime = false;
                        MainMenuItems[0].GetComponent<Button>().interactable = true;
                        MainMenuItems[1].GetComponent<Button>().interactable = false;
                    }




                    // Quit handling matches the editor branch, apart from the confirm input.
                    if (Quit.activeInHierarchy)
                    {



                        if (!QuitForFirstTime)
                        {
                            QuitForFirstTime = true;
                            QuitItems[0].GetComponent<Button>().interactable = true;
                            QuitItems[1].GetComponent<Button>().interactable = false;
                        }

                        if (!Next)
                        {
                            if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                            {
                                Next = true;

                                MenuCounter++;

                                if (MenuCounter >= QuitItems.Length)
                                {
                                    MenuCounter = 0;
                                }

                                for (int i = 0; i < QuitItems.Length; i++)
                                {
                                    if (MenuCounter == i)
                                    {
                                        QuitItems[i].GetComponent<Button>().interactable = true;
                                    }
                                    else
                                    {
                                        QuitItems[i].GetComponent<Button>().interactable = false;
                                    }
                                }

                            }
                            else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                            {
                                Next = true;


                                MenuCounter--;

                                if (MenuCounter < 0)
                                {
                                    MenuCounter = QuitItems.Length - 1;
                                }
                                for (int i = QuitItems.Length - 1; i >= 0; i--)
                                {
                                    if (MenuCounter == i)
                                    {
                                        QuitItems[i].GetComponent<Button>().interactable = true;
                                    }
                                    else
                                    {
                                        QuitItems[i].GetComponent<Button>().interactable = false;
                                    }
                                }
                            }
                        }

                        // Index 0 confirms to noquit and index 1 to yesquit.
                        if (Input.GetButtonDown("joystick button 0"))
                        {
                            if (QuitItems[0].GetComponent<Button>().interactable)
                            {
                                MainMenu.selfInstance.noquit();

                            }
                            else if (QuitItems[1].GetComponent<Button>().interactable)
                            {
                                MainMenu.selfInstance.yesquit();

                            }

                        }
                    }
                    else if (!Quit.activeInHierarchy)
                    {
                        QuitForFirstTime = false;
                        QuitItems[0].GetComponent<Button>().interactable = true;
                        QuitItems[1].GetComponent<Button>().interactable = false;
                    }



                    // Settings on device gamepad: tap and tilt are disabled and SettingsItems take
                    // the stick.
                    if (Settings.activeInHierarchy)
                    {
                        tapbtn.GetComponent<Button>().interactable = false;
                        tiltbtn.GetComponent<Button>().interactable = false;


                        // This first-open step writes indices 0 to 4, so SettingsItems needs at
                        // least five Button entries here. The stepping loops use the full array
                        // length, so every entry is reachable by the stick.
                        if (!settingForFirstTime)
                        {
                            settingForFirstTime = true;
                            SettingsItems[0].GetComponent<Button>().interactable = true;
                            SettingsItems[1].GetComponent<Button>().interactable = false;
                            SettingsItems[2].GetComponent<Button>().interactable = false;
                            SettingsItems[3].GetComponent<Button>().interactable = false;
                            SettingsItems[4].GetComponent<Button>().interactable = false;
                        }

                        if (!Next)
                        {
                            if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                            {
                                Next = true;

                                MenuCounter++;

                                if (MenuCounter >= SettingsItems.Length)
                                {
                                    MenuCounter = 0;
                                }

                                for (int i = 0; i < SettingsItems.Length; i++)
                                {
                                    if (MenuCounter == i)
                                    {
                                        SettingsItems[i].GetComponent<Button>().interactable = true;
                                    }
                                    else
                                    {
                                        SettingsItems[i].GetComponent<Button>().interactable = false;
                                    }
                                }

                            }
                            else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                            {
                                Next = true;

                                MenuCounter--;

                                if (MenuCounter < 0)
                                {
                                    MenuCounter = SettingsItems.Length - 1;
                                }
                                for (int i = SettingsItems.Length - 1; i >= 0; i--)
                                {
                                    if (MenuCounter == i)
                                    {
                                        SettingsItems[i].GetComponent<Button>().interactable = true;
                                    }
                                    else
                                    {
                                        SettingsItems[i].GetComponent<Button>().interactable = false;
                                    }
                                }
                            }
                        }

                        // Same dispatch as the editor branch, with the music action guarded by
                        // settingclicked. Entries beyond index 2 have no confirm action.
                        if (Input.GetButtonDown("joystick button 0"))
                        {
                            if (SettingsItems[0].GetComponent<Button>().interactable && !settingclicked)
                            {
                                MainMenu.selfInstance.musicftn();
                            }
                            else if (SettingsItems[1].GetComponent<Button>().interactable)
                            {
                                MainMenu.selfInstance.soundftn();

                            }

                            if (SettingsItems[2].GetComponent<Button>().interactable)
                            {
                                MainMenu.selfInstance.closesettingPanelFtn();

                            }

                            settingclicked = false;
                        }

                    }
                    else if (!Settings.activeInHierarchy)
                    {
                        // The hidden reset writes only indices 0 to 2; entries 3 and 4 keep
                        // whatever state they had until the next first-open.
                        settingForFirstTime = false;
                        SettingsItems[0].GetComponent<Button>().interactable = true;
                        SettingsItems[1].GetComponent<Button>().interactable = false;
                        SettingsItems[2].GetComponent<Button>().interactable = false;
                    }
                    // Latch release for the device main-menu path.
                    if (Input.GetAxisRaw("Horizontal") == 0)
                    {
                        Next = false;
                    }
                }
                else
                {
                    // Touch fallback: no gamepad is reported or gamepad mode is off. Every
                    // main-menu, quit and settings item becomes interactable every frame, so no
                    // single focus is kept.
                    for (int i = 0; i < QuitItems.Length; i++)
                    {
                        QuitItems[i].GetComponent<Button>().interactable = true;
                    }
                    for (int i = 0; i < MainMenuItems.Length; i++)
                    {
                        MainMenuItems[i].GetComponent<Button>().interactable = true;
                    }
                    for (int i = 0; i < SettingsItems.Length; i++)
                    {
                        SettingsItems[i].GetComponent<Button>().interactable = true;
                    }
                    // Restores tap and tilt that the settings gamepad handling disabled.
                    tapbtn.GetComponent<Button>().interactable = true;
                    tiltbtn.GetComponent<Button>().interactable = true;
                }
            }
            else
            {
                
            }
            // Car-selection scene on device, gated on CarSelection.gamepadConnected and
            // SwitchGamePadOn.
            if (Application.loadedLevelName.Contains("CarSelection"))
            {
                if (CarSelection.gamepadConnected && SwitchGamePadOn)
                {
                    // Car shop handling matches the editor branch; only the confirm input differs.
                    if (carshop.activeInHierarchy && !track1select.activeInHierarchy)
                    {
                        if (!carselectForFirstTime)
                        {
                            carselectForFirstTime = true;
                            carshopItems[0].GetComponent<Button>().interactable = true;
                        }

                        if (!Next)
                        {
                            // MoveCar1 runs only while showNextbtn_car is set; the counter and
                            // focus change only when it does.
                            if (Input.GetAxisRaw("Horizontal") > 0.11077566f && CarSelection.showNextbtn_car)
                            {
                                print("m next");
                                CarSelection.selfInstance.MoveCar1();
                                Next = true;

                                MenuCounter++;

                                if (MenuCounter >= carshopItems.Length)
                                {
                                    MenuCounter = 0;
                                }

                                for (int i = 0; i < carshopItems.Length; i++)
                                {
                                    if (MenuCounter == i)
                                    {
                                        carshopItems[i].GetComponent<Button>().interactable = true;
                                    }
                                    else
                                    {
                                        carshopItems[i].GetComponent<Button>().interactable = false;
                                    }
                                }

                            }
                            else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f) && CarSelection.showPreviousbtn_car)
                            {
                                print("m previous");
                                CarSelection.selfInstance.previouscars();
                                Next = true;


                                MenuCounter--;

                                if (MenuCounter < 0)
                                {
                                    MenuCounter = carshopItems.Length - 1;
                                }
                                for (int i = carshopItems.Length - 1; i >= 0; i--)
                                {
                                    if (MenuCounter == i)
                                    {
                                        carshopItems[i].GetComponent<Button>().interactable = true;
                                    }
                                    else
                                    {
                                        carshopItems[i].GetComponent<Button>().interactable = false;
                                    }
                                }
                            }
                        }

                        // Confirm on item 0 leaves for track selection and arms trackselected for
                        // the track handler below.
                        if (Input.GetButtonDown("joystick button 0") && carshopItems[0].GetComponent<Button>().interactable)
                        {
                            CarSelection.selfInstance.gotoTrackSelection_custom();
                            trackselected = true;
                        }
                    }
                    else
                    {
                        carselectForFirstTime = false;
                        carshopItems[0].GetComponent<Button>().interactable = true;
                    }
                    // Track handling matches the editor branch, including the stop-flag gates on
                    // stepping.
                    if (track1select.activeInHierarchy && !level1select.activeInHierarchy)
                    {
                        if (!track1selectForFirstTime)
                        {
                            track1selectForFirstTime = true;
                            track1Items[0].GetComponent<Button>().interactable = true;
                        }

                        if (!Next)
                        {
                            // NextTracks is skipped while stopnextbool is set.
                            if (Input.GetAxisRaw("Horizontal") > 0.11077566f && !CarSelection.stopnextbool)
                            {
                                print("m forward");
                                CarSelection.selfInstance.NextTracks();
                                Next = true;


                                MenuCounter++;

                                if (MenuCounter >= track1Items.Length)
                                {
                                    MenuCounter = 0;
                                }

                                for (int i = 0; i < track1Items.Length; i++)
                                {
                                    if (MenuCounter == i)
                                    {
                                        track1Items[i].GetComponent<Button>().interactable = true;
                                    }

                                }
                            }
                            else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f) && !CarSelection.stopbackbool)
                            {
                                print("m back");
                                CarSelection.selfInstance.backTracks();
                                Next = true;


                                MenuCounter--;

                                if (MenuCounter < 0)
                                {
                                    MenuCounter = track1Items.Length - 1;
                                }
                                for (int i = track1Items.Length - 1; i >= 0; i--)
                                {
                                    if (MenuCounter == i)
                                    {
                                        track1Items[i].GetComponent<Button>().interactable = true;

                                    }

                                }

                            }
                        }

                        // Confirm is ignored once while trackselected is set, then proceeds.
                        // levelselected is raised for the level handler.
                        if (Input.GetButtonDown("joystick button 0"))
                        {


                            if (track1Items[0].GetComponent<Button>().interactable && !trackselected)
                            {
                                CarSelection.selfInstance.gotoLevelSelection();
                                levelselected = true;
                            }


                            trackselected = false;

                        }
                    }
                    else
                    {
                        track1selectForFirstTime = false;
                        track1Items[0].GetComponent<Button>().interactable = true;
                    }
                    // Level handling matches the editor branch, stepping over the first "Mission"
                    // entries only.
                    if (level1select.activeInHierarchy && !track1select.activeInHierarchy)
                    {
                        if (!level1selectForFirstTime)
                        {
                            level1selectForFirstTime = true;
                            level1Items[0].GetComponent<Button>().interactable = true;
                            level1Items[1].GetComponent<Button>().interactable = false;
                            level1Items[2].GetComponent<Button>().interactable = false;
                            level1Items[3].GetComponent<Button>().interactable = false;
                            level1Items[4].GetComponent<Button>().interactable = false;
                        }

                        if (!Next)
                        {
                            // Right wraps at the Mission count; moveslider fires on landing at
                            // index 3.
                            if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                            {
                                Next = true;

                                MenuCounter++;
                                print(PlayerPrefs.GetInt("Mission"));
                                if (MenuCounter >= PlayerPrefs.GetInt("Mission"))
                                {
                                    MenuCounter = 0;
                                }

                                for (int i = 0; i < PlayerPrefs.GetInt("Mission"); i++)
                                {
                                    if (MenuCounter == i)
                                    {
                                        level1Items[i].GetComponent<Button>().interactable = true;
                                        CarSelection.selfInstance.Levelscale(i);

                                        if (i == 3)
                                        {
                                            CarSelection.selfInstance.moveslider(i);
                                        }
                                    }
                                    else
                                    {
                                        level1Items[i].GetComponent<Button>().interactable = false;
                                        CarSelection.selfInstance.origscale(i);

                                    }
                                }
                            }
                            else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                            {
                                Next = true;

                                MenuCounter--;

                                if (MenuCounter < 0)
                                {
                                    MenuCounter = PlayerPrefs.GetInt("Mission") - 1;
                                }
                                for (int i = PlayerPrefs.GetInt("Mission") - 1; i >= 0; i--)
                                {
                                    if (MenuCounter == i)
                                    {
                                        level1Items[i].GetComponent<Button>().interactable = true;
                                        CarSelection.selfInstance.Levelscale(i);
                                        if (i == 1)
                                        {
                                            CarSelection.selfInstance.moveslider(i);
                                        }
                                    }
                                    else
                                    {
                                        level1Items[i].GetComponent<Button>().interactable = false;
                                        CarSelection.selfInstance.origscale(i);
                                    }
                                }
                            }
                        }

                        // Confirm dispatch to Level1 through Level5, with Level1 guarded by
                        // levelselected, which is cleared afterward.
                        if (Input.GetButtonDown("joystick button 0"))
                        {
                            if (level1Items[0].GetComponent<Button>().interactable && !levelselected)
                            {
                                CarSelection.selfInstance.Level1();
                            }
                            else if (level1Items[1].GetComponent<Button>().interactable)
                            {
                                CarSelection.selfInstance.Level2();
                            }
                            else if (level1Items[2].GetComponent<Button>().interactable)
                            {

                                CarSelection.selfInstance.Level3();
                            }
                            else if (level1Items[3].GetComponent<Button>().interactable)
                            {
                                CarSelection.selfInstance.Level4();
                            }
                            else if (level1Items[4].GetComponent<Button>().interactable)
                            {
                                CarSelection.selfInstance.Level5();
                            }
                            levelselected = false;


                        }
                    }
                    else
                    {
                        level1selectForFirstTime = false;
                        level1Items[0].GetComponent<Button>().interactable = true;
                        level1Items[1].GetComponent<Button>().interactable = false;
                        level1Items[2].GetComponent<Button>().interactable = false;
                        level1Items[3].GetComponent<Button>().interactable = false;
                        level1Items[4].GetComponent<Button>().interactable = false;
                    }
                    // Latch release for the device car-selection path.
                    if (Input.GetAxisRaw("Horizontal") == 0)
                    {
                        Next = false;
                    }
                }
                else
                {
                    // Touch fallback for car selection: every car, track and level item becomes
                    // interactable, including level items beyond the Mission count.
                    for (int i = 0; i < carshopItems.Length; i++)
                    {
                        carshopItems[i].GetComponent<Button>().interactable = true;
                    }
                    for (int i = 0; i < track1Items.Length; i++)
                    {
                        track1Items[i].GetComponent<Button>().interactable = true;
                    }
                    for (int i = 0; i < level1Items.Length; i++)
                    {
                        level1Items[i].GetComponent<Button>().interactable = true;
                    }
                }
            }
            // Gameplay scenes on device, gated on SimpleGUI.gamepadConnected and SwitchGamePadOn.
            if (Application.loadedLevelName.Contains("Track1") || Application.loadedLevelName.Contains("Track2") || Application.loadedLevelName.Contains("Track3"))
            {
                     // Pause, game over and game complete follow the editor branch, using the
                     // joystick confirm.
                     if (SimpleGUI.gamepadConnected && SwitchGamePadOn)
                    {
                        if (pause.activeInHierarchy)
                        {

                            if (!pauseForFirstTime)
                            {
                                pauseForFirstTime = true;
                                pauseItems[0].GetComponent<Button>().interactable = true;
                                pauseItems[1].GetComponent<Button>().interactable = false;
                                pauseItems[2].GetComponent<Button>().interactable = false;
                            }

                            if (!Next)
                            {
                                if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                                {
                                    Next = true;

                                    MenuCounter++;

                                    if (MenuCounter >= pauseItems.Length)
                                    {
                                        MenuCounter = 0;
                                    }

                                    for (int i = 0; i < pauseItems.Length; i++)
                                    {
                                        if (MenuCounter == i)
                                        {
                                            pauseItems[i].GetComponent<Button>().interactable = true;
                                        }
                                        else
                                        {
                                            pauseItems[i].GetComponent<Button>().interactable = false;
                                        }
                                    }

                                }
                                else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                                {
                                    Next = true;


                                    MenuCounter--;

                                    if (MenuCounter < 0)
                                    {
                                        MenuCounter = pauseItems.Length - 1;
                                    }
                                    for (int i = pauseItems.Length - 1; i >= 0; i--)
                                    {
                                        if (MenuCounter == i)
                                        {
                                            pauseItems[i].GetComponent<Button>().interactable = true;
                                        }
                                        else
                                        {
                                            pauseItems[i].GetComponent<Button>().interactable = false;
                                        }
                                    }
                                }
                            }
                            // Joystick confirm: lowest focused index wins, with 0 Restart, 1
                            // MainMenu and 2 resume.
                            if (Input.GetButtonDown("joystick button 0"))
                            {
                                if (pauseItems[0].GetComponent<Button>().interactable)
                                {
                                    SimpleGUI.selfInstance.Restart();
                                }
                                else if (pauseItems[1].GetComponent<Button>().interactable)
                                {
                                    SimpleGUI.selfInstance.MainMenu();
                                }
                                else if (pauseItems[2].GetComponent<Button>().interactable)
                                {
                                    SimpleGUI.selfInstance.resume();
                                }

                            }
                        }
                        else if (!pause.activeInHierarchy)
                        {
                            pauseForFirstTime = false;
                            pauseItems[0].GetComponent<Button>().interactable = true;
                            pauseItems[1].GetComponent<Button>().interactable = false;
                            pauseItems[2].GetComponent<Button>().interactable = false;
                        }



                        // Game over has two items, so right from 1 wraps to 0.
                        if (gameOver.activeInHierarchy)
                        {

                            if (!failedForFirstTime)
                            {
                                failedForFirstTime = true;
                                gameOverItems[0].GetComponent<Button>().interactable = true;
                                gameOverItems[1].GetComponent<Button>().interactable = false;
                            }

                            if (!Next)
                            {
                                if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                                {
                                    Next = true;

                                    MenuCounter++;

                                    if (MenuCounter >= gameOverItems.Length)
                                    {
                                        MenuCounter = 0;
                                    }

                                    for (int i = 0; i < gameOverItems.Length; i++)
                                    {
                                        if (MenuCounter == i)
                                        {
                                            gameOverItems[i].GetComponent<Button>().interactable = true;
                                        }
                                        else
                                        {
                                            gameOverItems[i].GetComponent<Button>().interactable = false;
                                        }
                                    }

                                }
                                else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                                {
                                    Next = true;
                                    

                                    MenuCounter--;

                                    if (MenuCounter < 0)
                                    {
                                        MenuCounter = gameOverItems.Length - 1;
                                    }
                                    for (int i = gameOverItems.Length - 1; i >= 0; i--)
                                    {
                                        if (MenuCounter == i)
                                        {
                                            gameOverItems[i].GetComponent<Button>().interactable = true;
                                        }
                                        else
                                        {
                                            gameOverItems[i].GetComponent<Button>().interactable = false;
                                        }
                                    }
                                }
                            }

                            // Index 0 confirms to Restart and index 1 to MainMenu.
                            if (Input.GetButtonDown("joystick button 0"))
                            {
                                if (gameOverItems[0].GetComponent<Button>().interactable)
                                {
                                    SimpleGUI.selfInstance.Restart();
                                }
                                else if (gameOverItems[1].GetComponent<Button>().interactable)
                                {
                                    SimpleGUI.selfInstance.MainMenu();
                                }

                            }
                        }
                        else if (!gameOver.activeInHierarchy)
                        {
                            failedForFirstTime = false;
                            gameOverItems[0].GetComponent<Button>().interactable = true;
                            gameOverItems[1].GetComponent<Button>().interactable = false;
                        }


                        // Game complete has three items; index 2 loads the next level.
                        if (gameComplete.activeInHierarchy)
                        {

                            if (!completeForFirstTime)
                            {
                                completeForFirstTime = true;
                                gameCompleteItems[0].GetComponent<Button>().interactable = true;
                                gameCompleteItems[1].GetComponent<Button>().interactable = false;
                                gameCompleteItems[2].GetComponent<Button>().interactable = false;
                            }

                            if (!Next)
                            {
                                if (Input.GetAxisRaw("Horizontal") > 0.11077566f)
                                {
                                    Next = true;

                                    MenuCounter++;

                                    if (MenuCounter >= gameCompleteItems.Length)
                                    {
                                        MenuCounter = 0;
                                    }

                                    for (int i = 0; i < gameCompleteItems.Length; i++)
                                    {
                                        if (MenuCounter == i)
                                        {
                                            gameCompleteItems[i].GetComponent<Button>().interactable = true;
                                        }
                                        else
                                        {
                                            gameCompleteItems[i].GetComponent<Button>().interactable = false;
                                        }
                                    }

                                }
                                else if (Input.GetAxisRaw("Horizontal") < -(0.21077566f))
                                {
                                    Next = true;
                                    
                                    MenuCounter--;

                                    if (MenuCounter < 0)
                                    {
                                        MenuCounter = gameCompleteItems.Length - 1;
                                    }
                                    for (int i = gameCompleteItems.Length - 1; i >= 0; i--)
                                    {
                                        if (MenuCounter == i)
                                        {
                                            gameCompleteItems[i].GetComponent<Button>().interactable = true;
                                        }
                                        else
                                        {
                                            gameCompleteItems[i].GetComponent<Button>().interactable = false;
                                        }
                                    }
                                }
                            }

                            // Restart, MainMenu or LoadNextLevel, chosen by the lowest focused
                            // index.
                            if (Input.GetButtonDown("joystick button 0"))
                            {
                                if (gameCompleteItems[0].GetComponent<Button>().interactable)
                                {
                                    SimpleGUI.selfInstance.Restart();
                                }
                                else if (gameCompleteItems[1].GetComponent<Button>().interactable)
                                {
                                    SimpleGUI.selfInstance.MainMenu();
                                }
                                else if (gameCompleteItems[2].GetComponent<Button>().interactable)
                                {
                                    SimpleGUI.selfInstance.LoadNextLevel();
                                }
                            }
                        }
                        else if (!gameComplete.activeInHierarchy)
                        {
                            completeForFirstTime = false;
                            gameCompleteItems[0].GetComponent<Button>().interactable = true;
                            gameCompleteItems[1].GetComponent<Button>().interactable = false;
                            gameCompleteItems[2].GetComponent<Button>().interactable = false;
                        }
                        // Latch release for the device gameplay path.
                        if (Input.GetAxisRaw("Horizontal") == 0)
                        {
                            Next = false;
                        }
                    }
                    else
                    {
                        // Touch fallback for gameplay: all pause, game over and game complete
                        // items become interactable every frame.
                        for (int i = 0; i < pauseItems.Length; i++)
                        {
                            pauseItems[i].GetComponent<Button>().interactable = true;
                        }
                        for (int i = 0; i < gameOverItems.Length; i++)
                        {
                            gameOverItems[i].GetComponent<Button>().interactable = true;
                        }
                        for (int i = 0; i < gameCompleteItems.Length; i++)
                        {
                            gameCompleteItems[i].GetComponent<Button>().interactable = true;
                        }
                    }
            }
        }
    }


    /// <summary>
    /// Reached only through Invoke by name, 0.6 s after settings are opened from the main menu. It
    /// clears settingclicked so that music can be toggled even if no confirm has been pressed
    /// inside settings yet.
    /// </summary>
    void enablemusicbutton()
    {
        settingclicked = false;
    }
}
