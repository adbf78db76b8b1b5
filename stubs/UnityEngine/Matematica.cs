// Stand-in for the Unity engine: vectors, rotations and the small math types the game's scripts use.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal N.Vector3 Num => new N.Vector3(x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        public float magnitude => Num.Length();
        public float sqrMagnitude => Num.LengthSquared();
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public void Set(float nx, float ny, float nz) { x = nx; y = ny; z = nz; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a.Num, b.Num);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(N.Vector3.Cross(a.Num, b.Num));
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 MoveTowards(Vector3 actual, Vector3 destino, float paso)
        {
            Vector3 d = destino - actual;
            float m = d.magnitude;
            if (m <= paso || m == 0f) return destino;
            return actual + d / m * paso;
        }

        /// Angle in degrees between two directions.
        public static float Angle(Vector3 a, Vector3 b)
        {
            float den = (float)Math.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
            if (den < 1e-15f) return 0f;
            return (float)Math.Acos(Mathf.Clamp(Dot(a, b) / den, -1f, 1f)) * Mathf.Rad2Deg;
        }

        /// Turns the direction by the angle between them and moves the length between both lengths.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float ma = a.magnitude, mb = b.magnitude;
            if (ma < 1e-6f || mb < 1e-6f) return Lerp(a, b, t);
            Vector3 da = a / ma, db = b / mb;
            float angulo = (float)Math.Acos(Mathf.Clamp(Dot(da, db), -1f, 1f));
            if (angulo < 1e-5f) return Lerp(a, b, t);
            Vector3 eje = Cross(da, db);
            if (eje.sqrMagnitude < 1e-12f) eje = Cross(da, Math.Abs(da.x) < 0.9f ? right : up);
            eje = eje.normalized;
            float giro = angulo * t;
            Vector3 dir = da * (float)Math.Cos(giro) + Cross(eje, da) * (float)Math.Sin(giro);
            return dir * (ma + (mb - ma) * t);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        internal Quaternion(N.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }
        internal N.Quaternion Num => new N.Quaternion(x, y, z, w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.Num * b.Num);
        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(N.Vector3.Transform(v.Num, q.Num));

        /// <summary>
        /// Taking the absolute dot product makes q and -q compare equal. Unity's operator uses the
        /// plain dot product, so it treats them as unequal.
        /// </summary>
        public static bool operator ==(Quaternion a, Quaternion b) => Math.Abs(Dot(a, b)) > 0.999999f;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
        public override bool Equals(object o) => o is Quaternion q && q == this;
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);
        public override string ToString() => $"({x:F3}, {y:F3}, {z:F3}, {w:F3})";

        static float Dot(Quaternion a, Quaternion b) => N.Quaternion.Dot(a.Num, b.Num);

        Quaternion Normalizado() => new Quaternion(N.Quaternion.Normalize(Num));

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        /// Unity's order: z, then x, then y.
        public static Quaternion Euler(float ex, float ey, float ez) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(ey * Mathf.Deg2Rad, ex * Mathf.Deg2Rad, ez * Mathf.Deg2Rad));
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 ejeX = this * Vector3.right, ejeY = this * Vector3.up, ejeZ = this * Vector3.forward;
                // Matrix terms m12 = ejeZ.y, m02 = ejeZ.x, m22 = ejeZ.z, m10 = ejeX.y, m11 = ejeY.y.
                float sx = Mathf.Clamp(-ejeZ.y, -1f, 1f);
                float ax = (float)Math.Asin(sx), ay, az;
                if (Math.Abs(sx) < 0.99999f)
                {
                    ay = (float)Math.Atan2(ejeZ.x, ejeZ.z);
                    az = (float)Math.Atan2(ejeX.y, ejeY.y);
                }
                else
                {
                    ay = (float)Math.Atan2(-ejeX.z, ejeX.x);
                    az = 0f;
                }
                return new Vector3(Grados(ax), Grados(ay), Grados(az));
            }
        }

        static float Grados(float rad)
        {
            float g = rad * Mathf.Rad2Deg % 360f;
            return g < 0f ? g + 360f : g;
        }

        public static Quaternion LookRotation(Vector3 adelante) => LookRotation(adelante, Vector3.up);

        public static Quaternion LookRotation(Vector3 adelante, Vector3 arriba)
        {
            if (adelante.sqrMagnitude < 1e-12f) return identity;
            Vector3 z = adelante.normalized;
            Vector3 x = Vector3.Cross(arriba, z);
            if (x.sqrMagnitude < 1e-12f) x = Vector3.Cross(Math.Abs(z.x) < 0.9f ? Vector3.right : Vector3.forward, z);
            x = x.normalized;
            Vector3 y = Vector3.Cross(z, x);
            var m = new N.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(m)).Normalizado();
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Slerp(a.Num, b.Num, Mathf.Clamp01(t))).Normalizado();
        }

        public static float Angle(Quaternion a, Quaternion b)
        {
            float d = Math.Min(Math.Abs(Dot(a.Normalizado(), b.Normalizado())), 1f);
            return d > 0.999999f ? 0f : (float)Math.Acos(d) * 2f * Mathf.Rad2Deg;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int i) => Math.Abs(i);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Clamp(float v, float a, float b) => v < a ? a : v > b ? b : v;
        public static float Clamp01(float v) => Clamp(v, 0f, 1f);
    }

    public static class Random
    {
        /// <summary>
        /// The generator starts from a fixed seed, so runs repeat unless InitState is called. Unity
        /// seeds its generator from an arbitrary value such as the clock.
        /// </summary>
        static System.Random azar = new System.Random(0);
        public static void InitState(int semilla) { azar = new System.Random(semilla); }
        /// The upper bound is left out.
        public static int Range(int min, int max) => min < max ? azar.Next(min, max) : min;
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned. Unity's float Range can
        /// return both of its bounds.
        /// </summary>
        public static float Range(float min, float max) => min + (float)azar.NextDouble() * (max - min);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color red => new Color(1, 0, 0);
        /// <summary>
        /// Channels are compared exactly here, while Unity compares colors through Vector4
        /// equality, which allows a small tolerance.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object o) => o is Color c && c == this;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float xMin => x;
        public float yMin => y;
        public float xMax => x + width;
        public float yMax => y + height;
        public bool Contains(Vector3 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
        public override string ToString() => $"(x:{x:F0}, y:{y:F0}, width:{width:F0}, height:{height:F0})";
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size / 2f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        internal bool Toca(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) => origin + direction * d;
    }
}
