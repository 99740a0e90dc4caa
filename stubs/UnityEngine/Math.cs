// Stand-in for the Unity engine: vectors, rotations, time, chance and the mouse.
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
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator -(Vector3 a) => a * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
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

        // Dans l'ordre de Unity : Z, puis X, puis Y
        public static Quaternion Euler(float x, float y, float z) => Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);

        static Quaternion Turn(float ax, float ay, float az, float degrees)
        {
            float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
            return new Quaternion(ax * sin, ay * sin, az * sin, MathF.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse();
            return new Vector3(r.x, r.y, r.z);
        }

        internal Quaternion Inverse() => new Quaternion(-x, -y, -z, w);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2}, {w:F2})");
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        // Le maximum est exclu
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// Unlike Unity's float Range, which can return max, this never reaches max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    // Une frame dure 0.02 s
    public static class Time
    {
        internal static int frame;
        /// <summary>
        /// Unity's deltaTime varies from frame to frame, but here it is fixed, and time advances
        /// only when Engine.Step runs.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => deltaTime;
        public static float time => frame * deltaTime;
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition { get; private set; }

        // Un clic gauche au point de l'écran, vu pendant la frame qui suit
        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            down = true;
        }

        /// <summary>
        /// Only the left button can be pressed here, and any other button always reports false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }
}
