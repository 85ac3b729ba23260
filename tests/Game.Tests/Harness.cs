using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a host with empty saved preferences of its own and no input, and loads its level
// with the example's builders.
public abstract class Harness : IDisposable
{
    static bool registered;
    readonly string prefs = Path.GetTempFileName();

    protected Harness()
    {
        if (!registered) Levels.Register();
        registered = true;
        Host.LogOut = TextWriter.Null;
        Host.Logged.Clear();
        Host.QuitRequested = false;
        Host.UsePrefs(prefs);
        Host.ClearInput();
        Application.platform = RuntimePlatform.Android;
        Time.timeScale = 1;
        GUIEvents.SwitchGamePadOn = true;
        GUIEvents.AndroidTVOn = true;
    }

    public void Dispose() => File.Delete(prefs);

    protected static void Load(string level)
    {
        Host.Load(level);
        Host.Step();
    }

    // A click on the active button of that name, then the frame it happens in.
    protected static void Click(string button, Action onClick)
    {
        Host.Click(GameObject.Find(button), onClick);
        Host.Step();
    }

    protected static void Axis(float value)
    {
        Host.SetAxis("Horizontal", value);
        Host.Step();
        Host.SetAxis("Horizontal", 0);
        Host.Step();
    }

    protected static bool Interactable(GameObject button) => button.GetComponent<UnityEngine.UI.Button>().interactable;
}
