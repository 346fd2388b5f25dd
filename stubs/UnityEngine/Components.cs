// Stand-in for the Unity engine's built-in components (Renderer, Collider, Rigidbody, Animator,
// AudioSource, ParticleSystem, Camera): only what the scripts in src/ call and what the host sets up.
// Not Unity's code; nothing is drawn or heard, sounds print a line.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    /// <summary>A box of the given size around its object's position, in the x-y plane.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
    }

    /// <summary>A body of mass 1 that moves by its velocity each frame, under gravity while useGravity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        /// <summary>One physics step of 0.02 s of the force.</summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public enum AnimatorRecorderMode { Offline, Playback, Record }

    /// <summary>Keeps the parameters set on it; in playback mode it is frozen.</summary>
    public class Animator : Component
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public AnimatorRecorderMode recorderMode { get; private set; }

        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public void SetTrigger(string name) => bools[name] = true;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void StartPlayback() => recorderMode = AnimatorRecorderMode.Playback;
        public void StopPlayback() => recorderMode = AnimatorRecorderMode.Offline;

        internal override void Cloned()
        {
            ints = new Dictionary<string, int>(ints);
            bools = new Dictionary<string, bool>(bools);
        }
    }

    public class AudioSource : Component
    {
        public void Play() => Engine.Log("sound " + gameObject.name);
    }

    /// <summary>Plays for duration seconds of game time (or on, when loop), from Play or, with playOnAwake, from its start.</summary>
    public class ParticleSystem : Component
    {
        public bool playOnAwake, loop;
        public float duration = 1;
        bool played;
        float startTime;

        public bool isPlaying => played && (loop || Time.time - startTime < duration);
        public void Play()
        {
            played = true;
            startTime = Time.time;
        }
    }

    /// <summary>An orthographic camera looking along +z, orthographicSize being half the view's height.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.SceneObjects)
                    if (go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }
}
