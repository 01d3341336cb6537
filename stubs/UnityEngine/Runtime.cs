// Stand-in for UnityEngine's runtime services and plain components: Time, Debug, Application, PlayerPrefs, SystemInfo, Screen, Input, Camera, Physics2D, CanvasGroup, audio, renderers, assets types, attributes, the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    // The stand-in frame clock (Engine.Step advances it).
    public static class Time
    {
        internal static double now, real;

        public static float time => (float)now;
        public static float realtimeSinceStartup => (float)real;
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float unscaledDeltaTime { get; internal set; } = Engine.FrameTime;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    // One line per call to standard error; Application.logMessageReceived hears them too.
    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);

        public static void LogException(Exception e) => Write(e, LogType.Exception);

        public static void Assert(bool condition, object message = null)
        {
            if (!condition)
            {
                Write(message ?? "Assertion failed", LogType.Assert);
            }
        }

        static void Write(object message, LogType type)
        {
            string text = message?.ToString() ?? "Null";
            Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Raise(text, type);
        }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace() => Environment.StackTrace;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxEditor = 16,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// The stack trace handed to listeners is always empty here; Unity passes the trace of the
        /// message.
        /// </summary>
        internal static void Raise(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);

        static string data;

        // The project's Assets folder: the first folder with a subfolder Assets, walking up from the program, then from the current directory.
        public static string dataPath
        {
            get => data ??= Find(AppContext.BaseDirectory) ?? Find(Directory.GetCurrentDirectory()) ?? Path.GetFullPath("Assets");
            set => data = value;
        }

        static string Find(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, "Assets")))
                {
                    return Path.Combine(d.FullName, "Assets");
                }
            }
            return null;
        }

        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-persistent");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsEditor : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXEditor : RuntimePlatform.LinuxEditor;
        public static bool isEditor => true;
        public static string unityVersion => "2019.4.0f1";
        public static int targetFrameRate { get; set; } = -1;

        // Sends OnApplicationQuit to the running behaviours; the host ends the process.
        public static void Quit() => Engine.Send("OnApplicationQuit");

        /// <summary>
        /// Does nothing here; Unity opens the URL in the system's browser or matching handler.
        /// </summary>
        public static void OpenURL(string url)
        {
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process; Unity writes them to persistent storage so
        /// they survive a restart.
        /// </summary>
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) => strings[key] = value;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait sizes here; Unity reports the size of the actual screen or window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    // No input device: the host's clicks and drags set the pointer position.
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch();
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    // An orthographic camera at its transform's position; screen = viewport * Screen size.
    public class Camera : Behaviour
    {
        static Camera cam;

        /// <summary>
        /// Creates a camera when none exists yet; Unity's Camera.main returns the first enabled
        /// camera tagged MainCamera, or null.
        /// </summary>
        public static Camera main => cam != null ? cam : cam = new GameObject("Main Camera").AddComponent<Camera>();

        public float orthographicSize { get; set; } = 5;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
            return new Vector3((p.x - c.x) / w + 0.5f, (p.y - c.y) / h + 0.5f, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
            return new Vector3((p.x / Screen.width - 0.5f) * w + c.x, (p.y / Screen.height - 0.5f) * h + c.y, p.z);
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Always null here; Unity returns a collider that overlaps the point.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point) => null;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision
    {
    }

    public class Collision2D
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Nothing is heard and isPlaying stays true until Stop; in Unity it turns false when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
        }
    }

    public sealed class AudioClip : Object
    {
        public float length => 0;
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public sealed class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
    }

    public class TextAsset : Object
    {
        public TextAsset()
        {
            text = "";
            bytes = new byte[0];
        }

        public TextAsset(string text)
        {
            this.text = text;
            bytes = Encoding.UTF8.GetBytes(text);
        }

        internal TextAsset(string text, byte[] bytes)
        {
            this.text = text;
            this.bytes = bytes;
        }

        public string text { get; }
        public byte[] bytes { get; }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad,
        BeforeSceneLoad,
    }

    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType)
        {
        }
    }

    // The Android bridge: inert here (calls do nothing and answer the default).
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args) => default;

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args) => default;

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }
    }
}
