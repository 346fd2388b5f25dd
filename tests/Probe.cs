using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Probe : Run
{
    readonly ITestOutputHelper o;
    public Probe(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void P()
    {
        StartRun();
        Assert.True(WaitFor(() => Zombies.Any(z => z.type == EnemyType.Croul && z.transform.position.x > -4 && ((ZombieCraul)z).jumpTimer < 2), 30));
        var crawler = (ZombieCraul)Zombies.First(z => z.type == EnemyType.Croul);
        foreach (var z in Zombies) o.WriteLine($"{z.name} {z.type} {z.transform.position} {z.Died}");
        ShootAt(crawler.colliders[0].transform.position, crawler.walkSpeed + BackgroundManager.instance.scrollSpeed);
        for (int i = 0; i < 15; i++) {
            var b = Engine.SceneObjects.Select(g => g.GetComponent<Bullet>()).FirstOrDefault(x => x && x.activated);
            o.WriteLine($"{Time.realtimeSinceStartup} crawler {crawler.transform.position} head {crawler.colliders[0].transform.position} t {crawler.jumpTimer} bullet {b?.transform.position} {crawler.healt}");
            Driver.Wait(1/60f);
        }
        o.WriteLine(string.Join("\n", Lines.TakeLast(10)));
    }
}
