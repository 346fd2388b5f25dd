// Stand-in for the Unity engine's player loop: scene loading from the host's list of levels, the
// Awake/Start/Update lifecycle, Invoke, Destroy, Instantiate, trigger physics and OnMouseDown. The host
// (example/) registers its levels here and drives the frames and the input. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long, so deltaTime never varies with real time, unlike
        /// Unity, where it is the measured length of the last frame.
        /// </summary>
        public const float FrameTime = 1f / 60;
        /// <summary>The builders of the levels, by number, that LoadLevel builds.</summary>
        public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
        /// <summary>Where the stand-ins' lines go.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested => quit;

        internal static int pendingLevel = -1;
        internal static bool quit;
        static bool building;
        static readonly List<Component> toWake = new List<Component>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        public static void Log(string line) => Output(line);

        /// <summary>Every live object of the scene but the prefabs, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneObjects => objects.Where(o => !o.prefab);

        /// <summary>A fresh start: everything goes, time and input begin again, and level is built and started.</summary>
        public static void Start(int level, RuntimePlatform platform)
        {
            foreach (var go in objects.ToArray()) Kill(go);
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
            iTween.Clear();
            Time.timeScale = 1;
            Time.scaled = Time.real = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            SetPointer(null, Vector3.zero);
            Input.key = KeyCode.None;
            // Reseeded with 1 at every start, so each run draws the same numbers; Unity seeds its
            // generator differently at each launch.
            Random.rng = new System.Random(1);
            Social.Active = null;
            quit = false;
            Application.platform = platform;
            Load(level);
        }

        /// <summary>Marks an object and its children as a prefab: kept by the scene, never run.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            foreach (var t in go.transform.children) MakePrefab(t.gameObject);
        }

        /// <summary>The pointer for the next frame: a mouse button, or one touch on a phone; null for none.</summary>
        public static void SetPointer(TouchPhase? phase, Vector3 pixels)
        {
            Input.touches.Clear();
            Input.down = Input.up = false;
            if (phase == null) return;
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Input.touches.Add(new Touch { position = new Vector2(pixels.x, pixels.y), phase = phase.Value });
                return;
            }
            Input.mousePosition = pixels;
            Input.down = phase == TouchPhase.Began;
            Input.up = phase == TouchPhase.Ended;
        }

        /// <summary>A key held down for the next frame only.</summary>
        public static void SetKey(KeyCode key) => Input.key = key;

        /// <summary>One frame: Start, physics, mouse events, Update, tweens, Invoke, then the end of the frame.</summary>
        public static void Frame()
        {
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.scaled += Time.deltaTime;
            Time.real += FrameTime;
            StartAll();
            // Bodies move once a frame by the scaled deltaTime, and no FixedUpdate is sent; Unity
            // steps physics on its own fixed timestep and sends FixedUpdate there.
            Physics();
            MouseEvents();
            foreach (var b in behaviours.ToArray()) if (Runs(b) && b.started) Call(b, "Update");
            iTween.Tick();
            var due = invokes.Where(i => i.due <= Time.scaled + 1e-6).OrderBy(i => i.due).ToList();
            foreach (var i in due)
            {
                invokes.Remove(i);
                if (!i.target.destroyed) Call(i.target, i.method);
            }
            foreach (var d in doomed.ToArray())
                if (d.due <= Time.scaled + 1e-6)
                {
                    doomed.Remove(d);
                    Kill(d.target);
                }
            if (pendingLevel >= 0) Load(pendingLevel);
            Input.key = KeyCode.None;
        }

        static void StartAll()
        {
            foreach (var b in behaviours.ToArray())
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        static bool Runs(Behaviour b) => !b.destroyed && b.enabled && !b.gameObject.prefab;

        static void Load(int level)
        {
            foreach (var go in objects.ToArray()) if (go.transform.parent is null && !go.keep) Kill(go);
            pendingLevel = -1;
            Application.loadedLevel = level;
            building = true;
            try { Levels[level](); }
            finally { building = false; }
            var list = toWake.ToList();
            toWake.Clear();
            Wake(list);
            StartAll();
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Added(Component c, bool wake)
        {
            if (c is Behaviour b) behaviours.Add(b);
            if (c is Collider col) colliders.Add(col);
            if (c is Rigidbody r) bodies.Add(r);
            if (!wake) return;
            // While a level is being built, Awake waits until the whole level exists; in Unity,
            // AddComponent runs the new script's Awake before it returns.
            if (building) toWake.Add(c);
            else Wake(new List<Component> { c });
        }

        static void Wake(List<Component> list)
        {
            foreach (var c in list)
            {
                if (c.destroyed || c.gameObject.prefab) continue;
                if (c is ParticleSystem ps && ps.playOnAwake) ps.Play();
                if (c is MonoBehaviour b) Call(b, "Awake");
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float time) => invokes.Add((target, method, Time.scaled + time));

        internal static void Destroy(Object obj, float time)
        {
            if (!(obj is null)) doomed.Add((obj, Time.scaled + time));
        }

        /// <summary>Only a root object is kept across loads, as in the engine.</summary>
        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (!(go is null) && go.transform.parent is null) go.keep = true;
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var t in go.transform.children.ToArray()) Kill(t.gameObject);
                go.transform.SetParent(null);
                foreach (var c in go.components) Unlist(c);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                Unlist(c);
            }
        }

        static void Unlist(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b) behaviours.Remove(b);
            if (c is Collider col) colliders.Remove(col);
            if (c is Rigidbody r) bodies.Remove(r);
        }

        /// <summary>Calls a script's method by name, as the engine does, whatever its access.</summary>
        internal static void Call(Behaviour target, string name, object arg = null)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = target.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1));
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(target, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                var inner = e.InnerException;
                // Unity logs the whole exception with its full stack; here one line with only the
                // first stack frame is written, and the frame goes on.
                Log("exception " + inner.GetType().Name + " in " + target.GetType().Name + "." + name + ": " + inner.Message
                    + " " + inner.StackTrace?.Split('\n')[0].Trim());
            }
        }

        static void Send(GameObject go, string name, object arg)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour b) Call(b, name, arg);
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            var copy = Copy(root, null, map, made);
            foreach (var c in made) Remap(c, map);
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            foreach (var c in made) Added(c, false);
            // As with AddComponent, the copies' Awake waits for the end of a level build; Unity
            // runs it before Instantiate returns.
            if (building) toWake.AddRange(made);
            else Wake(made);
            return map[original];
        }

        static GameObject Copy(GameObject go, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            var copy = new GameObject(parent is null ? go.name + "(Clone)" : go.name) { tag = go.tag };
            map[go] = copy;
            map[go.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = go.transform.localPosition;
            copy.transform.localEulerAngles = go.transform.localEulerAngles;
            copy.transform.localScale = go.transform.localScale;
            foreach (var c in go.components)
            {
                if (c is Transform) continue;
                // The copy keeps every field of the original; a List or other non-array reference
                // that Remap does not redirect stays shared between original and copy, whereas
                // Unity's Instantiate copies by serialization, so a copy never shares a list with
                // its original.
                var k = (Component)c.ShallowCopy();
                k.gameObject = copy;
                if (k is Behaviour b) b.started = false;
                k.Cloned();
                copy.components.Add(k);
                map[c] = k;
                made.Add(k);
            }
            foreach (var t in go.transform.children.ToArray()) Copy(t.gameObject, copy.transform, map, made);
            return copy;
        }

        /// <summary>References into the original, arrays too, are pointed into the copy.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            var type = c.GetType();
            if (!fields.TryGetValue(type, out var list))
            {
                var found = new List<FieldInfo>();
                for (var t = type; t != typeof(Component); t = t.BaseType)
                    found.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.FieldType.IsValueType && f.FieldType != typeof(string)));
                fields[type] = list = found.ToArray();
            }
            foreach (var f in list)
            {
                var v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                else if (v is Array a)
                {
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                    f.SetValue(c, copy);
                }
            }
        }

        /// <summary>
        /// Bodies move; colliders that start to overlap, one of them with a body, get OnTriggerEnter,
        /// in the order they meet. A body's move is checked in steps, so a fast one hits what it passes.
        /// </summary>
        static void Physics()
        {
            float dt = Time.deltaTime;
            foreach (var r in bodies)
            {
                if (r.gameObject.prefab) continue;
                if (r.useGravity) r.velocity += new Vector3(0, -9.81f * dt, 0);
                r.transform.position += r.velocity * dt;
            }
            var live = colliders.Where(c => c.enabled && !c.gameObject.prefab).ToArray();
            var to = live.Select(c => c.transform.position).ToArray();
            var from = new Vector3[live.Length];
            var steps = new int[live.Length];
            for (int i = 0; i < live.Length; i++)
            {
                var body = live[i].GetComponent<Rigidbody>();
                var move = body is null ? Vector3.zero : body.velocity * dt;
                from[i] = to[i] - move;
                steps[i] = body is null ? 0 : Math.Clamp((int)MathF.Ceiling(2 * move.magnitude / Math.Max(0.01f, Math.Min(live[i].size.x, live[i].size.y))), 1, 50);
            }
            var now = new HashSet<(Collider, Collider)>();
            var enter = new List<(float when, Collider a, Collider b)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    int n = Math.Max(steps[i], steps[j]);
                    if (n == 0) continue;
                    for (int k = 1; k <= n; k++)
                    {
                        float f = (float)k / n;
                        var d = from[i] + (to[i] - from[i]) * f - (from[j] + (to[j] - from[j]) * f);
                        // Overlap is tested on boxes of the colliders' size in x and y only, with
                        // z ignored; Unity's colliders meet in three dimensions.
                        if (Math.Abs(d.x) > (live[i].size.x + live[j].size.x) / 2 || Math.Abs(d.y) > (live[i].size.y + live[j].size.y) / 2) continue;
                        var pair = (live[i], live[j]);
                        now.Add(pair);
                        if (!touching.Contains(pair)) enter.Add((f, live[i], live[j]));
                        break;
                    }
                }
            touching = now;
            foreach (var (_, a, b) in enter.OrderBy(e => e.when))
            {
                if (!a.enabled || !b.enabled || a.destroyed || b.destroyed) continue;
                Send(a.gameObject, "OnTriggerEnter", b);
                Send(b.gameObject, "OnTriggerEnter", a);
            }
        }

        /// <summary>On a press, OnMouseDown goes to the nearest enabled collider under the pointer.</summary>
        static void MouseEvents()
        {
            Vector3 p;
            if (Input.down) p = Input.mousePosition;
            else if (Input.touches.Count > 0 && Input.touches[0].phase == TouchPhase.Began)
                p = new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 0);
            else return;
            var cam = Camera.main;
            if (!cam) return;
            var w = cam.ScreenToWorldPoint(p);
            Collider best = null;
            foreach (var c in colliders)
            {
                if (!c.enabled || c.gameObject.prefab) continue;
                var at = c.transform.position;
                if (Math.Abs(w.x - at.x) > c.size.x / 2 || Math.Abs(w.y - at.y) > c.size.y / 2) continue;
                // Among the colliders whose box holds the pointer in x and y, the one with the
                // smallest z wins; Unity casts a ray from the camera and takes the nearest
                // collider it hits.
                if (best is null || c.transform.position.z < best.transform.position.z) best = c;
            }
            if (!(best is null)) Send(best.gameObject, "OnMouseDown", null);
        }
    }
}
