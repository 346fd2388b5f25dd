// Stand-in for iTween, the tweening add-on: MoveTo, RotateBy, PunchRotation, PunchScale, ColorTo and
// Stop, driven by the engine each frame on game time (or real time with "ignoretimescale"), eased
// linearly. A finished tween sends its "oncomplete" message to its object; a new tween of the same kind
// on an object replaces the one running. Not iTween's code.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    class Tween
    {
        public GameObject target;
        public string kind;
        public Hashtable args;
        public float time, delay, elapsed;
        public bool real, local, begun;
        public Vector3[] path;
        public Vector3 start, amount;
        public Color from, to;
    }

    static readonly List<Tween> tweens = new List<Tween>();

    /// <summary>Pairs of key and value; keys in any case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>To "position", or along "path", in world space or with "islocal" in the parent's.</summary>
    public static void MoveTo(GameObject target, Hashtable args) => Add(target, "move", args, Vector3.zero);
    /// <summary>amount in whole turns.</summary>
    public static void RotateBy(GameObject target, Vector3 amount, float time) => Add(target, "rotate", Hash("time", time), amount);
    public static void PunchRotation(GameObject target, Hashtable args) => Add(target, "punchrotation", args, (Vector3)args["amount"]);
    public static void PunchScale(GameObject target, Hashtable args) =>
        Add(target, "punchscale", args, args.ContainsKey("amount") ? (Vector3)args["amount"] : new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0)));
    /// <summary>To "color", the colour that the object's sprite or text shows.</summary>
    public static void ColorTo(GameObject target, Hashtable args) => Add(target, "color", args, Vector3.zero);
    public static void Stop(GameObject target) => tweens.RemoveAll(t => ReferenceEquals(t.target, target));

    static void Add(GameObject target, string kind, Hashtable args, Vector3 amount)
    {
        tweens.RemoveAll(t => ReferenceEquals(t.target, target) && t.kind == kind);
        tweens.Add(new Tween
        {
            target = target, kind = kind, args = args, amount = amount,
            time = Number(args, "time", 1), delay = Number(args, "delay", 0),
            real = args["ignoretimescale"] is true, local = args["islocal"] is true,
        });
    }

    static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    internal static void Clear() => tweens.Clear();

    internal static void Tick()
    {
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            if (!t.target)
            {
                tweens.Remove(t);
                continue;
            }
            float dt = t.real ? Time.unscaledDeltaTime : Time.deltaTime;
            if (t.delay > 0)
            {
                t.delay -= dt;
                if (t.delay > 0) continue;
                dt = -t.delay;
            }
            if (!t.begun) Begin(t);
            t.elapsed += dt;
            // Progress is linear in time; real iTween curves it by its "easetype", whose default
            // is not linear, and an "easetype" given here has no effect.
            float p = t.time <= 0 ? 1 : Math.Min(1, t.elapsed / t.time);
            Apply(t, p);
            if (p < 1) continue;
            tweens.Remove(t);
            // Only the tweened object gets the message, with no argument; real iTween can send it
            // elsewhere with "oncompletetarget" and pass "oncompleteparams".
            if (t.args["oncomplete"] is string message) t.target.SendMessage(message);
        }
    }

    static void Begin(Tween t)
    {
        t.begun = true;
        var tr = t.target.transform;
        switch (t.kind)
        {
            case "move":
                var here = t.local ? tr.localPosition : tr.position;
                t.path = t.args["path"] as Vector3[] ?? new[] { here, (Vector3)t.args["position"] };
                break;
            case "punchscale":
                t.start = tr.localScale;
                break;
            case "color":
                var sprite = t.target.GetComponent<tk2dBaseSprite>();
                var text = t.target.GetComponent<tk2dTextMesh>();
                t.from = sprite ? sprite.color : text ? text.color : Color.white;
                t.to = (Color)t.args["color"];
                break;
            default:
                t.start = tr.localEulerAngles;
                break;
        }
    }

    static void Apply(Tween t, float p)
    {
        var tr = t.target.transform;
        float punch = MathF.Sin(p * MathF.PI * 4) * (1 - p);
        switch (t.kind)
        {
            case "move":
                // The object runs along straight segments between the path's points, where real
                // iTween moves it along a curve through them.
                var at = Along(t.path, p);
                if (t.local) tr.localPosition = at;
                else tr.position = at;
                break;
            case "rotate":
                tr.localEulerAngles = t.start + t.amount * (360 * p);
                break;
            case "punchrotation":
                tr.localEulerAngles = t.start + t.amount * punch;
                break;
            case "punchscale":
                tr.localScale = t.start + t.amount * punch;
                break;
            case "color":
                var c = new Color(Lerp(t.from.r, t.to.r, p), Lerp(t.from.g, t.to.g, p), Lerp(t.from.b, t.to.b, p), Lerp(t.from.a, t.to.a, p));
                var sprite = t.target.GetComponent<tk2dBaseSprite>();
                var text = t.target.GetComponent<tk2dTextMesh>();
                if (sprite) sprite.color = c;
                if (text) text.color = c;
                break;
        }
    }

    static float Lerp(float a, float b, float p) => a + (b - a) * p;

    /// <summary>The point at fraction p of the path's length.</summary>
    static Vector3 Along(Vector3[] path, float p)
    {
        float total = 0;
        for (int i = 1; i < path.Length; i++) total += (path[i] - path[i - 1]).magnitude;
        float left = p * total;
        for (int i = 1; i < path.Length; i++)
        {
            float seg = (path[i] - path[i - 1]).magnitude;
            if (left <= seg && seg > 0) return path[i - 1] + (path[i] - path[i - 1]) * (left / seg);
            left -= seg;
        }
        return path[path.Length - 1];
    }
}
