// In the example's host loop; one class, so no two tests share the statics at once.
using UnityEngine;
using Xunit;

public class ScriptTests
{
    [Fact]
    public void RadarBlipsHiddenEnemiesWithin30Units()
    {
        Engine.NewScene();
        var blips = new GameObject().AddComponent<radar>();
        blips.radarToggle = true;
        // The enemies are 20 units away except the last, which is at 31, and the third is visible;
        // the test expects two blips.
        Engine.Enemy(new Vector3(-20, 0, 0));
        Engine.Enemy(new Vector3(0, 0, 20));
        Engine.Enemy(new Vector3(0, 0, -20)).renderer.isVisible = true;
        Engine.Enemy(new Vector3(0, 0, 31));
        Engine.Frame(0.1f);
        Assert.Equal(2, GUI.drawn.Count);
        Assert.Equal(20, GUI.drawn[0].x);
        Assert.Equal(20, GUI.drawn[1].y);

        // With the toggle off, the next frame's list must stay empty.
        blips.radarToggle = false;
        Engine.Frame(0.1f);
        Assert.Empty(GUI.drawn);
    }

    private static missileScript Missile(float autoDestroyAfter)
    {
        Engine.NewScene();
        var missile = new GameObject().AddComponent<missileScript>();
        (missile.target, missile.speed, missile.autoDestroyAfter) = (Engine.Enemy(new Vector3(0, 0, -50)).transform, 10, autoDestroyAfter);
        Engine.Send("Start");
        return missile;
    }

    [Fact]
    public void MissileFliesForwardAndTurnsToItsTarget()
    {
        var missile = Missile(10);
        // Facing +x, one 0.5 s frame should give x = 5 before attack is set.
        missile.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        Engine.Frame(0.5f);
        Assert.Equal(5, missile.transform.position.x, 3);

        // With attack on, the assertion expects the heading to swing toward the target behind on
        // -z.
        missile.attack = true;
        Engine.Frame(0.5f);
        Assert.True(missile.transform.position.z < -0.5f);
    }

    [Fact]
    public void MissileEndsOnAnEnemyTriggerOrItsTimer()
    {
        var missile = Missile(1);
        // The wall sits on the missile, within 1 unit, so it triggers every frame; the missile
        // must still last until its 1 s timer runs out after 0.75 + 0.25 s.
        Engine.Spawn("Wall", new Vector3()).AddComponent<Collider>();
        Engine.Frame(0.75f);
        Assert.Contains(missile.gameObject, GameObject.scene);
        Engine.Frame(0.25f);
        Assert.DoesNotContain(missile.gameObject, GameObject.scene);

        missile = Missile(10);
        // An enemy at the origin triggers in the first frame and should end the missile.
        Engine.Enemy(new Vector3());
        Engine.Frame(0.1f);
        Assert.DoesNotContain(missile.gameObject, GameObject.scene);
    }

    [Fact]
    public void IndicatorGoesToTheEdgeWhileTheGroupIsHidden()
    {
        Engine.NewScene();
        var player = Engine.Spawn("MainCamera", new Vector3());
        player.AddComponent<Camera>();
        var indicator = player.AddComponent<RadarTest>();
        // The camera at the origin looks along +z, and the enemy is 1000 units to the left at
        // depth 10, far outside the view.
        var enemy = Engine.Enemy(new Vector3(-1000, 0, 10));
        (indicator.testIndicator2D, indicator.allenemies) = (new GameObject().transform, enemy.transform);
        enemy.renderer.isVisible = true;
        Engine.Send("Start");
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(), indicator.testIndicator2D.localPosition);

        enemy.renderer.isVisible = false;
        Engine.Frame(0.1f);
        // -512.5 is half of the 1025 screen width that NewScene sets.
        Assert.Equal(new Vector3(-512.5f, 0, 0), indicator.testIndicator2D.localPosition);
    }
}
