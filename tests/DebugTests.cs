using UnityEngine;
using Xunit;
public class DebugTests
{
    [Fact]
    public void Debug1()
    {
        GameHost.Boot();
        GameHost.Click("PlayBtn");
        Host.Run(5f);
        GameHost.Click("TutorialOkBtn");
        Host.Run(1f);
        var cam = Camera.main;
        Host.SetMouse(cam.WorldToScreenPoint(new Vector3(0, 4)), true); Host.Frame();
        Host.SetMouse(cam.WorldToScreenPoint(new Vector3(0, 4)), false); Host.Frame();
        Host.Run(0.2f);
        var bullet = Host.Find("Bullet(Clone)");
        var trig = Host.Find("Enemy1/Trigger");
        Assert.NotNull(bullet);
        System.IO.File.WriteAllText("/tmp/dbg2.log", string.Join("\n", System.Linq.Enumerable.Select(Object.FindObjectsOfType<Transform>(), t => t.name + " <- " + (t.parent ? t.parent.name : "") + " L" + t.gameObject.layer)));
        Assert.Equal(8, bullet.layer); Assert.Equal(8, GameData.BULLET_LAYER); Assert.True(Host.HasTrigger(trig)); Assert.Equal(1, EnemyController.ENEMIES_ALIVE);
        Host.Trigger(trig, bullet);
        Assert.Equal(0, EnemyController.ENEMIES_ALIVE);
        Host.Frame();
        System.IO.File.WriteAllLines("/tmp/dbg.log", Host.Log);
    }
}
