/*
 * Drives the main menu scene end to end. Each test sets PlayerPrefs or joystick state before Load,
 * because the menu reads them when it starts. It then clicks buttons, presses keys or advances
 * time, and checks panel visibility, the saved preference strings and the lines Host.Logged
 * records for ads, sounds and opened pages. Preferences hold the strings "True" and "False" rather
 * than booleans. The first child of the music and sound buttons is a mark that shows only while
 * that option is off.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : Harness
{
    /// <summary>
    /// The menu exposes itself through a static instance that is set when the scene loads, so this
    /// property is only meaningful after Load.
    /// </summary>
    MainMenu Menu => MainMenu.selfInstance;

    [Fact]
    public void StartShowsCashNormalisesPrefsPlaysMusicShowsBannerAndBlinksMail()
    {
        // Cash is written before Load because the menu reads it once at start and shows it with a
        // dollar sign. Unset sound and music prefs are written back as "True".
        PlayerPrefs.SetInt("cashEarned", 1500);
        Load("MainMenu");

        Assert.Equal("$1500", Menu.scoreText.text);
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.True(Menu.audio.isPlaying);
        Assert.False(Menu.musicOnbtn.transform.GetChild(0).gameObject.activeSelf);
        Assert.Contains("ads: ShowBanner", Host.Logged);
        Assert.True(Menu.mail_btn_click.activeSelf);
        Assert.False(Menu.mail_button_simple.activeSelf);
        // The mail button blinks: the lit version shows first, the plain one by 1.6 s, and the lit
        // one again by 3.1 s.
        Host.Run(1.6f);
        Assert.False(Menu.mail_btn_click.activeSelf);
        Assert.True(Menu.mail_button_simple.activeSelf);
        Host.Run(1.5f);
        Assert.True(Menu.mail_btn_click.activeSelf);
    }

    [Fact]
    public void SavedMusicAndSoundOffStayOffWithTheirMarks()
    {
        // Saved "False" values are kept as they are, so the music stays silent and both off-marks
        // show.
        PlayerPrefs.SetString("MusicOn", "False");
        PlayerPrefs.SetString("SoundOn", "False");
        Load("MainMenu");

        Assert.False(Menu.audio.isPlaying);
        Assert.True(Menu.musicOnbtn.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Menu.soundOnbtn.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
    }

    [Fact]
    public void MusicButtonTogglesTheMusicAndItsSavedChoice()
    {
        Load("MainMenu");
        // Settings is opened first, since the music button is clicked from that panel.
        Click("Settings", Menu.setting);

        Click("Music", Menu.musicftn);
        Assert.False(Menu.audio.isPlaying);
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.True(Menu.musicOnbtn.transform.GetChild(0).gameObject.activeSelf);
        Click("Music", Menu.musicftn);
        Assert.True(Menu.audio.isPlaying);
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.False(Menu.musicOnbtn.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void SoundButtonTogglesTheSoundAndClicksOnlyWhenSwitchedOn()
    {
        Load("MainMenu");
        Click("Settings", Menu.setting);
        // The log is cleared after the settings click, so any click sound that click made is not
        // counted below.
        Host.Logged.Clear();

        // Turning sound off plays no click and turning it back on does, because the click only
        // sounds while sound is on.
        Click("Sound", Menu.soundftn);
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Assert.True(Menu.soundOnbtn.transform.GetChild(0).gameObject.activeSelf);
        Assert.DoesNotContain("sound: buttonClick", Host.Logged);
        Click("Sound", Menu.soundftn);
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        Assert.False(Menu.soundOnbtn.transform.GetChild(0).gameObject.activeSelf);
        Assert.Contains("sound: buttonClick", Host.Logged);
    }

    [Fact]
    public void SettingsOpenAndCloseAndEscapeClosesThemBeforeAskingToQuit()
    {
        Load("MainMenu");
        Click("Settings", Menu.setting);
        Host.Step();
        Assert.True(Menu.settingPanel.activeSelf);
        Assert.False(Menu.menuPanel.activeSelf);

        // With settings open, Escape closes that panel first and does not go on to the quit
        // prompt.
        Host.Press(KeyCode.Escape);
        Assert.False(Menu.settingPanel.activeSelf);
        Assert.True(Menu.menuPanel.activeSelf);
        Assert.False(Menu.quitPanel.activeSelf);

        Click("Settings", Menu.setting);
        Click("CloseSettings", Menu.closesettingPanelFtn);
        Assert.False(Menu.settingPanel.activeSelf);
        Assert.True(Menu.menuPanel.activeSelf);
    }

    [Fact]
    public void EscapeAsksToQuitWithAnAdNoReturnsAndYesQuits()
    {
        Load("MainMenu");
        // From the bare menu, Escape swaps the menu for the quit panel and requests an ad.
        Host.Press(KeyCode.Escape);
        Assert.True(Menu.quitPanel.activeSelf);
        Assert.False(Menu.menuPanel.activeSelf);
        Assert.Contains("ads: showunityOrApplovin", Host.Logged);

        Click("No", Menu.noquit);
        Assert.False(Menu.quitPanel.activeSelf);
        Assert.True(Menu.menuPanel.activeSelf);
        // No only hides the quit panel; Yes is the only step here that sets the quit request.
        Assert.False(Host.QuitRequested);

        Host.Press(KeyCode.Escape);
        Click("Yes", Menu.yesquit);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void CashStoreAndMailPanelsOpenAndEscapeClosesEach()
    {
        Load("MainMenu");
        Click("CashStore", Menu.cashStoreFtn);
        Assert.True(Menu.cashStorePanel.activeSelf);
        // Escape closes whichever of these panels is open without reaching the quit prompt.
        Host.Press(KeyCode.Escape);
        Assert.False(Menu.cashStorePanel.activeSelf);
        Assert.False(Menu.quitPanel.activeSelf);

        Click("MailLit", Menu.mail_btn);
        Assert.True(Menu.AdPanel.activeSelf);
        Host.Press(KeyCode.Escape);
        Assert.False(Menu.AdPanel.activeSelf);
        Assert.False(Menu.quitPanel.activeSelf);

        Click("CashStore", Menu.cashStoreFtn);
        Click("CloseCashStore", Menu.closeCashStoreFtn);
        Assert.False(Menu.cashStorePanel.activeSelf);
    }

    [Fact]
    public void LinksOpenTheirPagesAndShareSendsTheGame()
    {
        Load("MainMenu");
        Click("Facebook", Menu.facebook);
        Click("MoreGames", Menu.moreGames);
        Click("Download", Menu.download);
        Click("OtherGame1", Menu.vrPolicePursuitFunx);
        Click("OtherGame2", Menu.RealTurboNonVrFunx);
        Click("Share", Menu.Share);

        // Five of the six buttons open pages, logged in the order they were clicked. Share instead
        // logs a share line whose text ends with another app's store id.
        var opened = Host.Logged.Where(l => l.StartsWith("OpenURL: ")).ToList();
        Assert.Equal(5, opened.Count);
        Assert.Equal("OpenURL: https://www.facebook.com/examplestudio", opened[0]);
        Assert.Contains(Host.Logged, l => l.StartsWith("share: ") && l.EndsWith("?id=com.example.app2"));
    }

    [Fact]
    public void ControlChoiceRefusesTapWithAPadAndFollowsTheJoystick()
    {
        // A pad that is present at load forces GamepadControl to "True".
        Host.SetJoysticks("pad");
        Load("MainMenu");
        Assert.Equal("True", PlayerPrefs.GetString("GamepadControl"));
        Assert.True(MainMenu.gamepadConnected);

        // With a pad connected, tap control is refused outright. Tilt is accepted for a moment,
        // but the next frame restores gamepad mode while the pad stays connected.
        Menu.tapControl();
        Assert.NotEqual("True", PlayerPrefs.GetString("tapControl"));
        Menu.tiltControl();
        Assert.Equal("True", PlayerPrefs.GetString("tiltControl"));
        Assert.Equal("False", PlayerPrefs.GetString("GamepadControl"));
        Host.Step();
        Assert.Equal("True", PlayerPrefs.GetString("GamepadControl"));
        Assert.Equal("False", PlayerPrefs.GetString("tiltControl"));

        // Once the pad is gone tap is accepted, and choosing gamepad lasts only until the next
        // frame, which falls back to tilt.
        Host.SetJoysticks();
        Host.Step();
        Assert.False(MainMenu.gamepadConnected);
        Menu.tapControl();
        Assert.Equal("True", PlayerPrefs.GetString("tapControl"));
        Assert.Equal("False", PlayerPrefs.GetString("tiltControl"));
        Menu.gamepadControlFtn();
        Assert.Equal("True", PlayerPrefs.GetString("GamepadControl"));
        Host.Step();
        Assert.Equal("True", PlayerPrefs.GetString("tiltControl"));
        Assert.Equal("False", PlayerPrefs.GetString("GamepadControl"));
    }

    [Fact]
    public void PlayShowsTheSplashThenTheInterstitialThenLoadsCarSelectionWithTheBar()
    {
        Load("MainMenu");
        // Play shows the splash and the progress bar at once. The interstitial is requested at
        // about 5 s, between the 4.9 s and 5.1 s checks.
        Click("Play", Menu.showSplashftn);
        Assert.True(Menu.splashScreen.activeSelf);
        Assert.True(Menu.progress_bar.activeSelf);

        Host.Run(4.9f);
        Assert.DoesNotContain("ads: ShowAdmobInterstitial", Host.Logged);
        Host.Run(0.2f);
        Assert.Contains("ads: ShowAdmobInterstitial", Host.Logged);
        var bar = Menu.progressbar;
        var fills = new List<float>();
        // Fill amounts are sampled only while the menu level is still loaded. At least one must
        // lie strictly between 0 and 1, showing that the bar filled in steps before CarSelection
        // loaded within 2 s.
        Assert.True(Host.RunUntil(() =>
        {
            if (Application.loadedLevelName == "MainMenu") fills.Add(bar.fillAmount);
            return Application.loadedLevelName == "CarSelection";
        }, 2));
        Assert.Contains(fills, f => f > 0 && f < 1);
    }

    [Fact]
    public void KeyboardInTheEditorMovesTheHighlightAndConfirmsWithE()
    {
        // Setting the platform to the editor turns on keyboard navigation, and item 0 starts
        // highlighted. Only the highlighted item stays interactable.
        Application.platform = RuntimePlatform.WindowsEditor;
        Load("MainMenu");
        var events = GUIEvents.instance;
        Assert.True(Interactable(events.MainMenuItems[0]));
        Assert.False(Interactable(events.MainMenuItems[1]));

        // Axis(1) moves the highlight to item 1, settings. The E that opens settings does not also
        // toggle music, which stays "True".
        Axis(1);
        Assert.True(Interactable(events.MainMenuItems[1]));
        Assert.False(Interactable(events.MainMenuItems[0]));
        Host.Press(KeyCode.E);
        Assert.True(Menu.settingPanel.activeSelf);
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));

        // Inside settings, the first item toggles music. Two more downward moves reach the close
        // item, and E closes the panel without changing music.
        Host.Press(KeyCode.E);
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Axis(1);
        Axis(1);
        Host.Press(KeyCode.E);
        Assert.False(Menu.settingPanel.activeSelf);
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));

        // After a second back on the menu, the highlight has returned to item 0, Play.
        Host.Run(1);
        Assert.True(Interactable(events.MainMenuItems[0]));
        Host.Press(KeyCode.E);
        Assert.True(Menu.splashScreen.activeSelf);
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "CarSelection", 7));
    }

    [Fact]
    public void GamepadButtonZeroConfirmsWhileAPadIsConnectedAndTouchTakesOverWithoutOne()
    {
        // With a pad, navigation starts only after a frame. Axis -1 then moves from item 0 to item
        // 1, the opposite sign to the keyboard test.
        Host.SetJoysticks("pad");
        Load("MainMenu");
        var events = GUIEvents.instance;
        Host.Step();
        Assert.False(Interactable(events.MainMenuItems[1]));

        Axis(-1);
        Assert.True(Interactable(events.MainMenuItems[1]));
        Host.PressButton("joystick button 0");
        Assert.True(Menu.settingPanel.activeSelf);
        // In settings, Axis(1) and then button 0 turn sound off.
        Axis(1);
        Host.PressButton("joystick button 0");
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        // GamePadOff makes the settings items interactable again.
        events.GamePadOff();
        Host.Step();
        Assert.True(Interactable(events.SettingsItems[0]));

        // Once the pad is removed, every menu, settings and quit button and the tap button are
        // interactable for touch.
        Host.SetJoysticks();
        Host.Step();
        Assert.All(events.SettingsItems.Concat(events.MainMenuItems).Concat(events.QuitItems), b => Assert.True(Interactable(b)));
        Assert.True(Interactable(events.tapbtn));
    }

    [Fact]
    public void GamepadButtonZeroOnPlayShowsTheSplashAndLoadsCarSelection()
    {
        Host.SetJoysticks("pad");
        Load("MainMenu");
        Host.Step();
        Assert.True(Interactable(GUIEvents.instance.MainMenuItems[0]));
        // Button 0 on the highlighted Play item takes the same splash route to CarSelection.
        Host.PressButton("joystick button 0");
        Assert.True(Menu.splashScreen.activeSelf);
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "CarSelection", 7));
    }
}
