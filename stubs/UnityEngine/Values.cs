// Stand-in for the game engine's value types and maths helpers, as far as the scripts use them.
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        /// <summary>
        /// Components are compared exactly here, unlike Unity, where == is also true for vectors
        /// that are only approximately equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 && this == (Vector3)other;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
        }

        /// <summary>
        /// a + (b - a) * t, with t clamped to 0..1.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * System.Math.Clamp(t, 0f, 1f);
        }

        public override string ToString()
        {
            return "(" + Mathf.Text(x) + ", " + Mathf.Text(y) + ", " + Mathf.Text(z) + ")";
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        internal static string Text(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        /// <summary>
        /// Pure yellow in this stub; Unity's Color.yellow is (1, 0.92, 0.016, 1).
        /// </summary>
        public static Color yellow { get { return new Color(1, 1, 0); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

        public override string ToString()
        {
            return "RGBA(" + Mathf.Text(r) + ", " + Mathf.Text(g) + ", " + Mathf.Text(b) + ", " + Mathf.Text(a) + ")";
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];

        /// <summary>
        /// Blends linearly between the two keys around time; outside them, the first or the last
        /// key's colour.
        /// </summary>
        public Color Evaluate(float time)
        {
            var next = colorKeys.Count(key => key.time < time);
            if (next == 0 || next == colorKeys.Length)
            {
                return colorKeys[next == 0 ? 0 : next - 1].color;
            }
            var before = colorKeys[next - 1];
            var after = colorKeys[next];
            var t = (time - before.time) / (after.time - before.time);
            return new Color(before.color.r + (after.color.r - before.color.r) * t,
                             before.color.g + (after.color.g - before.color.g) * t,
                             before.color.b + (after.color.b - before.color.b) * t,
                             before.color.a + (after.color.a - before.color.a) * t);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// Between min and max, both in.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
        }

        /// <summary>
        /// From min to max, max left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float xMin { get { return x; } }
        public float xMax { get { return x + width; } }
        public float yMin { get { return y; } }
        public float yMax { get { return y + height; } }

        public override string ToString()
        {
            return "(" + Mathf.Text(x) + ", " + Mathf.Text(y) + ", " + Mathf.Text(width) + ", " + Mathf.Text(height) + ")";
        }
    }

    /// <summary>
    /// Every frame takes a fixed 0.02 s here, so game time is the frame count times 0.02; in Unity,
    /// deltaTime is the real length of the last frame and varies.
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Every frame is 0.02 s long.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    /// <summary>
    /// Fixed at 1024 x 768 here; in Unity, Screen.width and Screen.height give the current window's
    /// size in pixels.
    /// </summary>
    public static class Screen
    {
        public const int width = 1024;
        public const int height = 768;
    }
}
