/*
 * Checks level elements by loading chosen levels through PlayTests.Play and driving collisions and
 * triggers straight through the host. Spawned bullets or bare colliders serve as the other body.
 * Results come from the scene (objects removed, labels, sprites, velocities) and from Sound: lines
 * in the host log, which Level clears once the level is up. Level 2 holds the crate, metal wall,
 * glass and TNT. Level 3 has portals, a moving platform, a hinge and a metal object, and level 4
 * has a floor button with linked blocks and a platform.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.U2D;
using Xunit;

public class LevelElementsTests
{
    static void Level(GameMode mode, int id)
    {
        PlayTests.Play(mode, id);
        // Play has already run 1.5 s. Another half second, then the level instance is confirmed
        // and the log cleared so that sound counts start at zero.
        Host.Run(0.5f);
        Assert.NotNull(F("Level_" + id + "(Clone)"));
        Host.Log.Clear();
    }

    static GameObject F(string name) { return Host.Find(name); }
    /// <summary>
    /// Counts exact log lines for one clip, so a similar clip name does not match.
    /// </summary>
    static int Sounds(string clip) { return Host.Log.Count(l => l == "Sound: " + clip); }
    static bool Near(Vector2 a, Vector2 b) { return (a - b).magnitude < 0.001f; }

    static GameObject Bullet(float x, float y, float vx = 0, float vy = 25)
    {
        // The default velocity is straight up at 25, the same speed PlayTests sees for a fired
        // shot.
        var bullet = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Game/Bullet"), new Vector3(x, y), Quaternion.identity);
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(vx, vy);
        return bullet;
    }

    [Fact]
    public void BulletsBreakCrateWallAndTntAndRingGlassInLevel2()
    {
        Level(GameMode.Standard, 2);
        // One bullet hit removes Crate1 on the next frame, with its sound and particles. The
        // particles are gone after 2 s.
        Host.Collide(F("Crate1"), Bullet(-2, 1.5f));
        Host.Frame();
        Assert.Null(F("Crate1"));
        Assert.Equal(1, Sounds("snd_wood_chest_destroy"));
        Assert.NotNull(F("DestructionParticles(Clone)"));
        Host.Run(2f);
        Assert.Null(F("DestructionParticles(Clone)"));

        var label = F("MetalWall1/Label").GetComponent<TMPro.TextMeshPro>();
        // The label shows remaining health: 3, then 2 and 1 after hits. The third hit removes the
        // wall, so there are three hit sounds plus one destroy sound.
        Assert.Equal("3", label.text);
        foreach (string left in new[] { "2", "1" })
        {
            Host.Collide(F("MetalWall1"), Bullet(-2, 4.5f));
            Host.Frame();
            Assert.Equal(left, label.text);
        }
        Host.Collide(F("MetalWall1"), Bullet(-2, 4.5f));
        Host.Frame();
        Assert.Null(F("MetalWall1"));
        Assert.Equal(3, Sounds("snd_hit_metal_box"));
        Assert.Equal(1, Sounds("snd_hit_metal_box_destroy"));

        // The glass sound is logged inside Collide itself, with no frame stepped.
        Host.Collide(F("Glass1"), Bullet(0, -0.5f));
        Assert.Equal(1, Sounds("snd_hit_glass"));

        // TNT goes on the next frame, ragdolls Enemy1 and leaves an Explosion that is gone within
        // 2 s.
        Host.Collide(F("TNT1"), Bullet(2, 3));
        Host.Frame();
        Assert.Null(F("TNT1"));
        Assert.True(F("Enemy1").GetComponent<Ragdoll2D>().RagdollEnabled);
        Assert.NotNull(F("Explosion(Clone)"));
        Host.Run(2f);
        Assert.Null(F("Explosion(Clone)"));
        GameHost.NoErrors();
    }

    [Theory]
    [InlineData(2, "Crate1", 9.9f, null, true)]
    [InlineData(2, "Crate1", 10f, "snd_wood_chest_destroy", false)]
    [InlineData(2, "TNT1", 2.9f, null, true)]
    [InlineData(2, "TNT1", 3f, "snd_tnt", false)]
    [InlineData(2, "MetalWall1", 50f, null, true)]
    [InlineData(2, "Glass1", 4f, null, true)]
    [InlineData(2, "Glass1", 4.1f, "snd_hit_glass", true)]
    [InlineData(3, "MetalObject1", 3f, null, true)]
    [InlineData(3, "MetalObject1", 3.1f, "snd_metal_element_to_ground", true)]
    [InlineData(3, "MetalObject1", -1f, null, true)]
    public void ElementsAnswerHitsByTheirThresholds(int level, string name, float speed, string sound, bool stands)
    {
        Level(GameMode.Standard, level);
        // A negative speed means a real bullet with no speed given. Otherwise it is a bare Rock
        // collider hitting at that relative speed. The crate breaks at 10 but not at 9.9, and TNT
        // at 3 but not at 2.9. The metal wall ignores a rock even at 50. Glass only rings above 4,
        // and the metal object only sounds above 3.
        GameObject other = speed < 0 ? Bullet(-3, 5.5f) : new GameObject("Rock");
        if (speed >= 0) other.AddComponent<BoxCollider2D>();
        Host.Collide(F(name), other, speed < 0 ? (float?)null : speed);
        Host.Frame();
        // Takes the first Sound line that is not a ricochet, cuts the 7-character prefix, and
        // gives null when there is none.
        Assert.Equal(sound, Host.Log.FirstOrDefault(l => l.StartsWith("Sound: ") && !l.Contains("ricochet"))?.Substring(7));
        Assert.Equal(stands, F(name) != null);
    }

    [Fact]
    public void TntPushesBodiesAwayAndTellsEveryExplodableOnce()
    {
        Level(GameMode.Hostage, 2);
        // Bodies are placed around the TNT, whose explosion point (-2, 3.5) is checked at the end.
        // The character at (-2, 2) is in range, so it loses a life.
        F("Hostage1").transform.position = new Vector3(-1, 3.5f);
        F("Character").transform.position = new Vector3(-2, 2);
        F("MetalObject1").transform.position = new Vector3(-3.5f, 3.5f);
        GameObject bullet = Bullet(-2.5f, 3.5f);
        // Two qualifying hits before a frame runs still explode once: one snd_tnt and one life
        // lost, 3 down to 2.
        Host.Collide(F("TNT1"), F("MetalWall1"), 3f);
        Host.Collide(F("TNT1"), F("MetalWall1"), 3f);
        Assert.Equal(1, Sounds("snd_tnt"));
        // MetalObject1 sits level with the explosion and to its left, so the push points along -x
        // with no vertical part.
        Vector2 push = F("MetalObject1").GetComponent<Rigidbody2D>().velocity;
        Assert.True(push.x < 0 && Mathf.Abs(push.y) < 0.001f, push.ToString());
        // Bullets are not pushed: this one keeps its (0, 25) velocity.
        Assert.True(Near(new Vector2(0, 25), bullet.GetComponent<Rigidbody2D>().velocity));
        Assert.True(F("Enemy1").GetComponent<Ragdoll2D>().RagdollEnabled);
        Assert.True(F("Hostage1").GetComponent<Ragdoll2D>().RagdollEnabled);
        Assert.Equal(2, Object.FindObjectOfType<UI_CharacterLifes>().LifesLeft);
        // The TNT object is only removed on the next frame.
        Host.Frame();
        Assert.Null(F("TNT1"));
        Assert.True(Near(new Vector2(-2, 3.5f), F("Explosion(Clone)").transform.position));
    }

    [Fact]
    public void PortalSendsBulletOutOfItsPartnerTurnedAndResetPairsUnpairedPortals()
    {
        Level(GameMode.Standard, 3);
        Portal a = F("PortalA").GetComponent<Portal>(), b = F("PortalB").GetComponent<Portal>();
        // The bullet enters A at (-3, -2.2) moving (10, 10). It leaves at B's spot (3, 2.2) with
        // its x velocity flipped to (-10, 10).
        GameObject bullet = Bullet(-3, -2.2f, 10, 10);
        Host.Trigger(a.gameObject, bullet);
        Assert.True(Near(new Vector2(3, 2.2f), bullet.transform.position), bullet.transform.position.ToString());
        Assert.True(Near(new Vector2(-10, 10), bullet.GetComponent<Rigidbody2D>().velocity));
        // Touching B again before leaving it does nothing. After an exit event, the next entry
        // sends the bullet back to A's spot.
        Host.Trigger(b.gameObject, bullet);
        Assert.True(Near(new Vector2(3, 2.2f), bullet.transform.position));
        Host.Trigger(b.gameObject, bullet, exit: true);
        Host.Trigger(b.gameObject, bullet);
        Assert.True(Near(new Vector2(-3, -2.2f), bullet.transform.position));

        // With both links cleared, a Reset message pairs the two unpaired portals with each other.
        a.TargetPortal = b.TargetPortal = null;
        a.gameObject.SendMessage("Reset");
        Assert.Same(b, a.TargetPortal);
        Assert.Same(a, b.TargetPortal);
    }

    [Fact]
    public void MovingPlatformRunsAlongItsRailAndTurnsAtBothEnds()
    {
        Level(GameMode.Standard, 3);
        Transform rail = F("MovingPlatform1/Rail").transform, platform = F("MovingPlatform1/Platform").transform;
        // The rail is centred at x 1 with width 4, so it spans -1 to 3. Over 300 frames (6 s at
        // 0.02 s per frame) the platform must reach both ends within 0.05, turn three times and
        // keep y at 4.
        Assert.True(Near(new Vector2(1, 4), rail.position));
        Assert.Equal(4f, rail.GetComponent<SpriteRenderer>().size.x, 3);
        float min = 9, max = -9, lastVx = 0;
        int turns = 0;
        for (int i = 0; i < 300; i++)
        {
            Host.Frame();
            float vx = platform.GetComponent<Rigidbody2D>().velocity.x;
            // A turn is counted when the velocity's sign differs from the previous frame's, which
            // makes their product negative.
            if (vx * lastVx < 0) turns++;
            lastVx = vx;
            min = Mathf.Min(min, platform.position.x);
            max = Mathf.Max(max, platform.position.x);
            Assert.Equal(4f, platform.position.y, 3);
        }
        Assert.Equal(3, turns);
        Assert.InRange(min, -1.05f, -0.95f);
        Assert.InRange(max, 2.95f, 3.05f);
    }

    [Fact]
    public void FloorButtonFiresItsLinkedActionsOnce()
    {
        Level(GameMode.Standard, 4);
        Transform platform = F("SingleActionPlatform1/Platform").transform;
        Host.Run(1f);
        // After 1 s the single-action platform is still waiting at (-2, -2).
        Assert.True(Near(new Vector2(-2, -2), platform.position));

        GameObject button = F("FloorButton1");
        Assert.Equal("button_standby", button.GetComponent<SpriteRenderer>().sprite.name);
        // Two bullets through the button give one sound, the pressed sprite and a disabled
        // collider, so it fires only once.
        Host.Trigger(button, Bullet(-3, 0.2f));
        Host.Trigger(button, Bullet(-3, 0.2f));
        Assert.Equal(1, Sounds("snd_activate_button"));
        Assert.Equal("button_press", button.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(button.GetComponent<Collider2D>().enabled);

        // The press makes SpawningBlock1 simulate with the Block shape and leaves an outline clone
        // in its place. DespawningBlock1 stops simulating and becomes an outline.
        Assert.True(F("SpawningBlock1").GetComponent<Rigidbody2D>().simulated);
        Assert.Equal("Block", F("SpawningBlock1").GetComponent<SpriteShapeController>().spriteShape.name);
        Assert.Equal("BlockOutline", F("SpawningBlock1(Clone)").GetComponent<SpriteShapeController>().spriteShape.name);
        Assert.False(F("DespawningBlock1").GetComponent<Rigidbody2D>().simulated);
        Assert.Equal("BlockOutline", F("DespawningBlock1").GetComponent<SpriteShapeController>().spriteShape.name);

        // Three seconds later the platform has reached x between 2 and 2.1 and stopped.
        Host.Run(3f);
        Assert.InRange(platform.position.x, 2f, 2.1f);
        Assert.True(Near(Vector2.zero, platform.GetComponent<Rigidbody2D>().velocity));

        // On a bare object with no Rigidbody2D, spawnBlock still swaps in the Block shape, after
        // one frame has run the component's setup.
        var block = new GameObject("BlockWithoutBody");
        block.AddComponent<SpriteShapeController>();
        var spawning = block.AddComponent<SpawningBlockBehaviour>();
        spawning.SpawnedBlock = Resources.Load<SpriteShape>("Assets/SpriteShapes/Block");
        Host.Frame();
        spawning.spawnBlock();
        Assert.Equal("Block", block.GetComponent<SpriteShapeController>().spriteShape.name);
    }

    [Fact]
    public void EditorCallsAndDebugKeyServeTheirHelpers()
    {
        Level(GameMode.Standard, 3);
        GameObject hinge = F("HingeMetal1");
        // OnValidate on a hinge rotated 90 degrees leaves a single child and moves JointSprite to
        // (-1, 7).
        hinge.transform.rotation = Quaternion.Euler(0, 0, 90);
        F("HingeMetal1/JointSprite").transform.position = Vector3.zero;
        hinge.SendMessage("OnValidate");
        Assert.Equal(1, hinge.transform.childCount);
        Assert.True(Near(new Vector2(-1, 7), F("HingeMetal1/JointSprite").transform.position));
        Assert.Null(F("Explosion(Clone)"));
        // The A key spawns an Explosion at the origin.
        Host.PressKey(KeyCode.A);
        Host.Frame();
        Assert.True(Near(Vector2.zero, F("Explosion(Clone)").transform.position));

        Level(GameMode.Standard, 2);
        // OnValidate copies a changed wallHealth into the label.
        F("MetalWall1").GetComponent<DestructibleWall>().wallHealth = 5;
        F("MetalWall1").SendMessage("OnValidate");
        Assert.Equal("5", F("MetalWall1/Label").GetComponent<TMPro.TextMeshPro>().text);
        // Clearing the colour first shows that OnDrawGizmos on TNT sets it to magenta.
        Gizmos.color = Color.clear;
        F("TNT1").SendMessage("OnDrawGizmos");
        Assert.Equal(Color.magenta, Gizmos.color);
    }
}
