// Stand-in for the rest of the Unity engine that the scripts call (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement): time, saved preferences, input, maths types, rendering and
// animation data, with the plain behaviour the engine documents. Not Unity.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }

    public static class Time
    {
        public static float time { get { return (float)Host.now; } }

        public static float realtimeSinceStartup { get { return (float)Host.now; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.log.Add(Convert.ToString(message)); }

        public static void LogWarning(object message) { Host.log.Add("Warning: " + message); }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // The upper bound is left out.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        // The upper bound is included.
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.ContainsKey(key) ? (int)values[key] : defaultValue; }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static string GetString(string key, string defaultValue = "") { return values.ContainsKey(key) ? (string)values[key] : defaultValue; }

        public static void SetString(string key, string value) { values[key] = value; }

        public static void Save() { }

        public static void DeleteAll() { values.Clear(); }
    }

    public static class JsonUtility
    {
        // Public fields only; empty text gives null.
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Host.platform; } }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

        public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color cyan { get { return new Color(0f, 1f, 1f); } }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        private Material[] shared = new Material[1];

        // A copy, as Unity gives; assign it back to change the renderer.
        public Material[] materials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class AnimationState
    {
        public float speed = 1f;
        public float length = 1f;
    }

    // Plays its clip by itself when enabled; a state plays for its length divided by its speed.
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private string playing;
        private double startTime;

        public string clip;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }

        public bool isPlaying
        {
            get { return playing != null && enabled && gameObject.activeInHierarchy && (Host.now - startTime) * this[playing].speed < this[playing].length; }
        }

        public bool Play(string animation)
        {
            playing = animation;
            startTime = Host.now;
            return true;
        }

        private void OnEnable()
        {
            if (clip != null) Play(clip);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    // A load takes effect at the next frame: the old scene's objects go, the host builds the new one.
    public static class SceneManager
    {
        internal static string pending;
        internal static string active = "";

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { pending = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        internal static void Loaded()
        {
            if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            pending = null;
            active = "";
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            public void RemoveAllListeners() { }
        }
    }
}
