// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only what the scripts in src/ call. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        static bool Gone(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !Gone(o);
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, keep;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components) if (c is T t) return t;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c, true);
            return c;
        }

        /// <summary>Calls the named method on every script of this object that has one.</summary>
        public void SendMessage(string methodName)
        {
            // A name that no script here has does nothing; Unity's SendMessage, with its default
            // options, logs an error for a message that has no receiver.
            foreach (var c in components.ToArray()) if (c is MonoBehaviour b) Engine.Call(b, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing it sends no OnEnable or OnDisable, which Unity sends to the script when enabled
        /// changes.
        /// </summary>
        public bool enabled { get; set; } = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public static void print(object message) => Engine.Log(message?.ToString());
    }

    /// <summary>
    /// Position, angles and scale. The world position is the parent's plus the local one; a parent's
    /// rotation and scale are not applied to its children, and angles add up along the parents.
    /// </summary>
    public class Transform : Component
    {
        Transform _parent;
        Vector3 _euler;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            set
            {
                var world = position;
                SetParent(value);
                position = world;
            }
        }

        internal void SetParent(Transform value)
        {
            _parent?.children.Remove(this);
            _parent = value;
            _parent?.children.Add(this);
        }

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        public Vector3 localEulerAngles
        {
            get => new Vector3(Wrap(_euler.x), Wrap(_euler.y), Wrap(_euler.z));
            set => _euler = value;
        }

        public Vector3 eulerAngles
        {
            get => _parent is null ? localEulerAngles : Wrap3(_parent.eulerAngles + _euler);
            set => _euler = _parent is null ? value : value - _parent.eulerAngles;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(eulerAngles);
            set => eulerAngles = value.eulerAngles;
        }

        /// <summary>Setting up turns the object about z so that its up axis points along the vector.</summary>
        public Vector3 up
        {
            get
            {
                float a = eulerAngles.z * System.MathF.PI / 180f;
                return new Vector3(-System.MathF.Sin(a), System.MathF.Cos(a), 0);
            }
            set => eulerAngles = new Vector3(0, 0, System.MathF.Atan2(-value.x, value.y) * 180f / System.MathF.PI);
        }

        static Vector3 Wrap3(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
        static float Wrap(float a)
        {
            a %= 360f;
            return a < 0 ? a + 360f : a;
        }

        internal override void Cloned()
        {
            _parent = null;
            children = new List<Transform>();
        }
    }
}
