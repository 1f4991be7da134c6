// Plain stand-in of the Unity engine, not Unity: the values, renderers, colliders, input, time, log
// and attributes that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Serialization {}
namespace UnityEngine.UIElements {}

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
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

        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);

        /// <summary>
        /// Unity's Color prints as RGBA with three decimals; this prints like (0.3, 0.3, 0.3, 0).
        /// </summary>
        public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }

    public class Sprite : Object {}

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color  color = new Color(1, 1, 1, 1);
        public bool   flipX;
        public int    sortingOrder;
    }

    /// <summary>A box of the given size centred on its object.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool overlaps(Collider o)
        {
            Vector3 d = transform.position - o.transform.position;
            return Math.Abs(d.x) < (size.x + o.size.x) / 2 && Math.Abs(d.y) < (size.y + o.size.y) / 2;
        }
    }

    /// <summary>
    /// Three keys numbered from zero, unlike Unity's KeyCode, which has many more keys with other
    /// values, such as 97 for A.
    /// </summary>
    public enum KeyCode { A, D, Space }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void hold(KeyCode[] keys)
        {
            before = held;
            held   = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class SerializeField : Attribute {}

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) {}
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) {}
    }
}
