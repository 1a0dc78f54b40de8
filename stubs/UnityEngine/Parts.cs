// Stand-in for the Unity engine, not the engine itself: maths, Random, Time, Input, Debug and the
// built-in components, only as far as src/ and example/ call them.
using System;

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

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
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

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360;
            float scale = MathF.Sin(half) / MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            return new Quaternion(axis.x * scale, axis.y * scale, axis.z * scale, MathF.Cos(half));
        }

        /// <summary>Turns from a toward b, the short way, by the part t, clamped to 0..1.</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
            float angle = MathF.Acos(Math.Min(dot * sign, 1)), sin = MathF.Sin(angle);
            float fromA = sin < 1e-5f ? 1 - t : MathF.Sin((1 - t) * angle) / sin;
            float fromB = (sin < 1e-5f ? t : MathF.Sin(t * angle) / sin) * sign;
            return new Quaternion(a.x * fromA + b.x * fromB, a.y * fromA + b.y * fromB, a.z * fromA + b.z * fromB, a.w * fromA + b.w * fromB);
        }

        /// <summary>Rotates v: v + w c + u x c, where u is the vector part and c = 2 u x v.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 c = Vector3.Cross(u, v) * 2;
            return v + c * q.w + Vector3.Cross(u, c);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);

        /// <summary>From min up to max - 1; where min > max, from max + 1 up to min.</summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            minInclusive < maxExclusive ? generator.Next(minInclusive, maxExclusive)
            : minInclusive > maxExclusive ? generator.Next(maxExclusive + 1, minInclusive + 1) : minInclusive;
    }

    /// <summary>Every frame is 0.02 s; the host counts the frames.</summary>
    public static class Time
    {
        public static int frameCount;
        public static float deltaTime => 0.02f;
        public static float time => frameCount * deltaTime;
    }

    /// <summary>The host sets the mouse; only the left button is modelled.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool buttonHeld, buttonWentDown;

        public static bool GetMouseButton(int button) => buttonHeld;
        public static bool GetMouseButtonDown(int button) => buttonWentDown;
    }

    /// <summary>The player log is standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>Axis-aligned, centred on its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    /// <summary>Orthographic, centred on its object.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth, pixelHeight;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float pixelsPerUnit = pixelHeight / (2 * orthographicSize);
            return transform.position + new Vector3((position.x - pixelWidth / 2f) / pixelsPerUnit, (position.y - pixelHeight / 2f) / pixelsPerUnit, position.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }
}
