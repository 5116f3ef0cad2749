// Stand-in for the Unity engine: vectors and the maths, random numbers and time that the scripts use.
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

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);

        // As in the engine, vectors closer than 1e-5 count as equal.
        public static bool operator ==(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object other) => other is Vector2 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y);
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static bool operator ==(Vector3 a, Vector3 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);

        /// <summary>
        /// A critically damped spring pulling current towards target, stepped over Time.deltaTime.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            // Unlike Unity's SmoothDamp, there is no maxSpeed or deltaTime parameter, and the step
            // always uses Time.deltaTime.
            float omega = 2f / smoothTime;
            return new Vector3(Damp(current.x, target.x, ref currentVelocity.x, omega), Damp(current.y, target.y, ref currentVelocity.y, omega), Damp(current.z, target.z, ref currentVelocity.z, omega));
        }

        static float Damp(float current, float target, ref float velocity, float omega)
        {
            float offset = current - target;
            float push = (velocity + omega * offset) * Time.deltaTime;
            float decay = MathF.Exp(-omega * Time.deltaTime);
            velocity = (velocity - omega * push) * decay;
            return target + (offset + push) * decay;
        }
    }

    public static class Mathf
    {
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            // This uses System.Random, so a seed gives a different sequence from the one Unity's
            // generator would give.
            random = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    /// <summary>
    /// Here deltaTime is a writable field fixed at 0.1; in Unity it is read-only and measured every
    /// frame.
    /// </summary>
    public static class Time
    {
        // One frame of the stand-in is one physics step of a tenth of a second.
        public static float deltaTime = 0.1f;
    }
}
