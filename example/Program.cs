// Does the engine's part and prints what the scripts did. Engine, the host loop, serves the tests too.
using System;
using System.Linq;
using UnityEngine;

// Resets statics that outlive a scene: the screen becomes 1025 by 768 and the clock goes back to
// zero.
Engine.NewScene();
// Camera.main finds this camera by its MainCamera tag.
Engine.Spawn("MainCamera", new Vector3(0, 0, -10)).AddComponent<Camera>();
var player = new GameObject();
var blips = player.AddComponent<radar>();
blips.radarToggle = true;
blips.blipTexture = new Texture();
var indicator = player.AddComponent<RadarTest>();
indicator.testIndicator2D = new GameObject().transform;
indicator.allenemies = Engine.Spawn("Enemies", new Vector3(-30, 0, 0)).transform;
// The position setter subtracts the group's (-30, 0, 0), so this enemy keeps world (-20, 0, 5) and
// stores local (10, 0, 5).
var target = Engine.Enemy(new Vector3(-20, 0, 5), indicator.allenemies).transform;
Engine.Enemy(new Vector3(2, 0, 25), indicator.allenemies);
Engine.Enemy(new Vector3(100, 0, 100), indicator.allenemies);
var missile = Engine.Spawn("Missile", new Vector3(0, 0, -5)).AddComponent<missileScript>();
(missile.target, missile.speed, missile.autoDestroyAfter) = (target, 10, 10);

// Start reaches each script once, after all components exist and before attack is set.
Engine.Send("Start");
missile.attack = true;
var path = "Missile path (x, z):";
// Runs 0.05 s frames until Destroy removes the missile, keeping its position every tenth frame,
// that is every half second.
for (var frame = 0; GameObject.scene.Contains(missile.gameObject); frame++, Engine.Frame(0.05f))
    path += frame % 10 == 0 ? $" ({missile.transform.position.x:F1}, {missile.transform.position.z:F1})" : "";
// Frame clears this list before OnGUI, so it holds only the last frame's blips.
Console.WriteLine(GUI.drawn.Count + " radar blips: " + string.Join(", ", GUI.drawn));
Console.WriteLine("Indicator at " + indicator.testIndicator2D.localPosition);
Console.WriteLine(path);
Console.WriteLine($"Missile destroyed at {Time.time:F2} s, {Vector3.Distance(missile.transform.position, target.position):F1} from its target");

public static class Engine
{
    public static void NewScene()
    {
        GameObject.scene.Clear();
        (Screen.width, Screen.height, Time.time) = (1025, 768, 0);
    }

    public static GameObject Spawn(string tag, Vector3 position, Transform parent = null)
    {
        var spawned = new GameObject { tag = tag };
        spawned.transform.SetParent(parent);
        spawned.transform.position = position;
        return spawned;
    }

    // With a Collider and a Renderer that is not visible.
    public static GameObject Enemy(Vector3 position, Transform parent = null) =>
        Spawn("Enemy", position, parent).AddComponent<Renderer>().gameObject.AddComponent<Collider>().gameObject;

    public static void Send(string message)
    {
        // GetMethod finds only a public method of that name, and scripts without one are skipped.
        foreach (var script in All<MonoBehaviour>())
            script.GetType().GetMethod(message)?.Invoke(script, null);
    }

    public static void Frame(float deltaTime)
    {
        Time.time += Time.deltaTime = deltaTime;
        // The physics engine's part.
        foreach (var script in All<MonoBehaviour>())
            foreach (var other in All<Collider>().Where(c => c.gameObject != script.gameObject && Vector3.Distance(c.transform.position, script.transform.position) < 1))
                script.GetType().GetMethod("OnTriggerEnter")?.Invoke(script, new[] { other });
        Send("Update");
        foreach (var script in All<MonoBehaviour>())
            script.ResumeDueCoroutines();
        GUI.drawn.Clear();
        Send("OnGUI");
    }

    /// <summary>
    /// ToArray takes a snapshot, so a script may destroy objects while a pass iterates.
    /// </summary>
    private static T[] All<T>() => GameObject.scene.SelectMany(o => o.components.OfType<T>()).ToArray();
}
