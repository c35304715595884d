// Stand-in for the rest of the Unity engine API the game's scripts use (namespace UnityEngine):
// vectors and maths, input, application and scenes, resources, stored preferences, web requests,
// a 2D physics stand-in with no simulation (bodies move by their velocity, the host delivers
// contacts), animators, audio, sprites, cameras, and the Android activity. Sound, rendering and
// the device are not rebuilt: their components hold their values and do nothing more.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using LitJson;

namespace UnityEngine
{
    /// <summary>
    /// Gives the game's scripts the UnityEngine surface they call, with most shared state held in
    /// static fields of Engine. Scene loads only set a pending name, and prefs are read from a JSON
    /// file on first use and written only when Save runs after a change. Web requests, textures,
    /// animators and physics queries are cut down to the values the scripts read back.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return a * d; }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector2 && this == (Vector2)other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal)
        {
            float dot = inDirection.x * inNormal.x + inDirection.y * inNormal.y + inDirection.z * inNormal.z;
            return inDirection - inNormal * (2 * dot);
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
    }

    /// <summary>Holds its Euler angles; rotation is stored, not applied to children.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Min(float a, float b) { return a < b ? a : b; }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) { return min >= max ? min : source.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public enum KeyCode { Escape }

    public enum RuntimePlatform { LinuxPlayer, Android }

    /// <summary>The host sets the pointer and the buttons; Up and Down states last one frame.</summary>
    public static class Input
    {
        internal static bool held, up;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    /// <summary>A scene load takes effect at the end of the frame.</summary>
    public static class Application
    {
        public static RuntimePlatform platform { get { return Engine.Platform; } }
        public static string loadedLevelName { get { return Engine.loadedScene; } }
        public static int loadedLevel { get { return Engine.SceneIndex(Engine.loadedScene); } }
        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void LoadLevel(int index) { Engine.pendingScene = Engine.SceneName(index); }
        /// <summary>No renderer runs here, so there is no picture to take.</summary>
        public static void CaptureScreenshot(string filename) { }
    }

    public static class Resources
    {
        /// <summary>The prefab the host registered under the path, in any case; a path nobody
        /// registered gives a blank placeholder (missing art).</summary>
        public static Object Load(string path)
        {
            GameObject prefab;
            if (!Engine.prefabs.TryGetValue(path, out prefab))
                Engine.RegisterPrefab(path, () => prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
            return prefab;
        }
    }

    /// <summary>Kept in a file under persistentDataPath, written at the end of a frame, so the values
    /// last between runs.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> stored;
        static bool changed;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (stored != null) return stored;
                stored = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    JsonData data = JsonMapper.ToObject(File.ReadAllText(FilePath));
                    foreach (string key in data.Keys) stored[key] = data[key].IsInt ? (object)(int)data[key] : (string)data[key];
                }
                return stored;
            }
        }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value; changed = true; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }
        public static void SetString(string key, string value) { Values[key] = value; changed = true; }
        public static void DeleteAll() { Values.Clear(); changed = true; }
        internal static void Save()
        {
            if (!changed) return;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonMapper.ToJson(stored));
            changed = false;
        }
    }

    /// <summary>A real HTTP GET (or file:// read), done when the object is made.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        byte[] bytes;
        public string error { get; }

        /// <summary>
        /// The constructor waits for the whole download to end, unlike Unity's WWW, which returns
        /// at once and finishes over later frames.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("file://")) bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                else
                {
                    using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
                    {
                        if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e) { error = e.Message; }
        }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        /// <summary>A texture of the PNG image's width and height (read from its header).</summary>
        public Texture2D texture
        {
            get
            {
                if (bytes == null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return null;
                Func<int, int> at = i => bytes[i] << 24 | bytes[i + 1] << 16 | bytes[i + 2] << 8 | bytes[i + 3];
                return new Texture2D(at(16), at(20));
            }
        }
        public void Dispose() { bytes = null; }
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// The rect and pivot are ignored, unlike Unity, where they pick the part of the texture
        /// shown and the point the sprite is placed by.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Renderer : Component
    {
        public string sortingLayerName;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class ParticleSystem : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour { }

    /// <summary>Plays states by name; each state lasts one second.</summary>
    public class Animator : Behaviour
    {
        string state = "";
        double since = Engine.time;
        public void Play(string stateName) { state = stateName; since = Engine.time; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { name = state, normalizedTime = (float)(Engine.time - since) };
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return this.name == name; }
    }

    /// <summary>One screen unit per world unit.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && ((Camera)c).tag == "MainCamera"); }
        }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>The force acts on a mass of 1 for one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force) { velocity += force * 0.02f; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider, Vector2 normal)
        {
            this.collider = collider;
            // There is always exactly one contact point, carrying the given normal, whereas Unity
            // lists every contact point of the collision.
            contacts = new[] { new ContactPoint2D { normal = normal } };
        }
        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public ContactPoint2D[] contacts { get; }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        /// <summary>A pair marked here gets no further contacts.</summary>
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }
        internal static bool Ignored(Collider2D a, Collider2D b) { return ignored.Contains((a, b)); }
        /// <summary>The colliders whose position lies within the radius.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            // Only each collider's transform position is tested, unlike Unity, which reports any
            // collider whose shape overlaps the circle, so a large collider whose centre lies
            // outside the radius is left out here.
            return Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>()
                .Where(c => c.enabled && Vector2.Distance(c.transform.position, point) <= radius).ToArray();
        }
    }

    /// <summary>The Android activity: it answers a video-ad request as an ad that is ready and plays
    /// to the end (messages to "Common" on the next frame); getPayResylt answers 0, unpaid.</summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "RequestVideoAd") Engine.Answer("Common", "RequestVideoAdBack", "sucess");
            else if (methodName == "ShowVideo") Engine.Answer("Common", "SuccessPlayVideo", "sucess");
        }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        /// <summary>
        /// Any field name gives a new AndroidJavaObject, unlike Unity, which reads the named static
        /// field of the Java class named in the constructor; that argument is ignored here.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
    }
}
