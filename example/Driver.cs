// The host's frame and input driver: starts a level from the scene list, runs frames at 60 a second of
// game time, turns a player's taps, holds and back key into the engine's input, and prints the screen
// as text. The program and the tests both play through it.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Driver
{
    static Vector3 heldAt;

    /// <summary>Builds level from a fresh start; android makes taps come as touches.</summary>
    public static void Start(int level, bool android = false)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Start(level, android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer);
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 60); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
    }

    static Vector3 Pixels(float x, float y)
    {
        var camera = UnityEngine.Camera.main;
        return camera ? camera.WorldToScreenPoint(new Vector3(x, y, 0)) : new Vector3(x, y, 0);
    }

    /// <summary>Presses at the world point for one frame and releases the next.</summary>
    public static void Tap(float x, float y)
    {
        Press(x, y);
        Release();
    }

    public static void Press(float x, float y)
    {
        heldAt = Pixels(x, y);
        Engine.SetPointer(TouchPhase.Began, heldAt);
        Engine.Frame();
        Engine.SetPointer(TouchPhase.Stationary, heldAt);
    }

    public static void Release()
    {
        Engine.SetPointer(TouchPhase.Ended, heldAt);
        Engine.Frame();
        Engine.SetPointer(null, heldAt);
    }

    /// <summary>The device's back key (Escape) for one frame.</summary>
    public static void Back()
    {
        Engine.SetKey(KeyCode.Escape);
        Engine.Frame();
    }

    /// <summary>Runs one typed command; false, with one line said, when it is mistyped.</summary>
    public static bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Arg(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.Length > 0 ? words[0] : "")
            {
                case "wait" when words.Length == 2: Wait(Arg(1)); return true;
                case "tap" when words.Length == 3: Tap(Arg(1), Arg(2)); return true;
                case "press" when words.Length == 3: Press(Arg(1), Arg(2)); return true;
                case "release" when words.Length == 1: Release(); return true;
                case "back" when words.Length == 1: Back(); return true;
            }
        }
        catch (FormatException) { }
        Console.WriteLine("unknown command: " + line + " (wait S, tap X Y, press X Y, release, back, quit)");
        return false;
    }

    /// <summary>The time since the start (it runs on while the game is paused) and the level, then each renderer that shows: name, position, sprite or text.</summary>
    public static string Screen()
    {
        var text = new StringBuilder($"time {Time.realtimeSinceStartup:0.00} level {Application.loadedLevel}\n");
        foreach (var go in Engine.SceneObjects)
        {
            var renderer = go.GetComponent<Renderer>();
            var sprite = go.GetComponent<tk2dBaseSprite>();
            var mesh = go.GetComponent<tk2dTextMesh>();
            var particles = go.GetComponent<ParticleSystem>();
            var animator = go.GetComponent<Animator>();
            if (!renderer || !renderer.enabled || particles && !particles.isPlaying) continue;
            float alpha = sprite ? sprite.color.a : mesh ? mesh.color.a : 1;
            if (alpha <= 0) continue;
            text.Append($"  {go.name} {go.transform.position}");
            if (sprite) text.Append(" " + sprite.spriteName);
            if (sprite is tk2dTiledSprite tiled) text.Append($" {tiled.dimensions.x}x{tiled.dimensions.y}");
            if (mesh) text.Append($" \"{mesh.text}\"");
            if (particles) text.Append(" particles");
            if (alpha < 1) text.Append($" alpha {alpha:0.00}");
            if (animator) text.Append($" state {animator.GetInteger("State")}");
            text.Append('\n');
        }
        return text.ToString();
    }
}
