// Stand-in for the Unity engine's value types (vectors, rotations, colours, curves). Not Unity.
// Rotations are held as Euler angles normalised to 0..360, so 60 and 90 degree steps stay exact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static bool operator ==(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y).magnitude < 1e-5f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override bool Equals(object o) { return o is Vector2 v && x == v.x && y == v.y; }
        public override int GetHashCode() { return HashCode.Combine(x, y); }
        /// <summary>
        /// Prints the components in full; Unity rounds them to a fixed number of decimals.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>Equal within 1e-5, as in the engine.</summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        /// <summary>
        /// Prints the components in full, where Unity rounds each to a fixed number of decimals.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        Vector3 euler;

        /// <summary>A rotation from its components; new Quaternion(0, 180, 0, 0) is 180 degrees about y.</summary>
        public Quaternion(float x, float y, float z, float w)
        {
            float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
            // Scales the four components to unit length, unlike Unity's constructor, which stores
            // them as given.
            if (n > 0) { x /= n; y /= n; z /= n; w /= n; }
            this.x = x; this.y = y; this.z = z; this.w = w;
            // Engine order: z, then x, then y.
            euler = Normalise(new Vector3(
                Deg(Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * x - y * z))))),
                Deg(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                Deg(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)))));
        }

        static float Deg(double r) { return (float)(r * 180 / Math.PI); }

        internal static Vector3 Normalise(Vector3 e)
        {
            Func<float, float> n = a =>
            {
                a %= 360;
                if (a < 0) a += 360;
                // Snaps an angle lying within 0.001 of a whole degree onto that degree; Unity does
                // no such snapping.
                float r = (float)Math.Round(a);
                if (Math.Abs(a - r) < 1e-3f) a = r;
                return a >= 360 ? 0 : a;
            };
            return new Vector3(n(e.x), n(e.y), n(e.z));
        }

        public static Quaternion Euler(Vector3 e)
        {
            e = Normalise(e);
            double hx = e.x * Math.PI / 360, hy = e.y * Math.PI / 360, hz = e.z * Math.PI / 360;
            var q = Mul(Mul(Raw(0, (float)Math.Sin(hy), 0, (float)Math.Cos(hy)), Raw((float)Math.Sin(hx), 0, 0, (float)Math.Cos(hx))), Raw(0, 0, (float)Math.Sin(hz), (float)Math.Cos(hz)));
            q.euler = e;
            return q;
        }

        public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
        public static Quaternion identity { get { return Euler(0, 0, 0); } }
        /// <summary>
        /// The getter returns the angles kept with the value and does not follow later writes to x,
        /// y, z or w, unlike Unity, which always computes eulerAngles from those components.
        /// </summary>
        public Vector3 eulerAngles { get { return euler; } set { this = Euler(value); } }

        static Quaternion Raw(float x, float y, float z, float w) { return new Quaternion { x = x, y = y, z = z, w = w }; }
        bool Flat { get { return euler.x == 0 && euler.y == 0; } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            if (a.Flat && b.Flat) return Euler(0, 0, a.euler.z + b.euler.z);
            var m = Mul(a, b);
            return new Quaternion(m.x, m.y, m.z, m.w);
        }

        static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return Raw(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            if (q.euler == Vector3.zero) return v;
            var r = Mul(Mul(q, Raw(v.x, v.y, v.z, 0)), Raw(-q.x, -q.y, -q.z, q.w));
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return q.Flat ? Euler(0, 0, -q.euler.z) : new Quaternion(-q.x, -q.y, -q.z, q.w);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
        /// <summary>
        /// Prints each channel in full; Unity formats each to three decimal places.
        /// </summary>
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        /// <summary>Distance along the ray to where it enters the box, or null.</summary>
        internal float? Intersect(Ray ray)
        {
            double near = 0, far = double.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9) { if (o[i] < lo[i] || o[i] > hi[i]) return null; continue; }
                double t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? (float)near : (float?)null;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction / direction.magnitude; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    /// <summary>Linear between keys and held at the ends.</summary>
    public class AnimationCurve
    {
        readonly SortedList<float, float> keys = new SortedList<float, float>();

        public int AddKey(float time, float value)
        {
            if (keys.ContainsKey(time)) return -1;
            keys.Add(time, value);
            return keys.IndexOfKey(time);
        }

        /// <summary>
        /// Unity interpolates with each key's tangents, so between keys its values differ from
        /// these straight lines.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Count == 0) return 0;
            if (time <= keys.Keys[0]) return keys.Values[0];
            for (int i = 1; i < keys.Count; i++)
                if (time <= keys.Keys[i])
                {
                    float t0 = keys.Keys[i - 1], t1 = keys.Keys[i];
                    return Mathf.Lerp(keys.Values[i - 1], keys.Values[i], (time - t0) / (t1 - t0));
                }
            return keys.Values.Last();
        }
    }
}
