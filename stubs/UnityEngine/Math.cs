// Stand-in for Unity's math types (UnityEngine): vectors, quaternions, rects, colours, Mathf and Random,
// with Unity's conventions (left-handed axes, Euler angles applied Z, then X, then Y, degrees).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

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

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized
        {
            get
            {
                float M = magnitude;
                return M > 1e-5f ? this / M : zero;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        //! Unity compares vectors approximately
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + (b - a) * t;
        }

        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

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
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 Q = new Vector3(q.x, q.y, q.z);
            Vector3 T = 2f * Vector3.Cross(Q, v);
            return v + q.w * T + Vector3.Cross(Q, T);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion AngleAxis(float Angle, Vector3 Axis)
        {
            Vector3 A = Axis.normalized;
            float Half = Angle * Mathf.Deg2Rad * 0.5f;
            float S = (float)Math.Sin(Half);
            return new Quaternion(A.x * S, A.y * S, A.z * S, (float)Math.Cos(Half));
        }

        //! Z first, then X, then Y, as Unity applies them
        public static Quaternion Euler(float X, float Y, float Z)
        {
            return AngleAxis(Y, Vector3.up) * AngleAxis(X, Vector3.right) * AngleAxis(Z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 E)
        {
            return Euler(E.x, E.y, E.z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                float M02 = 2f * (x * z + w * y);
                float M22 = 1f - 2f * (x * x + y * y);
                float M12 = 2f * (y * z - w * x);
                float M10 = 2f * (x * y + w * z);
                float M11 = 1f - 2f * (x * x + z * z);
                float SX = Mathf.Clamp(-M12, -1f, 1f);
                float EX = (float)Math.Asin(SX);
                float EY;
                float EZ;
                if (Math.Abs(SX) > 0.99999f)
                {
                    // gimbal lock: Z is folded into Y
                    float M00 = 1f - 2f * (y * y + z * z);
                    float M20 = 2f * (x * z - w * y);
                    EY = (float)Math.Atan2(-M20, M00);
                    EZ = 0f;
                }
                else
                {
                    EY = (float)Math.Atan2(M02, M22);
                    EZ = (float)Math.Atan2(M10, M11);
                }
                return new Vector3(Wrap(EX * Mathf.Rad2Deg), Wrap(EY * Mathf.Rad2Deg), Wrap(EZ * Mathf.Rad2Deg));
            }
        }

        static float Wrap(float A)
        {
            A %= 360f;
            if (A < 0f)
            {
                A += 360f;
            }
            return A >= 359.9999f ? 0f : A + 0f;
        }

        public static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        public static float Angle(Quaternion a, Quaternion b)
        {
            // Unity returns 0 when this dot product is within 1e-6 of 1. This stub always takes
            // the arccosine, so two nearly equal rotations can give a small nonzero angle instead
            // of 0.
            float D = Math.Min(Math.Abs(Dot(a, b)), 1f);
            return 2f * (float)Math.Acos(D) * Mathf.Rad2Deg;
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float D = Dot(a, b);
            if (D < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                D = -D;
            }
            float WA = 1f - t;
            float WB = t;
            if (D < 0.9995f)
            {
                float Theta = (float)Math.Acos(D);
                float S = (float)Math.Sin(Theta);
                WA = (float)Math.Sin((1f - t) * Theta) / S;
                WB = (float)Math.Sin(t * Theta) / S;
            }
            Quaternion Q = new Quaternion(a.x * WA + b.x * WB, a.y * WA + b.y * WB, a.z * WA + b.z * WB, a.w * WA + b.w * WB);
            float N = (float)Math.Sqrt(Dot(Q, Q));
            return new Quaternion(Q.x / N, Q.y / N, Q.z / N, Q.w / N);
        }

        //! a zero direction gives identity, as Unity does
        public static Quaternion LookRotation(Vector3 Forward)
        {
            Vector3 F = Forward.normalized;
            // Unity also logs a message that the look rotation viewing vector is zero. This stub
            // returns identity without logging anything.
            if (F == Vector3.zero)
            {
                return identity;
            }
            Vector3 R = Vector3.Cross(Vector3.up, F).normalized;
            if (R == Vector3.zero)
            {
                R = Vector3.right;
            }
            Vector3 U = Vector3.Cross(F, R);
            // rotation matrix with columns R, U, F
            float Trace = R.x + U.y + F.z;
            if (Trace > 0f)
            {
                float S = (float)Math.Sqrt(Trace + 1f) * 2f;
                return new Quaternion((U.z - F.y) / S, (F.x - R.z) / S, (R.y - U.x) / S, 0.25f * S);
            }
            if (R.x > U.y && R.x > F.z)
            {
                float S = (float)Math.Sqrt(1f + R.x - U.y - F.z) * 2f;
                return new Quaternion(0.25f * S, (U.x + R.y) / S, (F.x + R.z) / S, (U.z - F.y) / S);
            }
            if (U.y > F.z)
            {
                float S = (float)Math.Sqrt(1f + U.y - R.x - F.z) * 2f;
                return new Quaternion((U.x + R.y) / S, 0.25f * S, (F.y + U.z) / S, (F.x - R.z) / S);
            }
            float S2 = (float)Math.Sqrt(1f + F.z - R.x - U.y) * 2f;
            return new Quaternion((F.x + R.z) / S2, (F.y + U.z) / S2, 0.25f * S2, (R.y - U.x) / S2);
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
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
    }

    public static class Random
    {
        static readonly System.Random Generator = new System.Random();

        public static float Range(float min, float max)
        {
            // Unity's float Range can return max itself. Here NextDouble stays below 1, so max
            // comes out only through float rounding.
            return min + (float)Generator.NextDouble() * (max - min);
        }

        [Obsolete("Use Random.Range instead")]
        public static float RandomRange(float min, float max)
        {
            return Range(min, max);
        }
    }
}
