/*
 * Plays levels end to end. Play boots a fresh game, sets the game data and loads GameRoom through
 * the loading canvas. Touch aims with the mouse at a world point, and Shoot fires one bullet. Hits
 * are made with Host.Trigger and Host.Collide. Results come from the HUD counters, PlayerData, the
 * saved file and Sound lines in the log. Play returns the data folder so a test can reboot on it
 * and check what was kept, and LevelElementsTests reuses Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class PlayTests
{
    /// <summary>
    /// Looked up on each access, so after a restart it finds the new controller. AfterLevel relies
    /// on this when it compares against the old one.
    /// </summary>
    internal static GameController Game => Object.FindObjectOfType<GameController>();
    internal static PlayerData Player => UserPreferences.instance.playerData;
    internal static int Hearts => Game.GameRoomUI.Lifes.LifesLeft;
    internal static int Bullets => Game.GameRoomUI.Bullets.BulletsLeft;

    // Starts a level as the picker does: game data, then GameRoom through the loading canvas.
    internal static string Play(GameMode mode = GameMode.Standard, int level = 2)
    {
        string data = Boot();
        GameplayeHelper.InitializeGameData(mode, level);
        LoadingCanvasController.LoadScene("GameRoom");
        // 1.5 s is past the 0.56 s by which a level other than 1 has input on, so tests can shoot
        // at once.
        Host.Run(1.5f);
        return data;
    }

    internal static void Touch(float x, float y, bool down)
    {
        // The world point goes through the main camera to screen space, and the frame lets the
        // input be read.
        Host.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y)), down);
        Host.Frame();
    }

    internal static GameObject Shoot(float x = 0, float y = 4)
    {
        Touch(x, y, true);
        Touch(x, y, false);
        // Pressing and releasing at the same point fires. The last BulletBehaviour found is taken
        // as the shot.
        return Object.FindObjectsOfType<BulletBehaviour>().Last().gameObject;
    }

    internal static GameObject Wall()
    {
        var wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider2D>();
        return wall;
    }

    static void Win()
    {
        GameObject bullet = Shoot(), wall = Wall();
        // WinPaysSavesAndShowsPanel expects this sequence to earn three stars and a 300 prize.
        Host.Trigger(Host.Find("Enemy1/Trigger"), bullet);
        for (int i = 0; i < 3; i++) Host.Collide(bullet, wall);
        Host.Frame();
    }

    static int Count(string prefix) { return Host.Log.Count(l => l.StartsWith(prefix)); }

    /// <summary>
    /// Fails with both vectors in the message when they differ by 0.01 or more.
    /// </summary>
    static void Near(Vector2 expected, Vector2 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

    [Fact]
    public void AimAndShoot()
    {
        Play();
        Transform arm = Host.Find("Arm").transform;
        // Dragging from (-4, -5.6) to (4, -5.6) turns the arm to 90 degrees and shows the aim
        // line, with the target at the touch point.
        Touch(-4, -5.6f, true);
        Touch(4, -5.6f, true);
        Assert.Equal(90f, arm.eulerAngles.z, 2);
        Assert.True(arm.GetComponent<LineRenderer>().enabled);
        GameObject target = Host.Find("AimTarget(Clone)");
        Near(new Vector2(4, -5.6f), target.transform.position);
        // Release hides both and fires from (0.8, -5.6) at (25, 0). Bullets drop from 4 to 3, and
        // the last HUD icon becomes a husk.
        Touch(4, -5.6f, false);
        Assert.False(target.activeSelf || arm.GetComponent<LineRenderer>().enabled);
        var bullet = Object.FindObjectOfType<BulletBehaviour>();
        Near(new Vector2(0.8f, -5.6f), bullet.transform.position);
        Near(new Vector2(25, 0), bullet.PhysicalBody.velocity);
        Assert.Equal(3, Bullets);
        var hud = Host.Find("Bullets").GetComponentsInChildren<UI_Bullet>();
        Assert.Equal(new[] { false, false, false, true }, hud.Select(b => b.GetComponent<Image>().sprite.name.EndsWith("_husk")));
        Assert.Equal(1, Count("Sound: snd_shot"));
        Shoot(); Shoot(); Shoot();
        Assert.Equal(0, Bullets);
        // Four aiming sounds: the first press plus one per Shoot. A press with no bullets left
        // adds none.
        Touch(0, 4, true);
        Assert.Equal(4, Count("Sound: snd_start_aiming"));
        NoErrors();
    }

    [Fact]
    public void BulletsRicochetAndEnd()
    {
        Play();
        int ends = 0;
        System.Action onEnd = () => ends++;
        // The event is static, so the handler is removed in finally even when an assertion fails.
        GameActions.OnBulletDestroyed.Register(onEnd);
        try
        {
            GameObject bullet = Shoot(), wall = Wall();
            // Each wall hit plays a ricochet and leaves its own hit particles.
            Host.Collide(bullet, wall);
            Host.Collide(bullet, wall);
            Host.Frame();
            Assert.Equal(2, Count("Sound: snd_ricochet_"));
            Assert.Equal(2, Host.Roots().Count(r => r.name == "BulletHitParticles(Clone)"));
            // The bullet outlives 0.5 s and is gone by 1 s, which raises the event exactly once.
            Host.Run(0.5f);
            Assert.True(bullet != null && ends == 0);
            Host.Run(0.5f);
            Assert.True(bullet == null);
            Assert.Equal(1, ends);
        }
        finally { GameActions.OnBulletDestroyed.Unregister(onEnd); }
    }

    [Fact]
    public void EnemiesAndHostagesDie()
    {
        Play(GameMode.Hostage, 1);
        // ENEMIES_ALIVE is a static counter, so it is checked against its value at the start.
        int alive = EnemyController.ENEMIES_ALIVE;
        GameObject enemy = Host.Find("Enemy1"), hostage = Host.Find("Hostage1"), wall = Wall();
        Host.Trigger(Host.Find("Enemy1/Trigger"), Shoot());
        Assert.True(enemy.GetComponent<Ragdoll2D>().RagdollEnabled);
        // Every ragdoll bone's hinge connects to the enemy's root body.
        Assert.All(enemy.GetComponentsInChildren<RagdollBone>(), b => Assert.Same(enemy.GetComponent<Rigidbody2D>(), b.GetComponent<HingeJoint2D>().connectedBody));
        enemy.GetComponent<Explodable>().OnExplosion();
        Host.Frame();
        Assert.All(enemy.GetComponentsInChildren<EnemyWound>(), w => Assert.True(w.GetComponent<SpriteRenderer>().enabled));
        Assert.Contains(Host.Roots(), r => r.name.StartsWith("BloodParticles_"));
        Assert.Equal(alive - 1, EnemyController.ENEMIES_ALIVE);
        Assert.Equal(1, Count("Sound: snd_death_enemy_"));
        // A hostage dies from impacts above 4: 3.9 does nothing and 4.1 kills.
        Host.Collide(hostage, wall, 3.9f);
        Assert.Equal(0, Count("Sound: snd_death_hostage"));
        Host.Collide(hostage, wall, 4.1f);
        Assert.Equal(1, Count("Sound: snd_death_hostage"));
        Assert.True(hostage.GetComponent<Ragdoll2D>().RagdollEnabled);
    }

    [Fact]
    public void PlayerHitCostsHearts()
    {
        Play();
        GameObject character = Host.Find("Character"), bullet = Shoot(), wall = Wall();
        Host.Trigger(character, bullet);
        Host.Frame();
        // The bullet touching the character right after firing costs nothing. After 0.04 s the
        // same touch costs a heart and destroys the bullet.
        Assert.True(Hearts == 3 && bullet != null);
        Host.Run(0.04f);
        Host.Trigger(character, bullet);
        Host.Frame();
        Assert.True(bullet == null);
        Assert.Equal(1, Object.FindObjectsOfType<UI_Heart>().Count(h => !h.GetComponent<Image>().enabled));
        Assert.True(character.transform.Find("Blood").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(1, Count("Sound: snd_lose_heart_1"));
        Host.Run(1.02f);
        // After 1.02 s an impact of 3.9 is harmless, and 4.1 takes the second heart.
        Host.Collide(character, wall, 3.9f);
        Assert.Equal(2, Hearts);
        Host.Collide(character, wall, 4.1f);
        Assert.Equal(1, Count("Sound: snd_lose_heart_2"));
        Host.Run(1.02f);
        // The explosion takes the last heart and opens the no-lives panel.
        character.GetComponent<Explodable>().OnExplosion();
        Host.Frame();
        Assert.NotNull(Host.Find("LosePanel_NoLifes(Clone)"));
        Assert.Equal(1, Count("Sound: snd_death_good_guy_"));
    }

    [Fact]
    public void WinPaysSavesAndShowsPanel()
    {
        string data = Play();
        Win();
        // Money is already 800 right after the win, and the panel later shows a prize of 300.
        Assert.Equal(800, Player.money);
        // The win panel appears between 1.9 and 2.1 s after the win.
        Host.Run(1.9f);
        Assert.Null(Host.Find("WinPanel(Clone)"));
        Host.Run(0.2f);
        Assert.Equal("Perfect shot!", Text("Description"));
        Assert.Equal("300", Text("PrizeText"));
        Assert.Equal("win_artwork_3", Host.Find("Artwork").GetComponent<Image>().sprite.name);
        Assert.Equal(1, Player.completedGamesNumber);
        Host.Run(1f);
        // The three star sounds play in order within a second.
        Assert.Equal(new[] { "1", "2", "3" }, Host.Log.Where(l => l.StartsWith("Sound: snd_star_")).Select(l => l.Substring(l.Length - 1)));
        // After a reboot on the same folder, level 2 keeps score 3, level 3 is unlocked and the
        // money is still there.
        Boot(data);
        GameModeProgress progress = GameProgress.instance.GetProgress(GameMode.Standard);
        Assert.True(progress.GetLevelStatus(2).levelScore == 3 && !progress.GetLevelStatus(3).isLocked);
        Assert.Equal(800, Player.money);
        NoErrors();
    }

    [Theory]
    [InlineData(false, "LosePanel_NoAmmo(Clone)")]
    [InlineData(true, "LosePanel_HostageDead(Clone)")]
    public void LoseShowsPanelAndPauses(bool hostage, string panel)
    {
        Play(GameMode.Hostage, 1);
        if (hostage) Host.Collide(Host.Find("Hostage1"), Wall(), 5);
        else while (Bullets > 0) Shoot();
        // The no-ammo panel is up by 1.45 s and the hostage panel later. By 1.55 s time is paused,
        // and half a second on the panel accepts input.
        Host.Run(1.45f);
        Assert.Equal(!hostage, Host.Find(panel) != null);
        Host.Run(0.1f);
        Assert.Equal(0f, Time.timeScale);
        Host.Run(0.5f);
        Assert.True(Host.Find(panel).GetComponent<CanvasPanelAnimation>().Interactable);
        Assert.Equal(1, Count("Sound: snd_lose"));
    }

    [Theory]
    [InlineData(300, false)]
    [InlineData(299, false)]
    [InlineData(300, true)]
    public void Revive(int money, bool enemyDead)
    {
        Play();
        Shoot();
        // Three explosions 1.1 s apart use up all three hearts. The enemy is optionally killed
        // too.
        for (int i = 0; i < 3; i++, Host.Run(1.1f)) Host.Find("Character").GetComponent<Explodable>().OnExplosion();
        if (enemyDead) Host.Collide(Host.Find("Enemy1"), Wall(), 5);
        Host.Run(2.1f);
        // Money is set once the lose panel is up. Revive costs 300, so with 299 the IAP panel
        // opens over the still-open lose panel.
        Player.money = money;
        Click("ReviveBtn");
        Host.Run(0.6f);
        Assert.Equal(money < 300, Host.Find("UI_IAPPanel(Clone)") != null);
        Assert.Equal(money < 300, Host.Find("LosePanel_NoLifes(Clone)") != null);
        if (money < 300) return;
        // Reviving saves money 0 and resumes time.
        Assert.Contains("\"money\":0", EncryptedFile.ReadFile("player_data"));
        Assert.Equal(1f, Time.timeScale);
        Host.Run(2f);
        // If the enemy was already dead, the win panel follows within 2 s. Otherwise hearts and
        // bullets are back to 3 and 4, and aiming works again, so there is a second aiming sound.
        Assert.Equal(enemyDead, Host.Find("WinPanel(Clone)") != null);
        if (enemyDead) return;
        Assert.True(Hearts == 3 && Bullets == 4);
        Touch(0, 4, true);
        Assert.Equal(2, Count("Sound: snd_start_aiming"));
    }

    [Theory]
    [InlineData(2, "win", "NextBtn", "Level_3")]
    [InlineData(3, "win", "NextBtn", "Level_4")]
    [InlineData(4, "win", "NextBtn", "MainMenu")]
    [InlineData(2, "win", "WinRestartBtn", "Level_2")]
    [InlineData(2, "win", "WinMenuBtn", "MainMenu")]
    [InlineData(2, "lose", "RestartBtn", "Level_2")]
    [InlineData(2, "lose", "MenuBtn", "MainMenu")]
    [InlineData(2, "", "HudRestartBtn", "Level_2")]
    [InlineData(2, "lose", "HudExitBtn", "MainMenu")]
    public void AfterLevel(int level, string end, string button, string next)
    {
        Play(level: level);
        GameController game = Game;
        if (end == "win") Win();
        if (end == "lose") while (Bullets > 0) Shoot();
        Host.Run(2.6f);
        Click(button);
        // Only Next from level 2 shows papers, because level 3 starts world 2. Next from level 4
        // returns to MainMenu.
        Assert.Equal(level == 2 && button == "NextBtn", Host.Find("UI_WorldBegin(Clone)") != null);
        Host.Run(4f);
        Assert.Equal(next == "MainMenu" ? "MainMenu" : "GameRoom", Host.ActiveScene);
        // A different GameController shows that the level was reloaded, not reused.
        if (next != "MainMenu") Assert.True(Host.Find(next + "(Clone)") != null && Game != game);
        float time = Time.time;
        Host.Frame();
        // One frame adding 0.02 to Time.time shows that time is no longer paused after the panels.
        Assert.Equal(time + 0.02f, Time.time, 4);
        NoErrors();
    }
}
