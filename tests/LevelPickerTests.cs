/*
 * Tests the main-menu level pickers and the way into GameRoom. Progress is written straight into
 * GameProgress. The test then checks the picker's tiles, stars and locks, clicks a tile or Play,
 * and verifies the world intro (papers) and the loaded level. Tile(k) names the k-th LevelTile
 * clone across all sections, in the #k form used with Host.Find.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelPickerTests
{
    /// <summary>
    /// Stars go to levels 1 to n in order, because level ids start at 1.
    /// </summary>
    static void Done(GameMode mode, params int[] stars) { for (int i = 0; i < stars.Length; i++) GameProgress.instance.SetProgress(mode, i + 1, stars[i]); }
    static T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }
    static string Tile(int k) { return "LevelTile(Clone)#" + k; }
    static Sprite Load(string path) { return Resources.Load<Sprite>(path); }
    static int Earned(int k) { return Host.Find(Tile(k)).GetComponentsInChildren<Image>().Count(i => i.sprite == Load("Sprites/UI/star_earned")); }
    /// <summary>
    /// Reads the private inputEnable flag of the scene's InputController.
    /// </summary>
    static bool InputOn() { return (bool)typeof(InputController).GetField("inputEnable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object.FindObjectOfType<InputController>()); }

    static void ToGameRoom()
    {
        // Steps at most 500 frames, then fails if GameRoom is still not active.
        for (int i = 0; i < 500 && Host.ActiveScene != "GameRoom"; i++) Host.Frame();
        Assert.Equal("GameRoom", Host.ActiveScene);
    }

    static void Papers(int world)
    {
        var papers = Object.FindObjectOfType<UI_WorldBegin>();
        // The papers show the world's artwork and its bad-guy artwork. After 2.9 s the scene is
        // still MainMenu, so the GameRoom load comes after that.
        Assert.Equal(Load("WorldsArtworksSprites/artwork_world_" + world), papers.worldArtwork.sprite);
        Assert.Equal(Load("WorldsArtworksSprites/artwork_world_" + world + "_badguy"), papers.badGuyArtwork.sprite);
        Host.Run(2.9f);
        Assert.Equal("MainMenu", Host.ActiveScene);
    }

    static void Playing(GameMode mode, int level)
    {
        ToGameRoom();
        Assert.Equal(mode, Globals.instance.gameData.Mode);
        Assert.Equal(level, Globals.instance.gameData.LevelData.absoluteLevelId);
        Assert.NotNull(Host.Find("Level_" + level + "(Clone)"));
    }

    [Fact]
    public void StandardPickerShowsProgressAndStartsAWorldWithPapers()
    {
        GameHost.Boot();
        // Level 1 has 2 stars and level 2 has 1. That makes 3 of 12, three stars for each of four
        // levels.
        Done(GameMode.Standard, 2, 1);
        GameHost.Click("LevelsBtn");
        Assert.Equal(new[] { "The\nWarehouse", "The Docks" }, Object.FindObjectsOfType<UI_LevelSection>().Select(s => s.sectionName.text));
        Assert.Equal(new Color32(0xD9, 0x58, 0x3A, 255), (Color32)Get<Image>("Label#2").color);
        Assert.Equal("3/12", GameHost.Text("StarsProgress"));
        // Numbers restart in each world, so the tiles read 1, 2, 1, 2.
        Assert.Equal(new[] { "1", "2", "1", "2" }, Enumerable.Range(1, 4).Select(k => GameHost.Text("Number#" + k)));
        Assert.Equal(new[] { 2, 1, 0, 0 }, Enumerable.Range(1, 4).Select(Earned));
        Assert.Equal(Load("Sprites/UI/star_locked"), Get<Image>("Star1#4").sprite);
        // The pointer marks level 3, the next to play, and only level 4 shows its locked plank.
        // Clicking it fails and opens no papers.
        Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(1, 4).Select(k => Host.Find(Tile(k)).transform.Find("Pointer").gameObject.activeSelf));
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select(k => Host.Find(Tile(k)).transform.Find("LockedPlank").gameObject.activeSelf));
        Assert.False(Host.Click(Tile(4)));
        Host.Frame();
        Assert.Null(Object.FindObjectOfType<UI_WorldBegin>());

        // Level 3 is the first of world 2, so world 2's papers come before the level loads.
        GameHost.Click(Tile(3));
        Papers(2);
        Playing(GameMode.Standard, 3);
        GameHost.NoErrors();
    }

    [Fact]
    public void HostagePickerExitsAndStartsHostageLevel()
    {
        GameHost.Boot();
        GameHost.Click("HostagesBtn");
        // The hostage picker has a single section with two levels, so there are 0 of 6 stars.
        Assert.Equal("Hostage\nRescue", GameHost.Text("SectionName"));
        Assert.Null(Host.Find("SectionName#2"));
        Assert.Null(Host.Find(Tile(3)));
        Assert.Equal("0/6", GameHost.Text("StarsProgress"));
        GameHost.Click("LevelPickerExitBtn");
        Host.Run(0.3f);
        Assert.Null(Object.FindObjectOfType<UI_LevelPicker>());

        GameHost.Click("HostagesBtn");
        GameHost.Click(Tile(1));
        Playing(GameMode.Hostage, 1);
        Assert.NotNull(Host.Find("Hostage1"));
        Assert.Equal(4, Object.FindObjectOfType<UI_BulletsList>().BulletsLeft);
        GameHost.NoErrors();
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 2)]
    [InlineData(4, 0)]
    public void PlayContinuesAtLastUnlockedLevel(int done, int level)
    {
        GameHost.Boot();
        Done(GameMode.Standard, Enumerable.Repeat(1, done).ToArray());
        GameHost.Click("PlayBtn");
        // Zero is a marker for the case with all four levels done. Play then stays in MainMenu and
        // opens the picker. With no progress, world 1's papers come first, and with level 1 done,
        // level 2 starts without papers.
        if (level == 0)
        {
            Host.Run(4f);
            Assert.Equal("MainMenu", Host.ActiveScene);
            Assert.NotNull(Object.FindObjectOfType<UI_LevelPicker>());
            return;
        }
        if (level == 1) Papers(1);
        else Assert.Null(Object.FindObjectOfType<UI_WorldBegin>());
        Playing(GameMode.Standard, level);
    }

    [Theory]
    [InlineData(1, 1, 0)]
    [InlineData(4, 2, 2)]
    public void GameRoomStartsLevel(int level, int world, int gold)
    {
        GameHost.Boot();
        // Giving the earlier levels one star each makes Play open the requested level.
        Done(GameMode.Standard, Enumerable.Repeat(1, level - 1).ToArray());
        GameHost.Click("PlayBtn");
        Playing(GameMode.Standard, level);
        Assert.Equal(Load("Sprites/Enemies/W" + world + "/enemy_head"), Host.Find("Enemy1").transform.Find("Head").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(3, Object.FindObjectsOfType<UI_Heart>().Count(h => !h.IsUsed));
        var bullets = Host.Find("Bullets").GetComponentsInChildren<UI_Bullet>();
        // Three normal bullets, then the given number of gold ones: none on level 1 and two on
        // level 4.
        Assert.Equal(Enumerable.Range(0, gold + 3).Select(i => i >= 3), bullets.Select(b => b.IsGold));
        var music = AudioController.instance.background;
        // In GameRoom the music plays at 0.8 volume through a low-pass filter at 1610 Hz.
        Assert.Equal(0.8f, music.volume);
        Assert.True(music.GetComponent<AudioLowPassFilter>().enabled);
        Assert.Equal(1610f, music.GetComponent<AudioLowPassFilter>().cutoffFrequency);

        // Input is still off at 0.46 s. By 0.56 s it is on, except on level 1, which opens the
        // tutorial instead. The tutorial keeps input off until TutorialOkBtn, then is gone within
        // 0.6 s.
        Host.Run(0.46f);
        Assert.False(InputOn());
        Host.Run(0.1f);
        Assert.Equal(level == 1, Object.FindObjectOfType<TutorialController>() != null);
        Assert.Equal(level != 1, InputOn());
        if (level != 1) return;
        Host.Run(1f);
        Assert.False(InputOn());
        GameHost.Click("TutorialOkBtn");
        Host.Run(0.6f);
        Assert.Null(Object.FindObjectOfType<TutorialController>());
        Assert.True(InputOn());
        GameHost.NoErrors();
    }
}
