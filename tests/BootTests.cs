/*
 * Boots the game through GameHost and checks what a player would see. The first test follows
 * startup from the loading scene into the main menu, then boots again over the same folder to see
 * that the run counter persists. The other two check the main-menu labels on a fresh run and after
 * progress and money are added.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootCreatesTheSingletonsCountsTheRunAndDissolvesIntoTheMainMenu()
    {
        // The returned folder is passed to the second Boot below; the run count reaching 2 there
        // depends on reusing it.
        string folder = GameHost.Boot(seconds: 0.5f);
        foreach (var type in new[] { typeof(UserPreferences), typeof(Globals), typeof(LanguageController), typeof(SkinsManager), typeof(AudioController), typeof(GameModeDataManager), typeof(GameProgress) })
            Assert.NotNull(GameObject.Find(type.Name).GetComponent(type));
        Assert.Equal(1, UserPreferences.instance.playerData.gameRuns);
        Assert.Equal("LoadingScene", Host.ActiveScene);
        Host.Run(0.8f);
        var loading = Object.FindObjectOfType<LoadingCanvasController>();
        Assert.True(loading.GetComponent<Canvas>().enabled);
        // After 0.5 s of boot plus 0.8 s more, the dissolve must be strictly between its ends,
        // neither started nor finished.
        Assert.InRange(loading.dissolveEffect.location, 0.01f, 0.99f);
        Host.Run(0.6f);
        Assert.Equal("MainMenu", Host.ActiveScene);
        Host.Run(1f);
        Assert.False(loading.GetComponent<Canvas>().enabled);
        Assert.Equal(1f, loading.dissolveEffect.location);

        GameHost.Boot(folder);
        Assert.Equal(2, UserPreferences.instance.playerData.gameRuns);
        Assert.NotNull(Host.Find("RODO_Info(Clone)"));
        GameHost.NoErrors();
    }

    [Fact]
    public void MainMenuShowsProgressCoinsSkinsLockedHostagesArtworkPreviewAndMusic()
    {
        GameHost.Boot();
        Assert.Equal("0/12", GameHost.Text("MainLevelProgress"));
        Assert.Equal("500", GameHost.Text("MoneyText"));
        Assert.Equal("1/3", GameHost.Text("SkinsCount"));
        Assert.Equal("0/100", GameHost.Text("LockedProgress"));
        Assert.Equal("0/6", GameHost.Text("HostagesProgress"));
        Assert.NotNull(Host.Find("MainPanelMask/Artwork_World_1(Clone)"));
        Assert.Equal("skin1_skin_main_panel", Object.FindObjectOfType<MainMenuController>().skinPreviewImage.sprite.name);
        AudioSource music = AudioController.instance.background;
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("msc_game", music.clip.name);
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void MainMenuUnlocksHostagesAt100StarsAndShowsTheLastUnlockedWorld()
    {
        GameHost.Boot();
        // The hostages lock disappearing and world 2's artwork showing are both expected from this
        // one call once the menu is reloaded.
        GameProgress.instance.SetProgress(GameMode.Standard, 2, 100);
        PlayerCurrency.AddMoney(11845);
        Host.LoadScene("MainMenu");
        Assert.True(Host.Find("HostagesLocked") == null);
        // 500 starting coins, as the previous test shows, plus 11845 gives 12345, displayed with a
        // space between the thousands.
        Assert.Equal("12 345", GameHost.Text("MoneyText"));
        Assert.NotNull(Host.Find("MainPanelMask/Artwork_World_2(Clone)"));
    }
}
