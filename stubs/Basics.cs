// Stand-in for Unity's value types and static services: vectors, colour, time, random numbers,
// logging, the application, input and the main camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3(0, 0, 0);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
        internal static double now;

        // Frame lengths in float do not add up exactly, so a wait is due within a microsecond.
        internal static bool Due(double at) => at <= now + 1e-6;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// Unlike Unity, which swaps bounds given in reverse order, System.Random.Next throws when
        /// minInclusive is greater than maxExclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
    }

    public static class Application
    {
        /// <summary>
        /// These are fixed strings here, while Unity returns the running engine version and the
        /// names set in the project's player settings.
        /// </summary>
        public static string unityVersion => "stand-in";
        public static string companyName => "DefaultCompany";
        public static string productName => "Game";
        public static event Action quitting;

        public static void Quit()
        {
            Engine.Print("application quit");
            quitting?.Invoke();
        }
    }

    public enum KeyCode
    {
        A, D, Escape, LeftArrow, RightArrow
    }

    /// <summary>The host sets keys, the mouse button and the cursor between frames; each frame
    /// turns those into down edges.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool mouseHeld, mouseBefore;
        internal static bool mouseDown, mouseUp;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Only the left button (0) is tracked, so buttons 1 and 2 are always false here, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown)
                held.Add(key);
            else
                held.Remove(key);
        }

        public static void SetMouseButton(bool isDown) => mouseHeld = isDown;

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(held);
            down.ExceptWith(before);
            before.Clear();
            before.UnionWith(held);
            mouseDown = mouseHeld && !mouseBefore;
            mouseUp = !mouseHeld && mouseBefore;
            mouseBefore = mouseHeld;
        }

        internal static void Clear()
        {
            held.Clear();
            before.Clear();
            down.Clear();
            mouseHeld = mouseBefore = mouseDown = mouseUp = false;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        /// <summary>
        /// The point comes back unchanged, with no projection through a camera as Unity does.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
