// Stand-in for the Unity engine's static services (time, input, screen, levels, saved values,
// resources, log, physics, random), holding plain values that the host moves frame by frame. Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }

        internal static void EndFrame()
        {
            keysDown.Clear(); axes.Clear();
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed here, where Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>At the end of the frame the scene's objects go and loadedLevelName becomes name.</summary>
        public static void LoadLevel(string name) { World.pendingLevel = name; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only; Unity saves these values to persistent storage.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.TryGetValue(key, out var v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Resources
    {
        /// <summary>A blank placeholder sprite named after the last part of the path, one per path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(Sprite)) return Load(path) as T;
            // Any path yields a sprite, where Unity's Resources.Load returns null if no asset is
            // there.
            if (!World.sprites.TryGetValue(path, out var s))
                World.sprites[path] = s = new Sprite(path.Substring(path.LastIndexOf('/') + 1), new Texture2D(100, 100));
            return s as T;
        }

        /// <summary>The asset (a prefab) that the host registered under that path.</summary>
        public static Object Load(string path) { return World.resources.TryGetValue(path, out var o) ? o : null; }
    }

    public static class Debug
    {
        public static void Log(object message) { World.log.Add(message + ""); }
        public static void LogError(object message) { World.log.Add(message + ""); World.errors.Add(message + ""); }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider of an active object whose bounds the ray meets within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default(RaycastHit);
            float best = distance;
            foreach (var c in World.objects.Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
            {
                // Tests the axis-aligned bounds, not the collider's shape, and counts a ray
                // starting inside as a hit at distance 0; Unity misses colliders that contain the
                // origin.
                float? d = c.enabled ? c.bounds.Intersect(ray) : null;
                if (d.HasValue && d.Value <= best)
                {
                    best = d.Value;
                    hitInfo = new RaycastHit { collider = c, distance = d.Value, point = ray.origin + ray.direction * d.Value };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int seed { set { rng = new System.Random(value); } }
        public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
        /// <summary>
        /// Never returns max; Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }
}
