// Stand-in for the engine's value types and maths (Vector2, Vector3, Quaternion, Color, Color32,
// Mathf, Random, Ray, Plane). Rotations hand on to System.Numerics.
using System;
using SN = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        /// <summary>
        /// Compares both parts exactly. The engine's Vector2 equality allows a small tolerance, as
        /// Vector3 does here below.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override bool Equals(object o) { return o is Vector2 v && this == v; }
        public override int GetHashCode() { return HashCode.Combine(x, y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector3(); } }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
        internal SN.Vector3 N { get { return new SN.Vector3(x, y, z); } }
        internal static Vector3 From(SN.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        Quaternion(SN.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        SN.Quaternion N { get { return new SN.Quaternion(x, y, z, w); } }
        public static Quaternion identity { get { return new Quaternion(SN.Quaternion.Identity); } }
        // z first, then x, then y, in degrees
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(SN.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        }
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion(SN.Quaternion.CreateFromAxisAngle(SN.Vector3.Normalize(axis.N), angle * Mathf.Deg2Rad));
        }
        // turns (0, 0, 1) onto forward, keeping up as near to (0, 1, 0) as it can
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude < 1e-5f) return identity;
            SN.Vector3 f = SN.Vector3.Normalize(forward.N);
            SN.Vector3 r = SN.Vector3.Cross(SN.Vector3.UnitY, f);
            r = r.Length() < 1e-5f ? SN.Vector3.UnitX : SN.Vector3.Normalize(r);
            SN.Vector3 u = SN.Vector3.Cross(f, r);
            var m = new SN.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return new Quaternion(SN.Quaternion.CreateFromRotationMatrix(m));
        }
        public static Quaternion Inverse(Quaternion q) { return new Quaternion(SN.Quaternion.Inverse(q.N)); }
        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(SN.Quaternion.Concatenate(b.N, a.N)); }
        public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.From(SN.Vector3.Transform(v.N, q.N)); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
        public static bool operator ==(Color p, Color q) { return p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a; }
        public static bool operator !=(Color p, Color q) { return !(p == q); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with a fixed 1, so every run draws the same numbers; the engine seeds its
        /// generator differently on each start.
        /// </summary>
        internal static System.Random rng = new System.Random(1);
        /// <summary>
        /// NextDouble never returns 1, so value lies in [0, 1) and the float Range never reaches
        /// max; the engine's value can also return 1.
        /// </summary>
        public static float value { get { return (float)rng.NextDouble(); } }
        public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + value * (max - min); }
        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * 2 * (float)Math.PI, radius = (float)Math.Sqrt(value);
                return new Vector2(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle));
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    /// <summary>
    /// An empty struct. The engine's Plane carries a normal and a distance and has a Raycast
    /// method, and none of these exist here.
    /// </summary>
    public struct Plane { }
}
