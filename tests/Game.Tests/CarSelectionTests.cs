/*
 * Drives the car-selection scene through the test Host and checks what the player sees and what is
 * saved to PlayerPrefs. The screens run in a chain: the showroom where cars drive in and out, the
 * mode panel, the track carousel, the level list and the insert screen that loads a track. Each
 * test loads the scene, waits in simulated time for animations and timers, then acts through
 * Click, key presses, touches, axes or gamepad buttons. CarSelection keeps state in static fields
 * (carcounter, levelName, the movement and button flags), so tests read those as well as the
 * active flags of the scene's objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarSelectionTests : Harness
{
    /// <summary>
    /// The instance that CarSelection stores on itself in the loaded scene; it is read again after
    /// every load, so a test never holds one from an earlier scene.
    /// </summary>
    static CarSelection Shop => CarSelection.selfInstance;

    // Loads the showroom and waits for car 1 to stop in it.
    static CarSelection Showroom()
    {
        // The next-car button appears only after car 1 has braked to a stop. Waiting for it gives
        // every caller a showroom that takes input, with the 5 s limit as the failure bound.
        Load("CarSelection");
        Assert.True(Host.RunUntil(() => Shop.next_carbtn.activeSelf, 5));
        return Shop;
    }

    /// <summary>
    /// Pointers are Image dots; the yellow sprite marks the current car or track and the white
    /// sprite marks the others.
    /// </summary>
    static Sprite Pointer(GameObject pointer) => pointer.GetComponent<Image>().sprite;

    /// <summary>
    /// Waits for the showroom to take input, sends car 1 away, then waits until car 2 has stopped,
    /// which the previous-car button marks. Both waits allow 6 s.
    /// </summary>
    static void NextCarArrives(CarSelection cs)
    {
        Assert.True(Host.RunUntil(() => cs.next_carbtn.activeSelf, 6));
        Click("NextCar", cs.MoveCar1);
        Assert.True(Host.RunUntil(() => cs.prev_carbtn.activeSelf, 6));
    }

    [Fact]
    public void ShowroomStartsWithCashMissionOneMusicAndCarOneBrakingToAStop()
    {
        // Mission is set to 3 to show that loading the showroom resets it to 1.
        PlayerPrefs.SetInt("cashEarned", 700);
        PlayerPrefs.SetInt("Mission", 3);
        Load("CarSelection");
        var cs = Shop;
        var orange = cs.orangeCar.transform.parent;

        Assert.Equal("$700", cs.cash.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
        // Music plays from the main camera's AudioSource, and the banner call shows up as a logged
        // "ads:" line.
        Assert.True(Camera.main.audio.isPlaying);
        Assert.Contains("ads: ShowBanner", Host.Logged);
        Assert.True(cs.level1objc.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(cs.car1specs.activeSelf);
        Assert.True(cs.nextbtn.activeSelf);
        Assert.False(cs.buyBtn.activeSelf);
        // Car 1 enters far down the z axis, between -30 and -29.5, and drives toward the camera.
        Assert.InRange(orange.position.z, -30, -29.5f);

        // While braking, the wheel spinner runs at speed 4. Once the car stops, the speed drops to
        // 0 and the next-car button appears.
        Assert.True(Host.RunUntil(() => cs.orangeCar.animation.IsPlaying("break 1"), 3));
        Assert.Equal(4, orange.GetComponent<Rotatewheels>().speed);
        Assert.True(Host.RunUntil(() => cs.next_carbtn.activeSelf, 3));
        Assert.False(cs.prev_carbtn.activeSelf);
        Assert.Equal(0, orange.GetComponent<Rotatewheels>().speed);
        float stopped = orange.position.z;
        Host.Run(1);
        // A stopped car must not drift. One more second leaves z unchanged, and the car rests
        // between -3 and -2.
        Assert.Equal(stopped, orange.position.z);
        Assert.InRange(stopped, -3, -2);
    }

    [Fact]
    public void NextDrivesTheCarOffAndBringsTheNextWithItsSpecsPricePointerAndBuyButton()
    {
        var cs = Showroom();
        var orange = cs.orangeCar.transform.parent;
        var blue = cs.blueCar.transform.parent;
        float start = orange.position.z;

        Click("NextCar", cs.MoveCar1);
        // carcounter moves to 2 as soon as the button is pressed, before any movement. The next
        // button hides so the car cannot be sent twice.
        Assert.Equal(2, CarSelection.carcounter);
        Assert.False(cs.next_carbtn.activeSelf);
        Host.Run(0.5f);
        // Car 1 leaves at 11 units per second. The expected run time is the 0.5 s plus one 60 fps
        // frame, so the car travels 11 × 0.5167 ≈ 5.68 units, checked to one decimal place.
        Assert.Equal(start + 11 * (0.5f + 1 / 60f), orange.position.z, 1);
        // By 0.85 s car 2's specs, its $10000 price tag and the buy button have replaced car 1's
        // specs and the commit button. The yellow pointer has moved to the second dot.
        Host.Run(0.35f);
        Assert.True(cs.car2specs.activeSelf);
        Assert.False(cs.car1specs.activeSelf);
        Assert.Equal("$10000", cs.carPrice.text);
        Assert.True(cs.pricetag.activeSelf);
        Assert.True(cs.buyBtn.activeSelf);
        Assert.False(cs.nextbtn.activeSelf);
        Assert.Same(cs.yellow_pointer, Pointer(cs.pointer[1]));
        Assert.Same(cs.white_pointer, Pointer(cs.pointer[0]));
        Assert.True(cs.blueCar.activeSelf);

        Assert.True(Host.RunUntil(() => cs.prev_carbtn.activeSelf, 5));
        Assert.True(cs.next_carbtn.activeSelf);
        Assert.InRange(blue.position.z, -3, -2);
        Assert.True(cs.blueCar.animation.IsPlaying("break 1"));
        // After another 1.5 s car 1 has covered 44 units and its move flag is cleared, so it no
        // longer moves.
        Host.Run(1.5f);
        Assert.False(CarSelection.moveorangecar_Now);
        Assert.Equal(start + 44, orange.position.z, 0);

        // Going back drives car 2 off (movebluecar_Now) and restores car 1 within 0.8 s. Car 1 is
        // free, so its price text is empty and no buy button shows.
        Click("PreviousCar", cs.previouscars);
        Assert.True(CarSelection.movebluecar_Now);
        Host.Run(0.8f);
        Assert.True(cs.car1specs.activeSelf);
        Assert.Equal("", cs.carPrice.text);
        Assert.False(cs.buyBtn.activeSelf);
        Assert.Same(cs.yellow_pointer, Pointer(cs.pointer[0]));
    }

    [Fact]
    public void FlaresBrightenAsTheTimerRunsDownAndANewCarRestartsIt()
    {
        Load("CarSelection");
        var cs = Shop;
        var flare = GameObject.Find("FlareRight").GetComponent<LensFlare>();
        // The right flare starts at brightness 0.5, reads 0.55 after 2.2 s and 0.89 after 5.2 s.
        // Sending a new car resets it to 0.5 within 0.9 s.
        Assert.Equal(0.5f, flare.brightness);
        Host.Run(2.2f);
        Assert.Equal(0.55f, flare.brightness);
        Host.Run(3);
        Assert.Equal(0.89f, flare.brightness);
        Click("NextCar", cs.MoveCar1);
        Host.Run(0.9f);
        Assert.Equal(0.5f, flare.brightness);
    }

    [Fact]
    public void BuyDeductsThePriceAndSavesThePurchaseOrShowsAPanelThatClosesItself()
    {
        // With 12000 cash, buying the $10000 car 2 leaves 12000 − 10000 = 2000. The purchase is
        // saved as the string "True" under car2purchased.
        PlayerPrefs.SetInt("cashEarned", 12000);
        var cs = Showroom();
        NextCarArrives(cs);

        Click("Buy", cs.buy);
        Assert.Equal(2000, PlayerPrefs.GetInt("cashEarned"));
        Assert.Equal("True", PlayerPrefs.GetString("car2purchased"));
        Assert.False(cs.buyBtn.activeSelf);
        Assert.True(cs.nextbtn.activeSelf);
        // A bought car hides its fourth specs child, swaps the buy button back to the commit
        // button and updates the cash label.
        Assert.False(cs.car2specs.transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal("$2000", cs.cash.text);

        Click("NextCar", cs.MoveCar1);
        Assert.True(Host.RunUntil(() => cs.buyBtn.activeSelf, 2));
        // Car 3 costs more than the 2000 left. The buy shows the insufficient-cash panel and
        // changes neither the cash nor car3purchased.
        Click("Buy", cs.buy);
        Assert.True(cs.insufficientCashPanel.activeSelf);
        Assert.Equal(2000, PlayerPrefs.GetInt("cashEarned"));
        Assert.NotEqual("True", PlayerPrefs.GetString("car3purchased"));
        // The panel closes itself on a timer: it is still open at 2.7 s and gone by 2.8 s.
        Host.Run(2.7f);
        Assert.True(cs.insufficientCashPanel.activeSelf);
        Host.Run(0.1f);
        Assert.False(cs.insufficientCashPanel.activeSelf);
    }

    [Fact]
    public void CommittingACarSavesItsControlKeySpeedAndAccelerationForTheRace()
    {
        var cs = Showroom();
        // Committing the free car 1 saves orangeCarControl "True" and every other car's control
        // key "False". It also saves car 1's race figures, maxSpeed 30 and carAcceleration 8,
        // opens the track panel and logs the banner hide as the last line.
        Click("Next", cs.gotoTrackSelection_custom);
        Assert.Equal("True", PlayerPrefs.GetString("orangeCarControl"));
        foreach (var other in new[] { "blue", "mclaren", "yellow", "white" })
            Assert.Equal("False", PlayerPrefs.GetString(other + "CarControl"));
        Assert.Equal(30, PlayerPrefs.GetInt("maxSpeed"));
        Assert.Equal(8, PlayerPrefs.GetInt("carAcceleration"));
        Assert.True(cs.envPanel.activeSelf);
        Assert.False(cs.carShop.activeSelf);
        Assert.Equal("ads: HideBanner", Host.Logged[Host.Logged.Count - 1]);
    }

    [Fact]
    public void ALockedCarGoesToBuyAndABoughtOneIsCommitted()
    {
        // 3000 is below car 2's 10000 price, so committing the unbought car shows the insufficient
        // panel and keeps the showroom open instead of opening tracks.
        PlayerPrefs.SetInt("cashEarned", 3000);
        var cs = Showroom();
        NextCarArrives(cs);

        cs.gotoTrackSelection_custom();
        Assert.True(cs.insufficientCashPanel.activeSelf);
        Assert.True(cs.carShop.activeSelf);
        Assert.False(cs.envPanel.activeSelf);
        Assert.NotEqual("True", PlayerPrefs.GetString("blueCarControl"));

        // Once car2purchased is "True", committing car 2 selects it: blue control is on, orange is
        // off, and the saved figures are 40 and 10.
        PlayerPrefs.SetString("car2purchased", "True");
        cs.gotoTrackSelection();
        Assert.Equal("True", PlayerPrefs.GetString("blueCarControl"));
        Assert.Equal("False", PlayerPrefs.GetString("orangeCarControl"));
        Assert.Equal(40, PlayerPrefs.GetInt("maxSpeed"));
        Assert.Equal(10, PlayerPrefs.GetInt("carAcceleration"));
    }

    [Fact]
    public void ModeSelectShowsTheGamepadHelpForAPadAndGoesStraightToTracksForTilt()
    {
        var cs = Showroom();
        // The mode panel replaces the showroom and raises the static selectmode flag.
        Click("Next", cs.modeSelectionftn);
        Assert.True(cs.modeSelectPanel.activeSelf);
        Assert.True(CarSelection.selectmode);
        Assert.False(cs.carShop.activeSelf);

        // Choosing the gamepad saves GamepadControl "True" and tiltControl "False", and swaps both
        // buttons' pressed and unpressed sprites.
        Click("Gamepad", cs.gamepadControlFtn);
        Assert.Equal("True", PlayerPrefs.GetString("GamepadControl"));
        Assert.Equal("False", PlayerPrefs.GetString("tiltControl"));
        Assert.Same(cs.gamepadpressed, cs.gamepad.sprite);
        Assert.Same(cs.tiltunpressed, cs.tiltbtn.sprite);
        // With gamepad mode chosen, Continue opens the gamepad help panel instead of the track
        // panel.
        Click("Continue", cs.showgamepadscreen);
        Assert.True(cs.gamepadpanel.activeSelf);
        Assert.False(cs.modeSelectPanel.activeSelf);
        Assert.False(cs.envPanel.activeSelf);

        // Escape on the help panel steps back to the mode panel.
        Host.Press(KeyCode.Escape);
        Assert.False(cs.gamepadpanel.activeSelf);
        Assert.True(cs.modeSelectPanel.activeSelf);

        Click("Tilt", cs.tiltControl);
        Assert.Same(cs.tiltpressed, cs.tiltbtn.sprite);
        // With tilt chosen, Continue skips the help and opens tracks directly, committing the
        // current car on the way.
        Click("Continue", cs.showgamepadscreen);
        Assert.False(cs.gamepadpanel.activeSelf);
        Assert.True(cs.envPanel.activeSelf);
        Assert.Equal("True", PlayerPrefs.GetString("orangeCarControl"));
    }

    [Fact]
    public void TrackCarouselSlidesBetweenThreeTracksAndStopsAtEachEnd()
    {
        var cs = Showroom();
        Click("Next", cs.gotoTrackSelection_custom);
        // All three tracks are active at once, and the carousel slides them with animations. At
        // the first track there is no previous button.
        Assert.All(cs.tracks, t => Assert.True(t.activeSelf));
        Assert.False(cs.previous_trackbtn.activeSelf);

        // Each step plays one slide clip on the tracks involved and moves the yellow pointer. At
        // the third track the next button hides and stopnextbool is set.
        Click("NextTrack", cs.NextTracks);
        Assert.True(cs.previous_trackbtn.activeSelf);
        Assert.True(cs.tracks[0].animation.IsPlaying("track1_slideAnim"));
        Assert.True(cs.tracks[1].animation.IsPlaying("track2slideanim1"));
        Assert.Same(cs.yellow_pointer, Pointer(cs.trackPointers[1]));
        Click("NextTrack", cs.NextTracks);
        Assert.False(cs.next_trackbtn.activeSelf);
        Assert.True(CarSelection.stopnextbool);
        Assert.Same(cs.yellow_pointer, Pointer(cs.trackPointers[2]));

        // Going back clears stopnextbool and restores the next button. At the first track
        // stopbackbool is set, and levelName is back to Track1.
        Click("PreviousTrack", cs.backTracks);
        Assert.True(cs.next_trackbtn.activeSelf);
        Assert.False(CarSelection.stopnextbool);
        Assert.True(cs.tracks[2].animation.IsPlaying("track2slideanim2"));
        Click("PreviousTrack", cs.backTracks);
        Assert.False(cs.previous_trackbtn.activeSelf);
        Assert.True(CarSelection.stopbackbool);
        Assert.Same(cs.yellow_pointer, Pointer(cs.trackPointers[0]));
        Assert.Equal("Track1", CarSelection.levelName);
    }

    [Fact]
    public void LevelsAppearOneByOneOpenWhenTheLevelBeforeIsClearedElseLocked()
    {
        // Level1Clear makes level 2 open. Level 3 stays locked because Level2Clear is not set.
        PlayerPrefs.SetString("Level1Clear", "True");
        var cs = Showroom();
        cs.gotoTrackSelection_custom();
        Click("SelectTrack", cs.gotoLevelSelection);
        Assert.True(cs.levelPanel.activeSelf);
        Assert.False(cs.envPanel.activeSelf);

        // Level buttons appear in turn. Level 2 is still hidden at 0.3 s and shows with its load
        // clip by 0.4 s, level 3's lock by 0.75 s and level 5's lock by 1.45 s.
        Host.Run(0.3f);
        Assert.False(cs.level2objc.activeSelf);
        Host.Run(0.1f);
        Assert.True(cs.level2objc.activeSelf);
        Assert.True(cs.level2objc.animation.IsPlaying("level2_loadAnim"));
        Assert.False(cs.level2objc_Lock.activeSelf);
        Assert.False(cs.level3objc_Lock.activeSelf);
        Host.Run(0.35f);
        Assert.True(cs.level3objc_Lock.activeSelf);
        Assert.False(cs.level3objc.activeSelf);
        Host.Run(0.7f);
        Assert.True(cs.level5objc_Lock.activeSelf);

        // Lock state is read each frame, so one Step after saving Level2Clear swaps level 3's lock
        // for its open button.
        PlayerPrefs.SetString("Level2Clear", "True");
        Host.Step();
        Assert.True(cs.level3objc.activeSelf);
        Assert.False(cs.level3objc_Lock.activeSelf);
    }

    [Fact]
    public void ALevelSetsItsMissionOnlyWhenUnlockedThenTheInsertScreenLoadsTheTrackWithPercent()
    {
        var cs = Showroom();
        cs.gotoTrackSelection_custom();
        cs.gotoLevelSelection();
        Host.Run(1.5f);

        // Clicking the locked level 2 still switches to the insert screen but leaves Mission at 1.
        // Only an unlocked level writes its number.
        Host.Click(cs.level2objc_Lock, cs.Level2);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
        Assert.True(cs.InsertPanel.activeSelf);
        Assert.False(cs.levelPanel.activeSelf);
        PlayerPrefs.SetString("Level1Clear", "True");
        cs.Level2();
        Assert.Equal(2, PlayerPrefs.GetInt("Mission"));

        // After 1.05 s the insert screen shows a percentage, and Track1 becomes the loaded level
        // within one more second.
        Host.Run(1.05f);
        Assert.EndsWith("%", cs.progress.text);
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Track1", 1));
    }

    [Fact]
    public void LevelButtonsHighlightScaleAndSlideTheListByFocusAndSwipe()
    {
        PlayerPrefs.SetString("Level1Clear", "True");
        PlayerPrefs.SetString("Level2Clear", "True");
        var cs = Showroom();
        cs.gotoTrackSelection_custom();
        cs.gotoLevelSelection();
        Host.Run(1.5f);

        // Focusing a level moves the highlight child to it and tints its Image away from white,
        // while the others keep white.
        Click("Level3", cs.tapToContinue_level);
        Assert.True(cs.level3objc.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(cs.level1objc.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(Color.white, cs.level1objc.GetComponent<Image>().color);
        Assert.NotEqual(Color.white, cs.level3objc.GetComponent<Image>().color);
        // Levelscale and origscale take an index from zero, so 2 is level 3. They set its scale to
        // 1.04 and back to 1.
        cs.Levelscale(2);
        Assert.Equal(1.04f, cs.level3objc.transform.localScale.x);
        cs.origscale(2);
        Assert.Equal(1f, cs.level3objc.transform.localScale.x);

        var slider = cs.level1objc.transform.parent.animation;
        // The list slides left for a level further right, and the clip is stopped by hand so the
        // next call can be observed. Asking for the same target again plays nothing, while a lower
        // target slides right.
        cs.moveslider(3);
        Assert.True(slider.IsPlaying("moveleft_LevelSlider"));
        slider.Stop("moveleft_LevelSlider");
        cs.moveslider(3);
        Assert.Null(slider.playing);
        cs.moveslider(1);
        Assert.True(slider.IsPlaying("moveright_LevelSlider"));

        // A 200-pixel leftward swipe slides the list left, a repeat does nothing, and a rightward
        // swipe of 250 pixels slides it right.
        Swipe(700, 500);
        Assert.True(slider.IsPlaying("moveleft_LevelSlider"));
        slider.Stop("moveleft_LevelSlider");
        Swipe(700, 500);
        Assert.Null(slider.playing);
        Swipe(400, 650);
        Assert.True(slider.IsPlaying("moveright_LevelSlider"));
    }

    /// <summary>
    /// The begin and end of the touch are given in separate frames, and the touches are cleared
    /// afterwards so no touch leaks into the next step.
    /// </summary>
    static void Swipe(float from, float to)
    {
        Host.SetTouches(new Touch(new Vector2(from, 300), TouchPhase.Began));
        Host.Step();
        Host.SetTouches(new Touch(new Vector2(to, 300), TouchPhase.Ended));
        Host.Step();
        Host.SetTouches();
    }

    [Fact]
    public void BackStepsFromLevelsToTracksToModesToCarsToTheMainMenu()
    {
        var cs = Showroom();
        cs.modeSelectionftn();
        cs.tiltControl();
        cs.showgamepadscreen();
        cs.gotoLevelSelection();
        Host.Run(1.5f);

        // Escape unwinds one screen per press. Leaving the levels hides the taptocontinue object,
        // so GameObject.Find, which finds only active objects, returns null, and it removes the
        // level highlight.
        Host.Press(KeyCode.Escape);
        Assert.False(cs.levelPanel.activeSelf);
        Assert.True(cs.envPanel.activeSelf);
        Assert.Null(GameObject.Find("taptocontinue"));
        Assert.False(cs.level1objc.transform.GetChild(0).gameObject.activeSelf);
        Host.Press(KeyCode.Escape);
        Assert.False(cs.envPanel.activeSelf);
        Assert.True(cs.modeSelectPanel.activeSelf);
        // Back from the modes restores car 1 and resets carcounter to 1. The next Escape loads
        // MainMenu.
        Host.Press(KeyCode.Escape);
        Assert.False(cs.modeSelectPanel.activeSelf);
        Assert.True(cs.carShop.activeSelf);
        Assert.True(cs.car1specs.activeSelf);
        Assert.Equal(1, CarSelection.carcounter);
        Host.Press(KeyCode.Escape);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void AfterBackFromTheLevelsALevelIsStillChosenByTouch()
    {
        var cs = Showroom();
        cs.gotoTrackSelection_custom();
        cs.gotoLevelSelection();
        Host.Run(1.5f);
        // Going back and reopening the levels must not break the focus-then-confirm path: Level1
        // focuses and taptocontinue confirms.
        Host.Press(KeyCode.Escape);
        Click("SelectTrack", cs.gotoLevelSelection);
        Host.Run(1.5f);
        Click("Level1", cs.tapToContinue_level);
        Click("taptocontinue", cs.Level1);
        Assert.False(cs.level1objc.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(cs.InsertPanel.activeSelf);
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Track1", 3));
    }

    [Fact]
    public void CashStoreOpensOverTheInsufficientPanelAndBackClosesItFirst()
    {
        var cs = Showroom();
        NextCarArrives(cs);
        // The cash store opens from the insufficient panel and replaces it.
        Click("Buy", cs.buy);
        Click("CashStore", cs.cashStoreFtn);
        Assert.True(cs.cashStorePanel.activeSelf);
        Assert.False(cs.insufficientCashPanel.activeSelf);

        // Escape closes the store first and stays in CarSelection instead of leaving for the main
        // menu.
        Host.Press(KeyCode.Escape);
        Assert.False(cs.cashStorePanel.activeSelf);
        Assert.Equal("CarSelection", Application.loadedLevelName);
        Assert.True(cs.carShop.activeSelf);
        Click("CashStore", cs.cashStoreFtn);
        cs.closeCashStoreFtn();
        Assert.False(cs.cashStorePanel.activeSelf);
    }

    [Fact]
    public void KeyboardInTheEditorBrowsesCarsAndOnePressOpensOneScreenAtATime()
    {
        // The WindowsEditor platform switches the scene's scripts to their keyboard paths.
        Application.platform = RuntimePlatform.WindowsEditor;
        var cs = Showroom();
        Axis(1);
        Assert.Equal(2, CarSelection.carcounter);
        // A second axis push while car 2 is still driving in is ignored, so carcounter stays 2
        // until the previous button flag comes up.
        Axis(1);
        Assert.Equal(2, CarSelection.carcounter);
        Assert.True(Host.RunUntil(() => CarSelection.showPreviousbtn_car, 5));
        Axis(-1);
        Assert.Equal(1, CarSelection.carcounter);
        Assert.True(Host.RunUntil(() => CarSelection.showNextbtn_car, 5));

        // Each E press advances exactly one screen: tracks, then levels, then the insert screen.
        Host.Press(KeyCode.E);
        Assert.True(cs.envPanel.activeSelf);
        Assert.False(cs.levelPanel.activeSelf);
        Host.Press(KeyCode.E);
        Assert.True(cs.levelPanel.activeSelf);
        Assert.False(cs.InsertPanel.activeSelf);
        Host.Press(KeyCode.E);
        Assert.True(cs.InsertPanel.activeSelf);
    }

    [Fact]
    public void GamepadConfirmsOneScreenAtATimeTouchTakesOverWithoutAPadAndAConfirmedLevelLoads()
    {
        // A reported joystick name is enough to set gamepadConnected, after which joystick button
        // 0 confirms one screen per press.
        Host.SetJoysticks("pad");
        var cs = Showroom();
        var events = GUIEvents.instance;
        Assert.True(CarSelection.gamepadConnected);
        Host.PressButton("joystick button 0");
        Assert.True(cs.envPanel.activeSelf);
        Assert.False(cs.levelPanel.activeSelf);
        Host.PressButton("joystick button 0");
        Assert.True(cs.levelPanel.activeSelf);
        Assert.False(cs.InsertPanel.activeSelf);
        // With a pad connected, the second level-1 button is not interactable, which leaves
        // selection to the pad.
        Assert.False(Interactable(events.level1Items[1]));

        // Removing the pad makes every level-1 button interactable after one frame, so touch takes
        // over.
        Host.SetJoysticks();
        Host.Step();
        Assert.All(events.level1Items, b => Assert.True(Interactable(b)));

        // With the pad back, confirming after the buttons have appeared opens the insert screen.
        // Track1 loads and Mission is 1.
        Host.SetJoysticks("pad");
        Host.Run(1.5f);
        Host.PressButton("joystick button 0");
        Assert.True(cs.InsertPanel.activeSelf);
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Track1", 3));
        Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
    }
}
