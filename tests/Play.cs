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

    protected void Start(int level, bool android = false)
    {
        Engine.Output = Lines.Add;
        Driver.Start(level, android);
    }

    protected bool Printed(string line) => Lines.Contains(line);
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
