/*
 * Drives the game through the host to check the first-run consent panel, the options and privacy
 * panels, the back key and language selection. The checks read saved player data, UI text and
 * sprites, and host log lines. Each test boots through GameHost.Boot, which resets the host. The
 * static isInitialized flag of CluifyManager outlives that reset, so ResetCluify clears it by
 * reflection. Start, Escape and Click each step frames after their input, so the assertions see
 * the result of the action.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class ConsentAndOptionsTests
{
    /// <summary>
    /// Expected consent text for MainTextField. The German-device test reuses it because an
    /// unsupported language falls back to English.
    /// </summary>
    const string EnglishInfo = "We and our partners use data to show you ads.\nTap Agree to accept our privacy policy.";

    // Boots with that device language and stops when MainMenu is loaded.
    static void Start(SystemLanguage language)
    {
        // Zero boot seconds returns right after LoadingScene is loaded. The loop then steps one
        // frame at a time until the active scene changes, so the consent panel's timing can be
        // measured from that point.
        Boot(seconds: 0f, language: language);
        while (Host.ActiveScene != "MainMenu") Host.Frame();
    }

    /// <summary>
    /// Reads player_data back through EncryptedFile and parses it as JSON, so a check sees what
    /// reached disk rather than the in-memory PlayerData.
    /// </summary>
    static PlayerData Saved() { return JsonUtility.FromJson<PlayerData>(EncryptedFile.ReadFile("player_data")); }
    /// <summary>
    /// The field is static, so Host.Reset leaves it alone. The tests expect the CluifyManager JNI
    /// calls only while it is false.
    /// </summary>
    static void ResetCluify() { typeof(CluifyManager).GetField("isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false); }
    /// <summary>
    /// One frame lets the key be handled, and the half second lets any close animation finish
    /// before the checks.
    /// </summary>
    static void Escape() { Host.PressKey(KeyCode.Escape); Host.Frame(); Host.Run(0.5f); }
    static bool Shown(string name) { return Host.Find(name) != null; }
    /// <summary>
    /// Name of the sprite on the object's Image. It throws when the host finds no such object.
    /// </summary>
    static string Icon(string name) { return Host.Find(name).GetComponent<Image>().sprite.name; }

    [Fact]
    public void Consent_FirstRunAgreeTwice_ThenLaterRunsSkipIt()
    {
        // Cleared first because an earlier test in the same process may have left the flag set.
        ResetCluify();
        Start(SystemLanguage.English);
        Animator panel = Host.Find("RODO_Info(Clone)").GetComponent<Animator>();
        Assert.Equal(EnglishInfo, Text("MainTextField"));
        // No trigger at 0.9 s but Appear by 1.1 s, so the panel's appear delay lies between those
        // two times.
        Host.Run(0.9f);
        Assert.Null(panel.lastTrigger);
        Host.Run(0.2f);
        Assert.Equal("Appear", panel.lastTrigger);
        // Escape must not close the consent panel: the Agree clicks that follow still have to find
        // their button.
        Escape();
        // Agree needs two clicks. The first only moves the counter to 2 / 2 and leaves
        // RODOAccepted false on disk, and the second saves it.
        Click("AgreeBtn");
        Assert.Equal("2 / 2", Text("Counter"));
        Assert.False(Saved().RODOAccepted);
        Click("AgreeBtn");
        Assert.True(Saved().RODOAccepted);
        // The second click makes the JNI start call, logs Init with OBTAINED and starts autoreload
        // for both placements, then plays Disappear.
        Assert.Contains(Host.Log, l => l.StartsWith("JNI com.cluify.android.CluifyManager."));
        Assert.Contains("AATKit Init consent=OBTAINED required=True", Host.Log);
        Assert.Contains("AATKit StartPlacementAutoReload FullscreenPlacement", Host.Log);
        Assert.Contains("AATKit StartPlacementAutoReload RewardedVideoAd", Host.Log);
        Assert.Equal("Disappear", panel.lastTrigger);
        // After 0.6 s the panel has disappeared, and BackManager's private backObjects list must
        // be empty, so the closed panel no longer takes back presses.
        Host.Run(0.6f);
        Assert.False(Shown("RODO_Info(Clone)"));
        Assert.Empty((System.Collections.IList)typeof(BackManager).GetField("backObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(BackManager.instance));
        NoErrors();

        // Rebooting on the same data folder loads the accepted consent: no panel appears, and Init
        // again logs OBTAINED.
        Boot(Application.persistentDataPath);
        Assert.False(Shown("RODO_Info(Clone)"));
        Assert.Contains("AATKit Init consent=OBTAINED required=True", Host.Log);
    }

    [Theory]
    [InlineData(22, "start")]
    [InlineData(23, "requestPermissions")]
    public void Consent_StartsCluifyBySdkLevel_Once(int level, string call)
    {
        Boot();
        ResetCluify();
        // SDK level 22 expects a start call and level 23 a requestPermissions call. Two Agree
        // clicks still yield exactly one call.
        Host.AndroidSdkLevel = level;
        Click("AgreeBtn");
        Click("AgreeBtn");
        Assert.Single(Host.Log, "JNI com.cluify.android.CluifyManager." + call);
        // Without ResetCluify the static flag stays set from the first acceptance, so a second
        // boot and acceptance make no Cluify call at all.
        Boot(acceptConsent: true);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("JNI com.cluify"));
    }

    [Fact]
    public void Consent_DisagreeQuits()
    {
        Boot();
        // Disagree asks the application to quit and leaves consent unaccepted in memory.
        Click("DisagreeBtn");
        Assert.True(Host.QuitRequested);
        Assert.Contains("Application.Quit", Host.Log);
        Assert.False(UserPreferences.instance.playerData.RODOAccepted);
    }

    [Fact]
    public void Options_TogglesSaveAndSilence_RateOpensStore_ExitDestroys()
    {
        Boot(acceptConsent: true);
        Click("OptionsBtn");
        Host.Run(0.5f);
        // Half a second is enough for the options panel's open animation to reach full scale.
        Assert.Equal(1f, Host.Find("OptionsMain").transform.localScale.x, 3);
        Assert.Equal("sound_on", Icon("SoundBtn"));
        Click("SoundBtn");
        Assert.Equal("sound_off", Icon("SoundBtn"));
        // Each toggle writes to disk at once, as the saved file shows.
        Assert.False(Saved().sound);
        // The log is cleared so the Music check sees only its own output. With sound already off,
        // the Music click logs no Sound: line.
        Host.Log.Clear();
        Click("MusicBtn");
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Sound:"));
        Assert.Equal("music_off", Icon("MusicBtn"));
        Assert.False(Saved().music);
        // Music off sets the background volume to 0, and turning it back on restores 1.
        Assert.Equal(0f, AudioController.instance.background.volume);
        Click("MusicBtn");
        Assert.Equal("music_on", Icon("MusicBtn"));
        Assert.True(Saved().music);
        Assert.Equal(1f, AudioController.instance.background.volume);
        Click("RateBtn");
        Assert.Contains("OpenURL: " + Globals.instance.rateAppLink_Android, Host.Log);
        // Exit closes the panel, and after 0.5 s its object is gone.
        Click("OptionsExitBtn");
        Host.Run(0.5f);
        Assert.False(Shown("OptionsPanel(Clone)"));
        NoErrors();
    }

    [Fact]
    public void PrivacyMenu_PolicyLink_WithdrawAndAgreeAgain()
    {
        Boot(acceptConsent: true);
        Click("OptionsBtn");
        Click("PrivacyBtn");
        // Back closes the privacy menu within 0.5 s. The menu is then reopened to test the
        // withdraw path.
        Click("PrivacyBackBtn");
        Host.Run(0.5f);
        Assert.False(Shown("RODO_Privacy_Menu(Clone)"));
        Click("PrivacyBtn");
        Click("PrivacyPolicyBtn");
        Assert.Contains("OpenURL: " + Globals.instance.privacyPolicyLink, Host.Log);
        // Withdrawing saves RODOAccepted false and reconfigures with WITHHELD.
        Click("CancelConsentBtn");
        Assert.False(Saved().RODOAccepted);
        Assert.Contains("AATKit Reconfigure consent=WITHHELD required=True", Host.Log);
        // The consent panel returns between 0.9 and 1.5 s after withdrawal. By then the privacy
        // menu and the success panel are gone.
        Host.Run(0.9f);
        Assert.False(Shown("RODO_Info(Clone)"));
        Host.Run(0.6f);
        Assert.True(Shown("RODO_Info(Clone)"));
        Assert.False(Shown("RODO_Privacy_Menu(Clone)"));
        Assert.False(Shown("RODO_CancelConsent_Sucessfully(Clone)"));
        Click("AgreeBtn");
        Click("AgreeBtn");
        // Agreeing again goes through Reconfigure with OBTAINED, not through a second Init.
        Assert.Contains("AATKit Reconfigure consent=OBTAINED required=True", Host.Log);
        Assert.True(Saved().RODOAccepted);
        NoErrors();
    }

    [Fact]
    public void BackKey_ClosesTopPanel_SkipsDestroyed_ConsentIgnores()
    {
        Boot(acceptConsent: true);
        Click("OptionsBtn");
        Click("PrivacyBtn");
        // Escape closes only the topmost panel: the privacy menu goes and the options panel stays.
        Escape();
        Assert.False(Shown("RODO_Privacy_Menu(Clone)"));
        Assert.True(Shown("OptionsPanel(Clone)"));
        Click("PrivacyBtn");
        Click("CancelConsentBtn");
        Escape();
        Host.Run(1f);
        // By this Escape the consent panel is up, and it ignores the key: its counter still reads
        // 1 / 2, the untouched state.
        Escape();
        Assert.Equal("1 / 2", Text("Counter"));
        Click("AgreeBtn");
        Click("AgreeBtn");
        Host.Run(0.6f);
        // Once consent is given again, Escape still reaches the options panel below. Entries for
        // panels destroyed in between are passed over without an error log.
        Escape();
        Assert.False(Shown("OptionsPanel(Clone)"));
        NoErrors();
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor, true)]
    [InlineData(RuntimePlatform.IPhonePlayer, false)]
    public void BackKey_OnlyOnAndroidOrWindowsEditor(RuntimePlatform platform, bool closes)
    {
        Boot(acceptConsent: true);
        // The platform is set after boot. Escape closes options on WindowsEditor but not on
        // IPhonePlayer.
        Application.platform = platform;
        Click("OptionsBtn");
        Escape();
        Assert.Equal(closes, !Shown("OptionsPanel(Clone)"));
    }

    [Fact]
    public void Language_PolishDeviceShowsPolish()
    {
        Start(SystemLanguage.Polish);
        Assert.Equal("Wraz z partnerami używamy danych, aby wyświetlać reklamy.\nStuknij Zgadzam się, aby zaakceptować politykę prywatności.", Text("MainTextField"));
        // 1.1 s is past the consent panel's appear delay, so the Agree clicks land.
        Host.Run(1.1f);
        Click("AgreeBtn");
        Click("AgreeBtn");
        Host.Run(0.6f);
        Click("LevelsBtn");
        Host.Run(1f);
        // The first section name in the picker comes out in Polish, with a line break.
        Assert.Equal("Magazyn\nportowy", Text("SectionName"));
    }

    [Fact]
    public void Language_UnsupportedIsEnglish_ForceLanguage_MissingKey()
    {
        Start(SystemLanguage.German);
        var lc = LanguageController.instance;
        // German is unsupported, so the reported language is English.
        Assert.Equal(SystemLanguage.English, lc.GetSystemLanguage());
        Assert.Equal(EnglishInfo, Text("MainTextField"));
        // The same key can be fetched with its line breaks kept or turned into spaces.
        Assert.Equal("The\nWarehouse", lc.GetStringWithNewLines("World_1_Name"));
        Assert.Equal("The Docks", lc.GetStringWithSpaces("World_2_Name"));
        lc.ForceLanguage(SystemLanguage.Polish);
        Assert.Equal("Stare doki", lc.GetStringWithNewLinesAndSpaces("World_2_Name"));
        // Forcing an unsupported language logs a message and keeps the previous language, Polish.
        lc.ForceLanguage(SystemLanguage.German);
        Assert.Contains("GRA NIE WSPIERA TEGO JEZYKA", Host.Log);
        Assert.Equal(SystemLanguage.Polish, lc.GetSystemLanguage());
        // A missing key returns an empty string and logs the key after sectionName=.
        Assert.Equal("", lc.GetString("NoSuchKey"));
        Assert.Contains("MISSING LANG: sectionName=NoSuchKey -> ", Host.Log);
    }
}
