// The start: with no engine here, this plays the engine host's part for one session of a new player,
// clicking what a player would, and prints a line per step. The scripts' own log goes to standard error.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one scripted session for a new player, from the menu through a race to the ad scene, by
/// clicking buttons and waiting on script state.
/// </summary>
static class Program
{
    static void Say(string line) => Console.WriteLine(line);

    // A click on the active button of that name, then the frame it happens in.
    static void Click(string button, Action onClick)
    {
        // GameObject.Find only returns active objects, so the named button must be showing at that
        // moment; the click's frame then runs.
        Host.Click(GameObject.Find(button), onClick);
        Host.Step();
    }

    static void Wait(Func<bool> condition, string what)
    {
        // When Host.RunUntil returns false with its limit of 60, the session stops with a message
        // naming what it waited for.
        if (!Host.RunUntil(condition, 60)) throw new TimeoutException("waited in vain for " + what);
    }

    static void Main()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "racing-session", "prefs.txt");
        // Deleting the prefs file makes every run start as a new player. The prefs path is set
        // before any level is built.
        if (File.Exists(prefs)) File.Delete(prefs);
        Host.UsePrefs(prefs);
        Levels.Register();

        Host.Load("MainMenu");
        Host.Step();
        var menu = MainMenu.selfInstance;
        Say("level loaded: " + Application.loadedLevelName);
        Say("cash: " + menu.scoreText.text);
        Click("Settings", menu.setting);
        // Music and sound are each toggled twice, so the run ends with their starting settings.
        Click("Music", menu.musicftn);
        Say("music: " + PlayerPrefs.GetString("MusicOn"));
        Click("Music", menu.musicftn);
        Say("music: " + PlayerPrefs.GetString("MusicOn"));
        Click("Sound", menu.soundftn);
        Say("sound: " + PlayerPrefs.GetString("SoundOn"));
        Click("Sound", menu.soundftn);
        Say("sound: " + PlayerPrefs.GetString("SoundOn"));
        Click("CloseSettings", menu.closesettingPanelFtn);
        Host.Step();
        Say("settings closed, menu showing: " + menu.menuPanel.activeSelf);
        Click("Play", menu.showSplashftn);
        Say("play: splash showing");
        Wait(() => Application.loadedLevelName == "CarSelection", "the car selection");
        Say("level loaded: " + Application.loadedLevelName);

        var shop = CarSelection.selfInstance;
        // next_carbtn starts hidden, so its turning active marks car 1's arrival in the showroom.
        Wait(() => shop.next_carbtn.activeSelf, "car 1 to arrive");
        Say("car: " + CarSelection.carcounter + " in the showroom, cash " + shop.cash.text);
        Click("NextCar", shop.MoveCar1);
        Wait(() => shop.prev_carbtn.activeSelf, "car 2 to arrive");
        Say("car: " + CarSelection.carcounter + " in the showroom, price " + shop.carPrice.text);
        Click("Buy", shop.buy);
        Say("buy: insufficient cash panel showing: " + shop.insufficientCashPanel.activeSelf);
        // The insufficient cash panel is printed straight after Buy and again after three more
        // units of Host.Run.
        Host.Run(3);
        Say("buy: insufficient cash panel showing: " + shop.insufficientCashPanel.activeSelf);
        Click("PreviousCar", shop.previouscars);
        Wait(() => shop.next_carbtn.activeSelf, "car 1 to come back");
        Say("car: " + CarSelection.carcounter + " in the showroom");
        Click("Next", shop.modeSelectionftn);
        Click("Tilt", shop.tiltControl);
        Click("Continue", shop.showgamepadscreen);
        Say("car committed: orange " + PlayerPrefs.GetString("orangeCarControl") + ", maxSpeed " + PlayerPrefs.GetInt("maxSpeed")
            + ", acceleration " + PlayerPrefs.GetInt("carAcceleration") + ", tilt " + PlayerPrefs.GetString("tiltControl"));
        Click("SelectTrack", () => { shop.Track1(); shop.gotoLevelSelection(); });
        Host.Run(2);
        Click("Level1", shop.tapToContinue_level);
        // taptocontinue is hidden, so Find cannot reach it. It is clicked directly as Level1's
        // first child.
        Host.Click(shop.level1objc.transform.GetChild(0).gameObject, shop.Level1);
        Host.Step();
        Say("level 1: mission " + PlayerPrefs.GetInt("Mission"));
        Wait(() => shop.progress.text != "", "the load to begin");
        Say("loading: " + shop.progress.text);
        Wait(() => Application.loadedLevelName == "Track1", "the track");
        Say("level loaded: " + Application.loadedLevelName);

        // GUI is created inactive, so Find only returns it after the intro turns it on.
        Wait(() => GameObject.Find("GUI") != null, "the intro to end");
        Say("intro over: HUD on");
        var player = GameObject.FindGameObjectWithTag("playerControl");
        var effects = player.GetComponent<frictionEffect>();
        var hud = SimpleGUI.selfInstance;
        Wait(() => player.GetComponent<CarControl>().enabled, "the lights");
        Say("lights out: race started");
        // The loop prints the HUD every two units of Host.Run until the player's lap ends.
        while (!effects.lapFinished)
        {
            Host.Run(2);
            Say("place " + hud.playerpos_right.text + ", speed " + hud.carspeed_mph_right.text + ", distance " + hud.distance_left.text);
        }
        Host.Step();
        Say("finished: place " + SimpleGUI.playerPosition + ", cash " + PlayerPrefs.GetInt("cashEarned") + ", mission "
            + PlayerPrefs.GetInt("Mission") + ", level 1 clear " + PlayerPrefs.GetString("Level1Clear"));
        Click("Continue", hud.showdailgueNow);
        Say("result: level clear panel showing: " + hud.levelClearPanel.activeSelf);
        Wait(() => Application.loadedLevelName == "AdScene", "the ad scene");
        Say("level loaded: " + Application.loadedLevelName);
    }
}
