// Stand-in for the Unity engine: the math types that the game's scripts use.
using System;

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
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        // t is clamped to 0..1
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        internal Quaternion inverse => new Quaternion(-x, -y, -z, w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        // Degrees; turns about z, then x, then y
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float s = MathF.Sin(degrees * MathF.PI / 360);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360));
        }

        // Forward (+z) along the direction, up kept toward world y
        internal static Quaternion LookRotation(Vector3 forward)
        {
            float pitch = -MathF.Asin(forward.y / Vector3.Distance(forward, default(Vector3)));
            return Euler(pitch * 180 / MathF.PI, MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI, 0);
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color red => new Color { r = 1, a = 1 };
        internal static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };

        /// <summary>
        /// Components print unformatted here, whereas Unity's Color.ToString shows each with three
        /// decimals.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
    }

    /// <summary>
    /// Range here can return min but never max, while Unity's float Range can return either bound.
    /// </summary>
    public static class Random
    {
        static readonly System.Random source = new System.Random();

        // Either bound may be the larger
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }
}
