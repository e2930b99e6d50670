// Stand-in for the Unity engine, not the engine: the vectors, quaternions, rectangles, Mathf and Random
// that src/ and example/ call, written from those callers. System.Numerics does the rotations.
using System;
using SN = System.Numerics;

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

        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public float sqrMagnitude => x * x + y * y + z * z;
        internal SN.Vector3 n => new(x, y, z);
        internal static Vector3 V(SN.Vector3 v) => new(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        /// <summary>
        /// Exact on every field, unlike Unity's ==, which treats vectors closer than about 1e-5 as
        /// equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.n == b.n;
        public static bool operator !=(Vector3 a, Vector3 b) => a.n != b.n;
        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        internal const float Rad = MathF.PI / 180;

        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new(0, 0, 0, 1);
        SN.Quaternion n => new(x, y, z, w);
        static Quaternion Q(SN.Quaternion q) => new(q.X, q.Y, q.Z, q.W);
        internal Quaternion normalized => Q(SN.Quaternion.Normalize(n));
        public static Quaternion operator *(Quaternion a, Quaternion b) => Q(a.n * b.n);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.V(SN.Vector3.Transform(v.n, q.n));
        public static Quaternion Inverse(Quaternion q) => Q(SN.Quaternion.Inverse(q.n));

        // The engine turns about z, then x, then y: the roll, pitch, yaw order of System.Numerics.
        public static Quaternion Euler(float x, float y, float z) => Q(SN.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));

        static float Degrees(float radians) => (radians / Rad % 360 + 360) % 360;

        public Vector3 eulerAngles
        {
            get => new(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
                Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            set => this = Euler(value.x, value.y, value.z);
        }

        public static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            float w = from.n.Length() * to.n.Length() + SN.Vector3.Dot(from.n, to.n);
            // Opposite directions: half a turn about x.
            return w < 1e-6f ? new(1, 0, 0, 0) : Q(SN.Quaternion.Normalize(new(SN.Vector3.Cross(from.n, to.n), w)));
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        public override string ToString() => $"({x}, {y}, {width}, {height})";
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int RoundToInt(float f) => (int)MathF.Round(f);

        // A critically damped spring, solved exactly over Time.deltaTime.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float omega = 2 / smoothTime, offset = current - target, k = (currentVelocity + omega * offset) * Time.deltaTime;
            float decay = MathF.Exp(-omega * Time.deltaTime);
            currentVelocity = (currentVelocity - omega * k) * decay;
            return target + (offset + k) * decay;
        }

        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float delta = (target - current) % 360;
            delta = delta > 180 ? delta - 360 : delta < -180 ? delta + 360 : delta;
            return SmoothDamp(current, current + delta, ref currentVelocity, smoothTime);
        }
    }

    public static class Random
    {
        internal static System.Random numbers = new(1);

        // Both ends are possible.
        public static float Range(float min, float max) => min + (max - min) * numbers.Next((1 << 24) + 1) / (1 << 24);

        // max is never returned.
        public static int Range(int min, int max) => numbers.Next(min, max);
    }
}
