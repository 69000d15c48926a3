// Stand-in for the Unity engine: maths, time, input, saved preferences, the application and the
// plain components and assets that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            return 2 * Vector3.Dot(u, v) * u + (q.w * q.w - Vector3.Dot(u, u)) * v + 2 * q.w * Vector3.Cross(u, v);
        }

        /// <summary>The rotation whose forward is the given direction, with up kept as near Vector3.up as it goes.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
            if (r.sqrMagnitude < 1e-6f) r = new Vector3(1, 0, 0);
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0)
            {
                float s = (float)Math.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float s2 = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, 0.25f * s2, (r.y - u.x) / s2);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>Both bounds are included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * (float)(random.Next(0, (1 << 24) + 1) / (double)(1 << 24)); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { None, Backspace, Tab, Return, Escape, Space }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        /// <summary>True in the frame in which the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    /// <summary>Kept in memory; Save writes every key with its type and value to PlayerPrefs.txt in
    /// the folder the program was started from, and Load reads them back.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>A line a key: its type, its name and its value, split by tabs.</summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (var pair in values)
                lines.Add(pair.Value is int i ? "int\t" + pair.Key + "\t" + i.ToString(CultureInfo.InvariantCulture) : "string\t" + pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }

        /// <summary>The stand-in's own, as Unity does at launch: reads back what Save wrote, if anything.</summary>
        public static void Load()
        {
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split(new[] { '\t' }, 3);
                values[parts[1]] = parts[0] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
            }
        }

        /// <summary>The stand-in's own: every saved key and value, for the host.</summary>
        public static IEnumerable<KeyValuePair<string, object>> Entries { get { return values; } }
    }

    public static class Application
    {
        /// <summary>The stand-in's own: raised by Quit, the host stops on it.</summary>
        public static bool quitRequested;
        /// <summary>
        /// Always this fixed string here, while Unity returns the application identifier set in the
        /// project's Player Settings.
        /// </summary>
        public static string identifier { get { return "com.example.shooter"; } }
        /// <summary>
        /// Only logs the URL here; Unity opens it in the device's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        /// <summary>
        /// Only sets a flag here; Unity closes the running player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; }
    }

    /// <summary>
    /// Only logs here; Unity vibrates the device.
    /// </summary>
    public static class Handheld { public static void Vibrate() { Debug.Log("Vibrate"); } }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    /// <summary>
    /// A plain stored value here with no effect, while Unity uses it to control when the screen
    /// dims.
    /// </summary>
    public static class Screen { public static int sleepTimeout { get; set; } }

    public static class QualitySettings
    {
        static int level = 3;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    Camera c = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && go.activeInHierarchy && c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    /// <summary>Plays nothing; keeps the last clip that it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>The stand-in's own: the last clip played.</summary>
        public AudioClip lastPlayed;
        public void Play() { lastPlayed = clip; }
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
        /// <summary>
        /// Does nothing here and records nothing in lastPlayed, while Unity creates a temporary
        /// audio source that plays the clip at that position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Font : Object { }
    public class Material : Object { public Texture mainTexture; }
    public class SkinnedMeshRenderer : Component
    {
        public Material material;
        public Material[] materials;
    }
    public class Collision { }
}
