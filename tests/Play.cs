// The tests' base: plays a level through the scene list and frame driver that example/ uses, and keeps
// the lines that the stand-ins print.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected readonly List<string> Lines = new List<string>();
    /// <summary>The game time at which each line came.</summary>
    protected readonly List<float> Times = new List<float>();

    protected void Start(int level, bool android = false)
    {
        Engine.Output = line =>
        {
            Lines.Add(line);
            Times.Add(Time.realtimeSinceStartup);
        };
        Driver.Start(level, android);
    }

    protected int Count(string line) => Lines.Count(l => l == line);

    protected static GameObject Find(string name) => Engine.SceneObjects.First(o => o.name == name);
    protected static bool Shows(GameObject go) => go.GetComponent<Renderer>().enabled;

    /// <summary>Starts a run as a player does: waits past the start delay and taps Play.</summary>
    protected void StartRun(bool android = false)
    {
        Start(1, android);
        Driver.Wait(1);
        Driver.Tap(0, 0.3f);
    }
}

public abstract class Run : Play
{
    protected static List<ZombieBasic> Zombies => EnemiesManager.instance.spawnedEnemies;
    protected static bool Over => MyPlayer.instance.life < 0;

    /// <summary>Waits frame by frame until the condition holds, at most max seconds.</summary>
    protected static bool WaitFor(System.Func<bool> condition, float max)
    {
        for (int i = (int)(max * 60); i > 0 && !condition(); i--) Driver.Wait(1 / 60f);
        return condition();
    }

    /// <summary>
    /// Taps so that the shot meets the point, moving at speed to the right or at velocity, as the shot drops:
    /// on the aim line a unit short of it, clear of the coins that lie behind the zombies.
    /// </summary>
    protected static void ShootAt(Vector3 point, float speed = 0) => ShootAt(point, Vector3.right * speed);

    protected static void ShootAt(Vector3 point, Vector3 velocity)
    {
        var hand = MyPlayer.instance.ShooterHand.transform.position;
        float t = (point - hand).magnitude / 32f;
        var at = point + velocity * (t + 2 / 60f) + new Vector3(0, 4.9f * t * t, 0);
        var tap = at - new Vector3(at.x - hand.x, at.y - hand.y, 0).normalized;
        Driver.Tap(tap.x, tap.y);
    }

    /// <summary>Shoots the head of each zombie that comes near, as a player keeping them off does.</summary>
    protected static void Defend(float seconds)
    {
        Assert.True(Time.realtimeSinceStartup < 300, "the run went on too long");
        float end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end)
        {
            if (Over)
            {
                Driver.Wait(end - Time.realtimeSinceStartup);
                break;
            }
            var zombie = Zombies.Where(z => !z.Died && z.transform.position.x > -3).OrderByDescending(z => z.transform.position.x).FirstOrDefault();
            if (zombie == null || MyPlayer.instance.reloading)
            {
                Driver.Wait(0.1f);
                continue;
            }
            ShootAt(zombie.colliders[0].transform.position, zombie.attacking ? 0 : zombie.walkSpeed + BackgroundManager.instance.scrollSpeed);
            Driver.Wait(0.15f);
        }
    }
}
