// Stand-in for the Unity engine: values, the engine's static services, physics, audio and
// animation parts, written from what the game's scripts call. Not Unity's code.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        /// <summary>
        /// Prints 0 to 255 integers such as (255,255,255,255) for white, unlike Unity, which prints
        /// RGBA with three-decimal floats between 0 and 1.
        /// </summary>
        public override string ToString() =>
            $"({(int)Math.Round(r * 255)},{(int)Math.Round(g * 255)},{(int)Math.Round(b * 255)},{(int)Math.Round(a * 255)})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Time
    {
        public static float deltaTime => Engine.step;
    }

    /// <summary>Set by the host (the console front end) each frame.</summary>
    public static class Input
    {
        public static bool anyKey { get; internal set; }
        internal static float horizontal;
        /// <summary>
        /// Any axis name other than "Horizontal" gives 0 here, while Unity reads the named axis
        /// from its input settings and throws for one that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0f;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// The upper bound is never reached here because NextDouble is below 1, while Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine($"[log] {message}");
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>The save folder: UNITY_PERSISTENT_DATA_PATH, else the folder "save" under the working folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "save" : path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() { Engine.Out.WriteLine("Application quit"); Engine.quit = true; }
        public static void OpenURL(string url) => Engine.Out.WriteLine($"Open URL: {url}");
    }

    public static class Screen
    {
        public static int sleepTimeout;
        /// <summary>
        /// The size is fixed at 1920 by 1080 and SetResolution ignores its arguments, unlike Unity,
        /// where SetResolution changes the reported screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum DeviceType { Desktop }

    public static class SystemInfo
    {
        public static DeviceType deviceType => DeviceType.Desktop;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezeRotation = FreezeRotationX | FreezeRotationY | FreezeRotationZ,
    }

    /// <summary>Moves by its velocity each fixed step unless kinematic; no gravity, no collisions.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        internal void Move(float dt)
        {
            if (isKinematic) return;
            Vector3 p = transform.position;
            if ((constraints & RigidbodyConstraints.FreezePositionX) == 0) p.x += velocity.x * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionY) == 0) p.y += velocity.y * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) == 0) p.z += velocity.z * dt;
            transform.position = p;
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; }
        internal Collision(GameObject other) { gameObject = other; }
    }

    /// <summary>Named placeholder assets: no art or sound is loaded.</summary>
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
    public class Texture2D : Object { public Texture2D(string name) { this.name = name; } }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Component
    {
        /// <summary>The state last played.</summary>
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }
}
