// Stand-in for the Unity engine (Unity can't run here): values, settings and plain components that
// the game's scripts call. Nothing is drawn, played or rendered; each keeps the state the scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        // Turns +z toward the direction, keeping +y up: a turn about y, then a tilt about x.
        public static Quaternion LookRotation(Vector3 forward)
        {
            double yaw = Math.Atan2(forward.x, forward.z) / 2, pitch = -Math.Asin(forward.y / forward.magnitude) / 2;
            return new Quaternion(0, (float)Math.Sin(yaw), 0, (float)Math.Cos(yaw)) * new Quaternion((float)Math.Sin(pitch), 0, 0, (float)Math.Cos(pitch));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        // Math.Round rounds half to even, as the engine does.
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Saved settings, kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object asset) ? asset : null;
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        // Progress climbs each frame and holds at 0.9 until activation is allowed.
        internal void Step()
        {
            // The step is a fixed 0.02 per frame, unlike Unity, where progress follows the real
            // load. From 0 it reaches 0.9 after about 45 frames, roughly 1.5 s at the host's 30
            // frames a second, and the scene loads on the next frame that allows activation.
            if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.02f);
            else if (allowSceneActivation)
            {
                Engine.loading = null;
                Engine.Load(scene);
                progress = 1;
                isDone = true;
            }
        }
    }

    public static class QualitySettings
    {
        public static float shadowDistance = 60;
    }

    public static class RenderSettings
    {
        public static bool fog;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public void Play() { }
        public void Stop() { }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class Collider : Component { }

    public class Shader : Object
    {
        // A shader registered by the host as a Resources asset, else null.
        public static Shader Find(string name) => Resources.Load(name) as Shader;
    }

    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// This stub tears down the old scene and builds the new one inside the call, while Unity
        /// finishes the load on the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        // Clamped to 0..1, as in the engine.
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }
}
