using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Probe : Run
{
    readonly ITestOutputHelper o;
    public Probe(ITestOutputHelper o) { this.o = o; }
    static Boss FindObj() => Find("Boss").GetComponent<Boss>();
    [Fact]
    public void P()
    {
        StartRun();
        for (int i = 0; i < 30; i++)
        {
            Defend(5);
            o.WriteLine($"{Time.realtimeSinceStartup} life {MyPlayer.instance.life} kills {GUIManager.instance.GUIZombiesKills} dist {GUIManager.instance.GUIDistance} mag {MyPlayer.instance.magazine} crates {Engine.SceneObjects.Count(g => g.name == "Crate(Clone)")} hat {BackgroundManager.instance.Hat.timer} {BackgroundManager.instance.Hat.spawned} boss {FindObj().bossState} {FindObj().transform.position}");
            foreach (var c in Engine.SceneObjects.Where(g => g.name == "Crate(Clone)")) o.WriteLine($"  crate {c.transform.position} {c.GetComponent<GunBox>().gunType}");
        }
        o.WriteLine(string.Join("\n", Lines.Where(l => !l.StartsWith("iType") && !l.StartsWith("sound Pistol"))));
    }
}
