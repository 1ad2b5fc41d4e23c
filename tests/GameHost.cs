/*
 * Every test class starts the game through Boot and acts through Click, Text and NoErrors.
 * Parallel test runs are switched off for the assembly because the host and the Application
 * settings are shared static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does: a fresh data folder, the three scene files, LoadingScene first.
public static class GameHost
{
    public static string Boot(string dataFolder = null, bool acceptConsent = false, float seconds = 3f, SystemLanguage language = SystemLanguage.English)
    {
        Host.Reset();
        Application.systemLanguage = language;
        // Passing an existing folder keeps its saved data, which the reboot checks in other tests
        // rely on.
        dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = dataFolder;
        foreach (string scene in new[] { "LoadingScene", "MainMenu", "GameRoom" })
            Host.SetScene(scene, Path.Combine(AppContext.BaseDirectory, "Scenes", scene + ".json"));
        Host.LoadScene("LoadingScene");
        Host.Run(seconds);
        // acceptConsent waits one more second for the consent panel, gives the two Agree clicks it
        // needs, then lets it close.
        if (acceptConsent)
        {
            Host.Run(1f);
            Click("AgreeBtn");
            Click("AgreeBtn");
            Host.Run(1f);
        }
        return dataFolder;
    }

    public static void Click(string name)
    {
        // Fails the test when the host reports that the click did not land, then steps a frame so
        // the handler's effects show.
        Assert.True(Host.Click(name), "could not click " + name);
        Host.Frame();
    }

    public static string Text(string name) { return Host.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    public static void NoErrors() { Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error")); }
}
