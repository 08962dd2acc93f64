// Stand-in for the Unity engine's value types and services: vectors, colours, time, input,
// 2D physics, audio, animation, player prefs, application and scene management.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        /// <summary>
        /// The comparison is exact per channel; Unity compares colours as Vector4 values and treats
        /// nearly equal ones as equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object o) => o is Color c && c == this;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are held in memory only and are lost when the process ends, unlike Unity, which
        /// saves them.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum KeyCode { None, KeypadEnter, LeftControl, RightControl, LeftShift, RightShift }

    /// <summary>Input of the frame: the start queues presses, each is true only in the frame it is taken in.</summary>
    public static class Input
    {
        static readonly List<object> queued = new List<object>(), current = new List<object>();
        public static Vector3 mousePosition { get; private set; }

        public static void QueueMouse(int button, Vector3 position) => queued.Add((button, position));
        public static void QueueKey(KeyCode key) => queued.Add(key);

        internal static void BeginFrame()
        {
            current.Clear();
            current.AddRange(queued);
            queued.Clear();
            foreach (var o in current) if (o is ValueTuple<int, Vector3> m) mousePosition = m.Item2;
        }
        internal static void EndFrame() => current.Clear();

        public static bool GetMouseButtonDown(int button) => current.Any(o => o is ValueTuple<int, Vector3> m && m.Item1 == button);
        public static bool GetKeyDown(KeyCode key) => current.Any(o => o is KeyCode k && k == key);
    }

    public class Camera : Behaviour
    {
        static Camera _main;
        /// <summary>
        /// On first use this creates a camera that belongs to no GameObject; Unity instead returns
        /// the enabled camera tagged MainCamera, or null.
        /// </summary>
        public static Camera main => _main ??= new Camera();
        /// <summary>Screen and world coincide here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Hits the active box collider whose rectangle holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (var go in Engine.All().Where(g => g.activeInHierarchy))
            {
                var box = go.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled) continue;
                var p = go.transform.position;
                if (Math.Abs(origin.x - p.x) <= box.size.x / 2 && Math.Abs(origin.y - p.y) <= box.size.y / 2)
                    return new RaycastHit2D { collider = box };
            }
            return new RaycastHit2D();
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public string state = "";
        public void Play(string stateName) => state = stateName;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Loads through the build list that the start registers; a load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static int? pending;
        static string active = "";

        public static void Register(string name, Action build) => buildList.Add((name, build));
        public static Scene GetActiveScene() => new Scene { name = active };
        /// <summary>
        /// An unknown name gives index -1, which throws when the load runs at the end of the frame;
        /// Unity logs an error and does not load.
        /// </summary>
        public static void LoadScene(string sceneName) => pending = buildList.FindIndex(s => s.name == sceneName);
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void EndOfFrame()
        {
            if (pending == null) return;
            var scene = buildList[pending.Value];
            pending = null;
            foreach (var root in Engine.roots.ToList())
                if (!root.dontDestroy) Engine.DestroyTree(root.transform);
            active = scene.name;
            Engine.Build(scene.build);
        }

        internal static void Reset()
        {
            buildList.Clear();
            pending = null;
            active = "";
        }
    }
}
