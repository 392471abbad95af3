// Stands in for the Unity engine: vectors, Quaternion, Matrix4x4, Color, Mathf and Random, computed
// for real.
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

        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }

        /// <summary>
        /// t is clamped to the range 0 to 1.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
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

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                                  a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + 2w (u x v) + 2 u x (u x v), with u the vector part.
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2f;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        /// <summary>
        /// Internal here, as are Euler and Inverse, so scripts cannot call them, unlike Unity,
        /// where all three are public.
        /// </summary>
        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * Mathf.PI / 360f;
            float s = (float)System.Math.Sin(half) / Vector3.Distance(axis, new Vector3());
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)System.Math.Cos(half));
        }

        // Unity's order: z, then x, then y.
        internal static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, new Vector3(0f, 1f, 0f)) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public Vector3 eulerAngles
        {
            get
            {
                double ex = System.Math.Asin(System.Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0));
                double ey = System.Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
                double ez = System.Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(double radians)
        {
            return Mathf.Repeat((float)(radians * 180.0 / System.Math.PI), 360f);
        }
    }

    /// <summary>
    /// Row-major 4x4 matrix, here only the translation-rotation matrix of a transform.
    /// </summary>
    public struct Matrix4x4
    {
        /// <summary>
        /// Null in default(Matrix4x4), so multiplying such a matrix throws NullReferenceException,
        /// unlike Unity, whose default matrix is all zeros.
        /// </summary>
        readonly float[] m;

        internal Matrix4x4(Quaternion q, Vector3 p)
        {
            m = new[]
            {
                1f - 2f * (q.y * q.y + q.z * q.z), 2f * (q.x * q.y - q.w * q.z), 2f * (q.x * q.z + q.w * q.y), p.x,
                2f * (q.x * q.y + q.w * q.z), 1f - 2f * (q.x * q.x + q.z * q.z), 2f * (q.y * q.z - q.w * q.x), p.y,
                2f * (q.x * q.z - q.w * q.y), 2f * (q.y * q.z + q.w * q.x), 1f - 2f * (q.x * q.x + q.y * q.y), p.z,
                0f, 0f, 0f, 1f
            };
        }

        public static Vector4 operator *(Matrix4x4 a, Vector4 v)
        {
            float[] r = new float[4];
            for (int i = 0; i < 4; i++)
                r[i] = a.m[i * 4] * v.x + a.m[i * 4 + 1] * v.y + a.m[i * 4 + 2] * v.z + a.m[i * 4 + 3] * v.w;
            return new Vector4(r[0], r[1], r[2], r[3]);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color green { get { return new Color(0f, 1f, 0f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }
        public static Color cyan { get { return new Color(0f, 1f, 1f); } }
        public static Color magenta { get { return new Color(1f, 0f, 1f); } }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)System.Math.PI;

        public static float Abs(float f) { return System.Math.Abs(f); }
        public static float Sin(float f) { return (float)System.Math.Sin(f); }
        /// <summary>
        /// Internal here, as is Repeat, unlike Unity, where Clamp01 and Repeat are public to
        /// scripts.
        /// </summary>
        internal static float Clamp01(float t) { return System.Math.Clamp(t, 0f, 1f); }
        internal static float Repeat(float t, float length) { return t - (float)System.Math.Floor(t / length) * length; }

        /// <summary>
        /// Lerps by the shortest way round, with t clamped to the range 0 to 1.
        /// </summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360f);
            if (delta > 180f)
                delta -= 360f;
            return a + delta * Clamp01(t);
        }

        // Gradient noise on a grid with a shuffled permutation, from about 0 to 1.
        static readonly int[] perm = Permutation();

        static int[] Permutation()
        {
            int[] p = new int[512];
            System.Random shuffle = new System.Random(0);
            for (int i = 0; i < 256; i++)
                p[i] = i;
            for (int i = 255; i > 0; i--)
            {
                int j = shuffle.Next(i + 1);
                (p[i], p[j]) = (p[j], p[i]);
            }
            System.Array.Copy(p, 0, p, 256, 256);
            return p;
        }

        static float Fade(float t) { return t * t * t * (t * (t * 6f - 15f) + 10f); }
        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
        static float Grad(int hash, float x, float y) { return ((hash & 1) == 0 ? x : -x) + ((hash & 2) == 0 ? y : -y); }

        public static float PerlinNoise(float x, float y)
        {
            float fx = (float)System.Math.Floor(x), fy = (float)System.Math.Floor(y);
            int xi = (int)fx & 255, yi = (int)fy & 255;
            x -= fx;
            y -= fy;
            int a = perm[xi] + yi, b = perm[xi + 1] + yi;
            float n = Lerp(Lerp(Grad(perm[a], x, y), Grad(perm[b], x - 1f, y), Fade(x)),
                           Lerp(Grad(perm[a + 1], x, y - 1f), Grad(perm[b + 1], x - 1f, y - 1f), Fade(x)), Fade(y));
            return (n + 1f) / 2f;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded differently on each run with no way to set the seed, unlike Unity, whose
        /// Random.InitState fixes the sequence.
        /// </summary>
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// Excludes max.
        /// </summary>
        public static int Range(int min, int max) { return random.Next(min, max); }

        /// <summary>
        /// Includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }
}
