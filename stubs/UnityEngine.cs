// Plain stand-in for the Unity engine: only the types and members that src/, example/ and tests/ call.
// No physics and no rendering: components hold the values set on them; Engine.cs runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed Object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Takes effect at once, where Unity waits until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            obj.destroyed = true;
        }

        public static GameObject Instantiate(GameObject original) => original.Clone();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Clone();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        // Awake runs at once on an active object, and on activation for one built inactive.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf) component.Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            // Only Awake is called, on activation; OnEnable and OnDisable, which Unity sends on
            // activating and deactivating, are never sent.
            activeSelf = value;
            if (value) components.ToList().ForEach(c => c.Wake());
        }

        // Calls the message on each component that has it, whatever its access.
        public void SendMessage(string methodName, object value)
        {
            // A message that no component has passes silently, whereas Unity's default SendMessage
            // logs an error for a missing receiver.
            foreach (Component component in components.ToList()) Engine.Call(component, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();

        // A clone is active, whether or not its original (a prefab) is.
        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name) { tag = tag };
            copy.components = components.Select(c => c.CloneTo(copy)).ToList();
            copy.transform = (Transform)copy.components[0];
            copy.SetActive(true);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            Engine.Call(this, "Awake");
        }

        internal Component CloneTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = new Vector3(target.x - current.x, target.y - current.y, target.z - current.z);
            float distance = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (distance <= maxDistanceDelta) return target;
            float f = maxDistanceDelta / distance;
            return new Vector3(current.x + d.x * f, current.y + d.y * f, current.z + d.z * f);
        }
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color green => new Color(0, 1, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color red => new Color(1, 0, 0);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// NextDouble never reaches 1, so maxInclusive is never returned here, though Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        // The seconds since the last frame began.
        public static float deltaTime { get; internal set; } = Engine.frameSeconds;
    }

    public enum LogType { Error, Warning, Log }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);

        static void Write(object message, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? $"{message}" : $"{type}: {message}");
            Application.logMessageReceived?.Invoke($"{message}", "", type);
        }
    }

    public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

    public static class Application
    {
        // A folder of the player's own, never the build output.
        public static string dataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "adventure-data-" + Environment.ProcessId)).FullName;
        public static string version = "1.0.0";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static Action quitting;
        public static Action<string, string, LogType> logMessageReceived;

        /// <summary>
        /// Only raises quitting; the process keeps running, where a Unity player would close.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for the process only, with no Save and no disk file as Unity's
        /// PlayerPrefs have.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => prefs[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object value) ? (int)value : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out object value) ? (string)value : "";
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public enum KeyCode { Space, A, D, E, L, W, Escape, UpArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Animator : Behaviour
    {
        // Made on first use, so that a prefab's clones do not share one.
        Dictionary<string, object> parameters;

        public void SetBool(string name, bool value) => (parameters ??= new Dictionary<string, object>())[name] = value;
        public bool GetBool(string name) => parameters?.GetValueOrDefault(name) is true;
        public void SetInteger(string name, int value) => (parameters ??= new Dictionary<string, object>())[name] = value;
        public int GetInteger(string name) => parameters?.GetValueOrDefault(name) as int? ?? 0;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, gravityScale = 1;
        public bool freezeRotation, isKinematic;

        // An impulse on a unit mass; with no simulation a continuous force changes nothing.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        readonly ContactPoint2D contact;
        public GameObject gameObject { get; }

        public Collision2D(GameObject other, Vector2 normal)
        {
            gameObject = other;
            contact.normal = normal;
        }

        /// <summary>
        /// The index is ignored: any index gives the one contact, where Unity's GetContact fails
        /// past the contact count.
        /// </summary>
        public ContactPoint2D GetContact(int index) => contact;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public readonly List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// Stays true once anything was played, as clips never end here; Unity's isPlaying turns
        /// false when the clip finishes.
        /// </summary>
        public bool isPlaying => played.Count > 0;

        public void Play() => played.Add(clip);
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Ignored here; Unity adds the required component when a component marked with this
        /// attribute is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class AsyncOperation
    {
        public bool isDone, allowSceneActivation = true;
        public float progress;
    }
}
