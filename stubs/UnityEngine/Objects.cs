// Stand-in for the Unity engine (UnityEngine): objects, components and the built-in components that
// the game's scripts use. Not Unity's code; no rendering, no sound output but a printed line.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object equals null and is false as a bool.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
        /// <summary>
        /// Only a GameObject is accepted, and a component throws InvalidCastException here; Unity
        /// keeps that component's GameObject instead.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        // Copies the object and its components with their field values; the copy's Awake runs at once.
        public static Object Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // MemberwiseClone copies every field shallowly, private ones too, and the copy is
            // active even when the original is not. Unity copies serialized fields and keeps the
            // original's active state.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in copy.components)
                if (c is MonoBehaviour m) Engine.Wake(m);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true, keep;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only flips the flag; Unity also sends OnEnable or OnDisable, and Awake on first
        /// activation.
        /// </summary>
        public void SetActive(bool value) => active = value;
        /// <summary>
        /// The new script's Awake waits for Engine's next Begin; Unity runs Awake inside
        /// AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

        public static GameObject Find(string name) => Engine.objects.Find(g => g.active && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g.active && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// Unity's bounds also follow the collider's offset and the transform's scale and rotation.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position, size);
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public static class Physics2D
    {
        // Every active collider whose bounds overlap the rectangle between the two corners.
        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB)
        {
            var area = new Bounds((Vector3)(pointA + pointB) / 2, new Vector3(Math.Abs(pointA.x - pointB.x), Math.Abs(pointA.y - pointB.y)));
            return Engine.Live<Collider2D>().FindAll(c => Engine.Overlap(c.bounds, area)).ToArray();
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // The stand-in's speaker: one line per sound.
        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sonido {0} volumen {1:0.##}", clip?.name, volumeScale));
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }
    public class Camera : Behaviour { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum KeyCode { LeftControl }
}
