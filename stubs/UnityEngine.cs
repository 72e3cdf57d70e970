// A plain stand-in for the Unity engine's core (namespace UnityEngine), which is not on these machines:
// objects, components, transforms, maths, time, input, sprites, 2D bodies and colliders, animation, audio,
// prefs and downloads, with only the members that the game's scripts and the example host use. Nothing is
// rendered and no physics runs: the host (see Engine) runs the frames and reports input and contacts.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
        public static GameObject Instantiate(GameObject original) => Engine.Clone(original);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Clone(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }
        public static T FindObjectOfType<T>() => Engine.Components<T>(Engine.Active()).FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag: no OnEnable, OnDisable or Awake is sent, unlike Unity; behaviours
        /// start on the next Frame that finds them active.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Unlike Unity, adding a component sends no Awake; Engine sends it on scene load and on
        /// Instantiate.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// Any tag string is accepted and an unused tag gives null, unlike Unity, which throws for
        /// a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // Rotation is about z only, in degrees.
        internal float angle;

        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // The world position and rotation stay, as in Unity.
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            float turn = worldAngle;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            position = pos;
            worldAngle = turn;
        }

        public Vector3 position
        {
            // The parent's rotation and scale don't enter here, unlike Unity: a child's world
            // position is just the parent's plus localPosition.
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }
        float worldAngle
        {
            get => _parent is null ? angle : _parent.worldAngle + angle;
            set => angle = _parent is null ? value : value - _parent.worldAngle;
        }
        public Quaternion rotation { get => Quaternion.Euler(0, 0, worldAngle); set => worldAngle = value.eulerZ; }
        public Quaternion localRotation { get => Quaternion.Euler(0, 0, angle); set => angle = value.eulerZ; }
        public Vector3 eulerAngles => new Vector3(0, 0, worldAngle);
        public Vector3 right => Turn(new Vector3(1, 0, 0));
        public Vector3 up => Turn(new Vector3(0, 1, 0));

        public void Rotate(float x, float y, float z) => angle += z;
        public void Translate(Vector3 translation) => position += Turn(translation);

        Vector3 Turn(Vector3 v)
        {
            double r = worldAngle * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static float Distance(Vector2 a, Vector2 b) => ((Vector3)(a - b)).magnitude;
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
        public void Normalize() => this = normalized;
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        // Only the turn about z is kept.
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(0, 0, (float)Math.Sin(z * Math.PI / 360), (float)Math.Cos(z * Math.PI / 360));
        internal float eulerZ => (float)(Math.Atan2(z, w) * 360 / Math.PI);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
        public override string ToString() => $"rgba({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        /// <summary>
        /// max is never returned here, since NextDouble is below 1, unlike Unity's float Range,
        /// which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s, unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public enum KeyCode { D = 100, F = 102 }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>
        /// The button number is ignored: every button reads as the one finger the host reports.
        /// </summary>
        public static bool GetMouseButton(int button) => Engine.fingerDown;
        public static bool GetMouseButtonUp(int button) => Engine.fingerUp;
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 portrait screen, whatever the host's window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * Screen.width / Screen.height,
            transform.position.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize);
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // A PNG's header holds its width and height.
        internal Texture2D(byte[] png) : this(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        // 100 pixels to a world unit.
        public Bounds bounds => new Bounds { size = new Vector3(rect.width / 100, rect.height / 100) };
        /// <summary>
        /// The pivot is ignored, and bounds assume 100 pixels to a unit, Unity's default for
        /// Create.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name };
    }

    public class Material : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public int sortingOrder;
        public override string ToString() => $"sprite {sprite} {color} flipX {flipX} order {sortingOrder}";
    }

    public class TrailRenderer : Component
    {
        public Material material;
        public float time, startWidth, endWidth;
        public int sortingOrder;
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        // A force acts for one physics step of 0.02 s on a mass of 1.
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
        public override string ToString() => $"velocity {velocity} {bodyType}";
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider) => this.collider = collider;
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) => state = stateName;
        public override string ToString() => "playing " + state;
    }

    public class AudioSource : Behaviour
    {
        public int plays;
        public void Play() => plays++;
        public override string ToString() => $"played {plays}";
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WWW : IDisposable
    {
        readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> download;
        public WWW(string url) => download = Task.Run(() => url.StartsWith("file://")
            ? File.ReadAllBytes(new Uri(url).LocalPath)
            : client.GetByteArrayAsync(url).Result);
        public bool isDone => download.IsCompleted;
        public string error => download.IsFaulted ? download.Exception.InnerException.Message : null;
        public Texture2D texture => new Texture2D(download.Result);
        public void Dispose() => client.Dispose();
    }

    // Kept as "key=value" lines in the file the host names (Engine.PrefsFile).
    public static class PlayerPrefs
    {
        static Dictionary<string, int> Load() => File.Exists(Engine.PrefsFile)
            ? File.ReadAllLines(Engine.PrefsFile).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        static void Save(Dictionary<string, int> prefs) => File.WriteAllLines(Engine.PrefsFile, prefs.Select(p => p.Key + "=" + p.Value));

        public static bool HasKey(string key) => Load().ContainsKey(key);
        public static int GetInt(string key) => Load().GetValueOrDefault(key);
        /// <summary>
        /// Each set reads and rewrites the whole file at once, unlike Unity, which holds prefs in
        /// memory until they are saved.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            Save(prefs);
        }
        public static void DeleteAll() => Save(new Dictionary<string, int>());
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // There is no browser here.
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }
}
